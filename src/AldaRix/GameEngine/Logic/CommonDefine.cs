namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 公共定义
    /// </summary>
    public static class CommonDefine
    {
        /// <summary>
        /// 角色通用参数的键 (Global.GetRoleCommonUseParamsValue), with the numbers of CommonUseIntPamamsEnum
        /// </summary>
        public enum ERoleUseCommonData
        {
            ERUD_ZhanMengRiChangTimes = CommonUseIntPamamsEnum.ZhanMengRiChangTimes,
        }
    }
}
