namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 副本用途 (FuBenVO.FuBenUse)
    /// </summary>
    public enum FUBEN_USE
    {
        T_FUBEN_DUORENFUBEN,
    }
}
