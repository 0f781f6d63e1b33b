namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 可被禁用的功能 (Global.IsForbidFun)
    /// </summary>
    public enum ForbidFunID
    {
        Fashion,
    }
}
