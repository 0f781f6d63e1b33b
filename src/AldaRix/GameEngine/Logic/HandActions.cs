namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 武器的动作类型: the two-handed ones always go to the main weapon grid
    /// </summary>
    public enum HandActions
    {
        // 物品表的 ActionType：占两只手的动作 (GoodIconTip / GEquipTips.CompareAndPets 的 case 2、3、5 与
        // GoodsManager.Attributes 的 ShuangDao || ShuangChui || GongJian 是同一组)；WeaponStates.SD 也是 2
        ShuangDao = 2,
        ShuangChui = 3,
        GongJian = 5,
    }
}
