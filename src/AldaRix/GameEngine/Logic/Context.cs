using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 客户端运行环境: 版本, 平台和地区(由启动参数设置)
    /// </summary>
    public static class Context
    {
        /// <summary>
        /// 海外版
        /// </summary>
        public static bool IsHaiwai = false;

        /// <summary>
        /// 东南亚版
        /// </summary>
        public static bool IsDNY = false;

        /// <summary>
        /// 台湾版
        /// </summary>
        public static bool IsTaiWan = false;

        /// <summary>
        /// 多语言版
        /// </summary>
        public static bool IsMultiLanguage = false;

        /// <summary>
        /// 应用商店审核版(隐藏部分功能)
        /// </summary>
        public static bool IsAPPVerify = false;

        /// <summary>
        /// 语音聊天是否开启
        /// </summary>
        public static bool IsOpenVoice = true;

        public static int GameLang = 0;

        public static string IsolateResID = "1";

        public static string PingTaiName = "local";

        public static string XapAbsoluteWebPath = string.Empty;

        public static string ReportStatURL = string.Empty;

        /// <summary>
        /// 主程序版本
        /// </summary>
        public static string MainExeVer = "1";

        /// <summary>
        /// 资源版本
        /// </summary>
        public static string ResSwfVer = "1";

        public static int ResVersion = 0;
    }
}
