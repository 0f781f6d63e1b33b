namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 功能模块 (Global.IsForbidFun 的功能编号)
    /// </summary>
    public enum Module
    {
        /// <summary>
        /// 副本
        /// </summary>
        Fb,
    }
}
