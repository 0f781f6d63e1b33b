namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 系统引导窗口所指的对象 (PlayZone.SystemWizardWinsDict 的键)
    /// </summary>
    public enum WizardObjs
    {
        // NPC对话里的提交任务
        NPCTaskSubmit,
    }
}
