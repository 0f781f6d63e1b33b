namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 战盟职务, with the numbers of ZhanMengZhiWus
    /// </summary>
    public enum EBAHNGHUI_ROLEZHIWU
    {
        BANGZHU = 1,
        FUBANGZHU = 2,
    }
}
