/*
 * Provides the static Global helpers that UI and logic code call for game data, launch parameters,
 * localized and colored text, role names and levels, guild info, friends and tasks. Many members
 * only forward to Super or read a named value through ConfigSystemParam. The rest derive their
 * results from the shared Data object (roleData, FriendDataList, AutoFightData) or from config
 * tables. When any part of that object is missing, lookups return a neutral value (0, null, false
 * or an empty string), so callers can use them before role data has loaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.GameFramework.Logic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        #region 数据和启动参数

        /// <summary>
        /// 游戏数据(与Global.Data, Super.GData相同)
        /// </summary>
        public static GData GData
        {
            // Reads Super.GData on every access and keeps no copy here, so it always reflects what
            // Super currently holds.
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

        public static void ShowGuideWindow(BaodianUILogic.GuideType guideType, DPSelectedItemEventHandler callback = null, string customLinkIDs = "", string customTitle = "")
        {
            // Casts the enum to int so both overloads end in the same Super call with identical
            // defaults.
            Super.ShowGuideWindow((int)guideType, callback, customLinkIDs, customTitle);
        }

        /// <summary>
        /// 窗口的功能是否被运营(IDIP)禁用: the window's IDIP config id comes from DalbeNo's window
        /// table; a window without one is never forbidden.
        /// </summary>
        public static bool IsForbidFun(AldaRix.UIEngine.E_UIWindows_Type winType, bool isHint = true)
        {
            int configID;
            // If the IDIP table is null or has no entry keyed by the window enum's int value, the
            // window counts as allowed. Otherwise the found config id and isHint go to the int
            // overload, which makes the decision.
            if (null != DalbeNo._IdipControl && DalbeNo._IdipControl.TryGetValue((int)winType, out configID))
            {
                return IsForbidFun(configID, isHint);
            }
            return false;
        }

        /// <summary>
        /// 已是整数的值(表中的ID等)原样返回
        /// </summary>
        public static int SafeConvertToInt32(int value)
        {
            return value;
        }

        /// <summary>
        /// 登录服务器端口(启动参数loginport)
        /// </summary>
        public static int GetUserLoginPort()
        {
            // The launch parameter is read as a string with "4402" as the fallback text, then
            // converted to an int.
            return SafeConvertToInt32(Super.GetXapParamByName("loginport", "4402"));
        }

        /// <summary>
        /// 东南亚版
        /// </summary>
        public static bool IsDNY
        {
            get { return Context.IsDNY; }
        }

        /// <summary>
        /// 审核版隐藏部分功能(冥想等)
        /// </summary>
        public static bool HideFunctionbyQuareria
        {
            get { return Context.IsAPPVerify; }
        }

        /// <summary>
        /// 开服时间(启动参数serverstarttime, 没有时按服务器列表中的开服天数推算)
        /// </summary>
        public static DateTime GetServerStartTime()
        {
            string startTime = Super.GetXapParamByName("serverstarttime", string.Empty);
            DateTime dt;
            // The text is parsed with DateTime.TryParse, which uses the current culture. An empty
            // or unparseable value falls through to the estimate below instead of throwing.
            if (!string.IsNullOrEmpty(startTime) && DateTime.TryParse(startTime, out dt))
            {
                return dt;
            }
            DateTime now = GetCorrectDateTime();
            // KaifuDaysNum counts the opening day as day 1. On day 3, for example, two days are
            // subtracted from today's midnight. With a value of 0 or 1 the result is today's date,
            // and Math.Max keeps the result from ever landing after today.
            int kaifuDays = (null != Data && null != Data.roleData) ? Data.roleData.KaifuDaysNum : 0;
            return now.Date.AddDays(-Math.Max(0, kaifuDays - 1));
        }

        /// <summary>
        /// 开服第kaifuDay天结束时刻(0点起第kaifuDay天的hour:minute:second)
        /// </summary>
        public static DateTime GetHuodongTimeDateTime(int kaifuDay, int hour, int minute, int second)
        {
            DateTime start = GetServerStartTime().Date;
            // kaifuDay is added to the opening date at midnight, so kaifuDay 0 is the opening day
            // itself. For example, (2, 23, 59, 59) gives 23:59:59 on the second day after the
            // opening date.
            return start.AddDays(kaifuDay).AddHours(hour).AddMinutes(minute).AddSeconds(second);
        }

        #endregion 数据和启动参数

        #region 文字

        /// <summary>
        /// 当前语言的文字; 语言表中没有时为原文
        /// </summary>
        public static string GetLang(string text)
        {
            // Null and empty input return early without touching TMLocalization.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return TMLocalization.Get(text);
        }

        /// <summary>
        /// 带颜色的NGUI文字: 参数依次为 颜色, 文字, 颜色, 文字...
        /// </summary>
        public static string GetColorStringForNGUIText(params object[] colorAndTexts)
        {
            if (null == colorAndTexts)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // Arguments are consumed in (color, text) pairs, and an odd trailing argument is
            // ignored. For example, ("#ff0000", "A", "", "B") gives "[ff0000]A[-]B": an empty
            // color appends the text without markup.
            for (int i = 0; i + 1 < colorAndTexts.Length; i += 2)
            {
                string color = Convert.ToString(colorAndTexts[i]);
                string text = Convert.ToString(colorAndTexts[i + 1]);
                if (string.IsNullOrEmpty(color))
                {
                    sb.Append(text);
                    continue;
                }
                // NGUI color tags take bare hex, so a leading '#' is removed before building
                // "[color]".
                if (color.StartsWith("#"))
                {
                    color = color.Substring(1);
                }
                sb.Append("[").Append(color).Append("]").Append(text).Append("[-]");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 是否含有NGUI或HTML的标记(颜色, 链接等)
        /// </summary>
        public static bool IsHaveHtmlLabel(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            // Each '[' is paired with the next ']', and the text between them is tested as a tag.
            // The search then restarts one character after the current '[', so "[[ff0000]" is
            // still detected through its inner bracket. "[abc]" matches no tag and the scan moves
            // on.
            int pos = text.IndexOf('[');
            while (pos >= 0)
            {
                int end = text.IndexOf(']', pos + 1);
                if (end < 0)
                {
                    // If this '[' has no closing ']', no later '[' can have one either, so the
                    // bracket scan stops here.
                    break;
                }
                string tag = text.Substring(pos + 1, end - pos - 1);
                if (tag == "-" || tag == "b" || tag == "/b" || tag == "i" || tag == "/i" || tag == "u" || tag == "/u" || tag == "s" || tag == "/s"
                    || tag == "sub" || tag == "/sub" || tag == "sup" || tag == "/sup" || tag == "/url" || tag == "c" || tag == "/c"
                    || tag.StartsWith("url=") || IsHexColor(tag))
                {
                    return true;
                }
                pos = text.IndexOf('[', pos + 1);
            }
            // As a last check, text counts as HTML when it contains any '<' and any '>' anywhere.
            // Their order is not checked, so "a>b<c" also returns true.
            return text.Contains("<") && text.Contains(">");
        }

        /// <summary>
        /// Accepts exactly 6 hex digits (RGB) or 8 hex digits (RGBA), in either letter case. A tag
        /// such as "ff00" is rejected.
        /// </summary>
        private static bool IsHexColor(string tag)
        {
            if (tag.Length != 6 && tag.Length != 8)
            {
                return false;
            }
            for (int i = 0; i < tag.Length; i++)
            {
                if (Uri.IsHexDigit(tag[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 品质对应的名字颜色(白, 绿, 蓝, 紫, 橙, 红)
        /// </summary>
        private static string[] GoodsQualityColors = new string[] { "ffffff", "7ae47a", "4fa3f9", "c74ff9", "f9a34f", "f94f4f" };

        /// <summary>
        /// 聊天输入转换: 文字中的物品名"[名字]"换成带品质颜色的物品名
        /// </summary>
        public static string ChatStringIn(string text, List<GoodsData> goodsList)
        {
            if (string.IsNullOrEmpty(text) || null == goodsList)
            {
                return text;
            }
            // Every occurrence of "[Title]" is replaced with its colored form. A second goods
            // entry with the same title then finds no bracketed name left and is skipped by the
            // Contains check.
            for (int i = 0; i < goodsList.Count; i++)
            {
                GoodsData gd = goodsList[i];
                if (null == gd)
                {
                    continue;
                }
                GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
                if (null == vo || string.IsNullOrEmpty(vo.Title))
                {
                    continue;
                }
                string name = "[" + vo.Title + "]";
                if (!text.Contains(name))
                {
                    continue;
                }
                // Quality is clamped into the color table's range. A quality of 7 uses the last
                // (red) entry, and a negative quality uses white.
                int quality = Math.Max(0, Math.Min(GoodsQualityColors.Length - 1, vo.GoodsQuality));
                text = text.Replace(name, GetColorStringForNGUIText(GoodsQualityColors[quality], vo.Title));
            }
            return text;
        }

        /// <summary>
        /// 发世界消息的最低等级
        /// </summary>
        public static int GetMinLevelForSendWorldMessage()
        {
            int level = ConfigSystemParam.GetSystemParamIntNumByName("MinLevelForSendWorldMessage");
            // A negative config value is clamped to 0, so the check never requires a negative
            // level.
            return Math.Max(0, level);
        }

        /// <summary>
        /// 两次世界消息的最小间隔(秒)
        /// </summary>
        public static int GetMinIntervalSecsForSendWorldMessage()
        {
            int secs = ConfigSystemParam.GetSystemParamIntNumByName("MinIntervalSecsForSendWorldMessage");
            // Clamped the same way: a negative interval becomes 0, meaning no waiting between
            // messages.
            return Math.Max(0, secs);
        }

        /// <summary>
        /// parent下名为name的对象上的T组件
        /// </summary>
        public static T GetComponent<T>(UnityEngine.GameObject parent, string name) where T : UnityEngine.Component
        {
            UnityEngine.GameObject go = U3DUtils.FindGameObjectByName(parent, name);
            // If no object with that name exists under parent, the result is null rather than an
            // exception.
            return (null != go) ? go.GetComponent<T>() : null;
        }

        #endregion 文字

        #region 角色

        /// <summary>
        /// 角色的通用参数(RoleCommonUseIntPamams), 没有时为0
        /// </summary>
        public static int GetRoleCommonUseParamsValue(int index)
        {
            if (null == Data)
            {
                return 0;
            }
            // Passes the player's own roleData to the general lookup, which is also used for other
            // roles. Only a null Data is handled here.
            return GetRoleCommonUseParamsValueForOtherRole2(Data.roleData, index);
        }

        public static int GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs index)
        {
            return GetRoleCommonUseParamsValue((int)index);
        }

        /// <summary>
        /// 带区号的角色名: "3区·名字"
        /// </summary>
        public static string FormatRoleNameZoneid(int zoneID, string roleName)
        {
            // For zone 3 and name "Bob", the result is "3" followed by the localized zone word,
            // then "·Bob".
            return string.Format("{0}{1}·{2}", zoneID, TMLocalization.Get("STR_QU2006"), roleName);
        }

        /// <summary>
        /// 显示用的角色名: 跨服地图中带区号
        /// </summary>
        public static string FormatRoleName(int zoneID, string roleName)
        {
            if (string.IsNullOrEmpty(roleName))
            {
                return string.Empty;
            }
            // The zone prefix is added only for a positive zone inside a cross-server map. The
            // Contains check skips names that already carry the localized zone word, so the prefix
            // is never doubled.
            if (zoneID > 0 && isKuaFuMap() && !roleName.Contains(TMLocalization.Get("STR_QU2006")))
            {
                return FormatRoleNameZoneid(zoneID, roleName);
            }
            return roleName;
        }

        public static string FormatRoleName(RoleData roleData)
        {
            if (null == roleData)
            {
                return string.Empty;
            }
            return FormatRoleName(roleData.ZoneID, roleData.RoleName);
        }

        public static string FormatRoleName(RoleDataMini roleData)
        {
            if (null == roleData)
            {
                return string.Empty;
            }
            return FormatRoleName(roleData.ZoneID, roleData.RoleName);
        }

        /// <summary>
        /// GM指令中的角色名(总是带区号)
        /// </summary>
        public static string FormatZoneRoleName(RoleData roleData)
        {
            if (null == roleData)
            {
                return string.Empty;
            }
            // Unlike FormatRoleName, this always adds the zone prefix, whatever the current map.
            return FormatRoleNameZoneid(roleData.ZoneID, roleData.RoleName);
        }

        /// <summary>
        /// 显示用的等级(大师等级带颜色前缀)
        /// </summary>
        public static string FormatRoleLevel(RoleData roleData)
        {
            if (null == roleData)
            {
                return string.Empty;
            }
            return SetLevel(roleData.Level, true, false);
        }

        public static string FormatRoleLevel(RoleDataMini roleData)
        {
            if (null == roleData)
            {
                return string.Empty;
            }
            return SetLevel(roleData.Level, true, false);
        }

        /// <summary>
        /// PK点对应的名字颜色: 0 白, 1 黄, 2 红
        /// </summary>
        public static int GetNameColorIndexByPKPoints(int pkPoints)
        {
            // The red threshold is tested first, so points at or above both thresholds yield 2
            // rather than 1.
            if (pkPoints >= MinRedNamePKPoints)
            {
                return 2;
            }
            if (pkPoints >= PKValueEqPKPoints)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 是否紫名: 主动攻击他人后服务器记下开始时刻(StartPurpleNameTicks), 时间到后清零
        /// </summary>
        public static bool IsPurpleName(RoleData roleData)
        {
            // Any nonzero tick value counts as purple. The tick value itself is not compared with
            // the current time here.
            return null != roleData && roleData.StartPurpleNameTicks != 0;
        }

        /// <summary>
        /// 是否在自动挂机
        /// </summary>
        public static bool IsAutoFighting()
        {
            return null != Data && null != Data.AutoFightData && Data.AutoFightData.Fighting;
        }

        /// <summary>
        /// 等级达到后图标才显示特效
        /// </summary>
        public static bool IsShowEffect(int level)
        {
            int minLevel = ConfigSystemParam.GetSystemParamIntNumByName("HuoDongEffectLevel");
            // A level exactly equal to the configured minimum already shows the effect.
            return level >= minLevel;
        }

        /// <summary>
        /// 成就的名字(成就等级)
        /// </summary>
        public static string GetChengJiuName(int chengJiuLevel)
        {
            ChengJiuVO vo = ConfigVO<ChengJiuVO>.Instance.GetData(chengJiuLevel);
            if (null != vo && !string.IsNullOrEmpty(vo.name))
            {
                return vo.name;
            }
            // When there is no config row or its name is empty, the level number itself is shown
            // as text.
            return chengJiuLevel.ToString();
        }

        #endregion 角色

        #region 战盟

        public static bool IsHavingBangHui()
        {
            // A Faction id greater than 0 means the role belongs to a guild. Zero or a negative id
            // means it does not.
            return null != Data && null != Data.roleData && Data.roleData.Faction > 0;
        }

        public static bool IsBHJoin(RoleData roleData)
        {
            return null != roleData && roleData.Faction > 0;
        }

        /// <summary>
        /// 战盟职务的名字
        /// </summary>
        public static string GetBHZhiWu(int zhiWu)
        {
            switch ((FightTeamManagerLogic.ZhanMengZhiWus)zhiWu)
            {
                case FightTeamManagerLogic.ZhanMengZhiWus.ShouLing:
                    return TMLocalization.Get("STR_MENGZHU3233");
                case FightTeamManagerLogic.ZhanMengZhiWus.FuShouLing:
                    return TMLocalization.Get("STR_FUMENGZHU3232");
                case FightTeamManagerLogic.ZhanMengZhiWus.NeiZhengGuan:
                    return TMLocalization.Get("STR_NEIZHENGGUAN5932");
                case FightTeamManagerLogic.ZhanMengZhiWus.JingYingChengYuan:
                    return TMLocalization.Get("STR_JINGYINGCHENGYUAN5933");
                case FightTeamManagerLogic.ZhanMengZhiWus.NormalChengYuan:
                    return TMLocalization.Get("STR_ZHENGSHICHENGYUAN5934");
            }
            // Any value not listed above, including 0, falls back to the temporary-member label.
            return TMLocalization.Get("STR_LINSHICHENGYUAN5935");
        }

        public static bool IsBangHuiLeader(RoleData roleData, BangHuiDetailData bangHuiData)
        {
            if (null == roleData || null == bangHuiData)
            {
                return false;
            }
            // Leadership is decided only by whether the guild's BZRoleID equals the role's RoleID.
            return bangHuiData.BZRoleID == roleData.RoleID;
        }

        /// <summary>
        /// 角色在战盟中的职务(成员列表中没有时为角色数据中的职务)
        /// </summary>
        public static int GetBangHuiZhiWuByRoleID(RoleData roleData, BangHuiDetailData bangHuiData)
        {
            if (null == roleData)
            {
                return 0;
            }
            if (null != bangHuiData && null != bangHuiData.MgrItemList)
            {
                // The first manager entry with a matching RoleID wins. If the role is not listed,
                // or the list is null, the job stored in roleData is used instead.
                for (int i = 0; i < bangHuiData.MgrItemList.Count; i++)
                {
                    if (bangHuiData.MgrItemList[i].RoleID == roleData.RoleID)
                    {
                        return bangHuiData.MgrItemList[i].BHZhiwu;
                    }
                }
            }
            return roleData.BHZhiWu;
        }

        /// <summary>
        /// 创建战盟需要的转生数
        /// </summary>
        public static int CreateBangHuiZhuansheng
        {
            get { return ConfigSystemParam.GetSystemParamIntNumByName("CreateBangHuiZhuansheng"); }
        }

        /// <summary>
        /// 创建战盟需要的等级
        /// </summary>
        public static int CreateBangHuiNeedLevel
        {
            get { return ConfigSystemParam.GetSystemParamIntNumByName("CreateBangHuiNeedLevel"); }
        }

        /// <summary>
        /// 创建战盟需要的金币
        /// </summary>
        public static int CreateBangHuiNeedTongQian
        {
            get { return ConfigSystemParam.GetSystemParamIntNumByName("CreateBangHuiNeedTongQian"); }
        }

        /// <summary>
        /// 创建战盟需要的道具ID
        /// </summary>
        public static int CreateBangHuiNeedDaoju
        {
            get { return ConfigSystemParam.GetSystemParamIntNumByName("CreateBangHuiNeedDaoju"); }
        }

        /// <summary>
        /// 战盟每日维护消耗的资金
        /// </summary>
        public static int ZhanMengWeiHuXiaoHao
        {
            get { return ConfigSystemParam.GetSystemParamIntNumByName("ZhanMengWeiHuXiaoHao"); }
        }

        /// <summary>
        /// 战盟拥有的领地数
        /// </summary>
        public static int GetTotalLingDiNumByBHID(int bhid)
        {
            // A bhid of 0 or less returns 0 without scanning. Otherwise the result counts the
            // territory entries whose BHID equals bhid, skipping null entries.
            if (bhid <= 0 || null == Data || null == Data.roleData || null == Data.roleData.BangHuiLingDiItemsDict)
            {
                return 0;
            }
            int num = 0;
            foreach (KeyValuePair<int, BangHuiLingDiItemData> pair in Data.roleData.BangHuiLingDiItemsDict)
            {
                if (null != pair.Value && pair.Value.BHID == bhid)
                {
                    num++;
                }
            }
            return num;
        }

        #endregion 战盟

        #region 好友

        /// <summary>
        /// 好友(包括黑名单和仇人)中名字相同的一个
        /// </summary>
        public static FriendData FindFriendData(string roleName)
        {
            if (string.IsNullOrEmpty(roleName) || null == Data || null == Data.FriendDataList)
            {
                return null;
            }
            for (int i = 0; i < Data.FriendDataList.Count; i++)
            {
                // Names are compared with ==, which is case-sensitive and ordinal, and the first
                // matching entry is returned. List entries are dereferenced without a null check.
                if (Data.FriendDataList[i].OtherRoleName == roleName)
                {
                    return Data.FriendDataList[i];
                }
            }
            return null;
        }

        #endregion 好友

        #region 任务

        public static TaskData GetTaskDataByDbID(int dbID)
        {
            if (null == Data || null == Data.roleData || null == Data.roleData.TaskDataList)
            {
                return null;
            }
            for (int i = 0; i < Data.roleData.TaskDataList.Count; i++)
            {
                // Returns the first task whose DbID matches, or null if none does.
                if (Data.roleData.TaskDataList[i].DbID == dbID)
                {
                    return Data.roleData.TaskDataList[i];
                }
            }
            return null;
        }

        public static void ProccessAutoTaskFindRoad(int taskID, bool showHint = true, bool force = false)
        {
            // Forwards to Super unchanged, including the showHint and force flags.
            Super.ProccessAutoTaskFindRoad(taskID, showHint, force);
        }

        #endregion 任务
    }
}
