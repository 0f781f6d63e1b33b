namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 神格觉醒界面的页
    /// </summary>
    public enum ShenGeJueXingTab
    {
        LevelUpPart,
    }
}
