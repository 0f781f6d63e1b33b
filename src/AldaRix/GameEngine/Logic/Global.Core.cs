using System;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// 游戏数据(与Global.Data, Super.GData相同)
        /// </summary>
        public static GData GData
        {
            get { return Super.GData; }
        }

        public static string GetXapParamByName(string name, string defVal = "")
        {
            return Super.GetXapParamByName(name, defVal);
        }

        public static void HintMainText(string text, int hintType = 0, MainHintLogic.HintIconType iconType = MainHintLogic.HintIconType.Goods, int goodsID = -1, int goodsCount = -1)
        {
            Super.HintMainText(text, hintType, iconType, goodsID, goodsCount);
        }

        public static void ShowGuideWindow(int guideType, DPSelectedItemEventHandler callback = null, string customLinkIDs = "", string customTitle = "")
        {
            Super.ShowGuideWindow(guideType, callback, customLinkIDs, customTitle);
        }

        /// <summary>
        /// 登录服务器端口(启动参数loginport)
        /// </summary>
        public static int GetUserLoginPort()
        {
            return SafeConvertToInt32(Super.GetXapParamByName("loginport", "4402"));
        }
    }
}
