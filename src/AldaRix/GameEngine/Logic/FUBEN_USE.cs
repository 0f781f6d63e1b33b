namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 副本用途 (FuBenVO.FuBenUse)
    /// </summary>
    public enum FUBEN_USE
    {
        // 多人副本：FuBenBaseUILogic (带组队进入、匹配的副本界面) 只列 FuBenUse == 1 的副本
        T_FUBEN_DUORENFUBEN = 1,
    }
}
