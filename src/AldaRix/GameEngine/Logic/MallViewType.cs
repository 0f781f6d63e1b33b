namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 商城的页
    /// </summary>
    public enum MallViewType
    {
        Equip_Part,
    }
}
