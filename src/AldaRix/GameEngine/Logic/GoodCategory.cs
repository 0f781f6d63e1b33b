namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品的类别: the accessories that do not change the weapon state (RoleDataHelper)
    /// </summary>
    public enum GoodCategory
    {
        Ring,
        WZFabao,
        Talisman,
        JFTrump,
    }
}
