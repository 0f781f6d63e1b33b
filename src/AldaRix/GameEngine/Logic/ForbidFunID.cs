namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 可被禁用的功能 (Global.IsForbidFun)
    /// </summary>
    public enum ForbidFunID
    {
        // 时装：GGoodTips.Menus 与 UIEntranceLogic 在时装功能开启时再看 IsForbidFun(353)
        Fashion = 353,
    }
}
