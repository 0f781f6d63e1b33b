namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 界面对象发生的事 (SystemHelpMgr.OnAction)
    /// </summary>
    public enum HelpStateEvents
    {
        Actived,
        Inactived,
        Clicked,
    }
}
