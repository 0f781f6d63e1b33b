using System;

namespace MobileProto
{
    /// <summary>
    /// 战盟协议里客户端用到的常量
    /// </summary>
    public static class GuildProto
    {
        /// <summary>
        /// 角色通用整数参数中战盟运势用到的下标
        /// </summary>
        public enum RoleCommonUseIntParamType
        {
            // 今日运势: 与 RoleCommonUseIntParamsIndexs.TodayYunShi 同一个下标
            YunShiType = 12,
            RefreshYunShiTimes = 61,
        }

        /// <summary>
        /// 手动刷新运势的结果
        /// </summary>
        public enum _ManualRefreshYunShiResult
        {
            Succ = 0,
            NoBangHui = 1,
            NoTimes = 2,
            NoZuanShi = 3,
            CfgError = 4,
        }
    }
}
