using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 界面工具: time and goods texts, reward strings, currencies, the feature-open hints, delayed
/// calls, and the 3D models that windows show (roles, monsters, NPCs, wings, UI models).
/// </summary>
public static class UIHelper
{
    #region 时间
    /// <summary>
    /// 时:分:秒 ("01:02:05"); the hours go past 24. A negative time gives defaultStr.
    /// </summary>
    public static string FormatSecs(long secs, string defaultStr = "")
    {
        if (secs < 0)
        {
            return defaultStr;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", secs / 3600, secs % 3600 / 60, secs % 60);
    }

    /// <summary>
    /// 时:分:秒, with the days in front ("2天03:04:05") from one day up. A negative time gives
    /// defaultStr.
    /// </summary>
    public static string FormatSecs1(long secs, string defaultStr = "")
    {
        if (secs < 0)
        {
            return defaultStr;
        }
        long days = secs / 86400;
        string time = FormatSecs(secs % 86400, defaultStr);
        if (days > 0)
        {
            return days + TMLocalization.Get("STR_TIAN506") + time;
        }
        return time;
    }

    /// <summary>
    /// 时:分:秒 with the hours unpadded ("1:00:00"), for times of an hour and more. A negative time
    /// gives defaultStr.
    /// </summary>
    public static string FormatSecs2(long secs, string defaultStr = "")
    {
        if (secs < 0)
        {
            return defaultStr;
        }
        return string.Format("{0}:{1:D2}:{2:D2}", secs / 3600, secs % 3600 / 60, secs % 60);
    }

    /// <summary>
    /// 按天、小时、分、秒 with their units ("01小时02分05秒"), leading zero units left out. Zero or a
    /// negative time gives defaultStr.
    /// </summary>
    public static string FormatSecs3(long secs, string defaultStr = "")
    {
        if (secs <= 0)
        {
            return defaultStr;
        }
        return Global.GetTimeStrBySecEx(secs);
    }

    /// <summary>
    /// 分:秒 ("02:05" for 125); the minutes go past 60. A negative time gives defaultStr.
    /// </summary>
    public static string FormatSecsMS(long secs, string defaultStr = "")
    {
        if (secs < 0)
        {
            return defaultStr;
        }
        return string.Format("{0:D2}:{1:D2}", secs / 60, secs % 60);
    }

    /// <summary>
    /// 一天中的时刻 时:分 ("20:00" for 72000). A negative time gives defaultStr.
    /// </summary>
    public static string FormatSecsHM(long secs, string defaultStr = "")
    {
        if (secs < 0)
        {
            return defaultStr;
        }
        secs = secs % 86400;
        return string.Format("{0:D2}:{1:D2}", secs / 3600, secs % 3600 / 60);
    }

    /// <summary>
    /// FormatSecs in colour: red for the last minute, else the normal text colour.
    /// </summary>
    public static string FormatSecsWithColor(long secs, string defaultStr = "")
    {
        return (secs >= 60 ? UIConst.NewUI_Str_C : UIConst.NewUI_Str_Red) + FormatSecs(secs, defaultStr) + "[-]";
    }

    /// <summary>
    /// FormatSecs1 in colour: red for the last minute, else the normal text colour.
    /// </summary>
    public static string FormatSecsWithColor1(long secs, string defaultStr = "")
    {
        return (secs >= 60 ? UIConst.NewUI_Str_C : UIConst.NewUI_Str_Red) + FormatSecs1(secs, defaultStr) + "[-]";
    }

    /// <summary>
    /// 时段列表 "10:00-10:30|20:00-20:30": each span as (start, end) seconds of the day.
    /// </summary>
    public static List<KeyValuePair<int, int>> ParserTimeListString(string timeStr)
    {
        List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
        if (string.IsNullOrEmpty(timeStr))
        {
            return list;
        }
        string[] spans = timeStr.Split('|');
        for (int i = 0; i < spans.Length; i++)
        {
            string[] startEnd = spans[i].Split('-');
            if (startEnd.Length != 2)
            {
                continue;
            }
            list.Add(new KeyValuePair<int, int>(ParseClock(startEnd[0]), ParseClock(startEnd[1])));
        }
        return list;
    }

    /// <summary>
    /// 时间点列表 "20:00|20:30" (or ','-separated): the seconds of the day of each point; a span
    /// "20:00-20:30" counts by its start.
    /// </summary>
    public static List<int> ParserTimeArrayString2(string timeStr)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(timeStr))
        {
            return list;
        }
        string[] points = timeStr.Split('|', ',');
        for (int i = 0; i < points.Length; i++)
        {
            string point = points[i].Trim();
            if (point.Length == 0)
            {
                continue;
            }
            int dash = point.IndexOf('-');
            if (dash > 0)
            {
                point = point.Substring(0, dash);
            }
            list.Add(ParseClock(point));
        }
        return list;
    }

    /// <summary>
    /// "20:30" or "20:30:15" to seconds of the day.
    /// </summary>
    private static int ParseClock(string clock)
    {
        string[] parts = clock.Trim().Split(':');
        int secs = 0;
        for (int i = 0; i < parts.Length && i < 3; i++)
        {
            int value = 0;
            int.TryParse(parts[i].Trim(), out value);
            secs += value * (i == 0 ? 3600 : (i == 1 ? 60 : 1));
        }
        return secs;
    }
    #endregion

    #region 延时调用
    private static Dictionary<System.Reflection.MethodInfo, DispatcherTimer> s_OnlyOnceTimers = new Dictionary<System.Reflection.MethodInfo, DispatcherTimer>();
    private static int s_nDelayIndex = 0;

    /// <summary>
    /// seconds 秒后调用一次 handler; the returned timer can be Disposed to call it off.
    /// </summary>
    public static DispatcherTimer DelayInvoke(float seconds, EventHandler handler)
    {
        DispatcherTimer timer = new DispatcherTimer("UIHelper_DelayInvoke_" + (s_nDelayIndex++));
        timer.Interval = TimeSpan.FromSeconds(Mathf.Max(0f, seconds));
        timer.Tick = delegate (object sender, EventArgs e)
        {
            timer.Dispose();
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// 同一处的延时调用只排一次: while a call of the same handler method is pending, another
    /// request is ignored and the pending timer is returned.
    /// </summary>
    public static DispatcherTimer DelayInvokeOnlyOnce(float seconds, EventHandler handler)
    {
        if (handler == null)
        {
            return null;
        }
        System.Reflection.MethodInfo key = handler.Method;
        DispatcherTimer pending;
        if (s_OnlyOnceTimers.TryGetValue(key, out pending) && pending.IsEnabled)
        {
            return pending;
        }
        DispatcherTimer timer = null;
        timer = DelayInvoke(seconds, delegate (object sender, EventArgs e)
        {
            DispatcherTimer current;
            if (s_OnlyOnceTimers.TryGetValue(key, out current) && current == timer)
            {
                s_OnlyOnceTimers.Remove(key);
            }
            handler(sender, e);
        });
        s_OnlyOnceTimers[key] = timer;
        return timer;
    }
    #endregion

    #region 字符串解析
    /// <summary>
    /// "k,v|k,v" to a dictionary of ints (a later key wins); entries that are not two numbers are
    /// skipped.
    /// </summary>
    public static Dictionary<int, int> GetSplitDic(string str, char split1, char split2 = ',')
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (string.IsNullOrEmpty(str))
        {
            return dic;
        }
        string[] items = str.Split(split1);
        for (int i = 0; i < items.Length; i++)
        {
            string[] kv = items[i].Split(split2);
            int key, value;
            if (kv.Length >= 2 && int.TryParse(kv[0].Trim(), out key) && int.TryParse(kv[1].Trim(), out value))
            {
                dic[key] = value;
            }
        }
        return dic;
    }

    /// <summary>
    /// "name,v|name,v" to a dictionary of floats (a later key wins); entries without a number are
    /// skipped.
    /// </summary>
    public static Dictionary<string, float> GetSplitDicStr(string str, char split1, char split2)
    {
        Dictionary<string, float> dic = new Dictionary<string, float>();
        if (string.IsNullOrEmpty(str))
        {
            return dic;
        }
        string[] items = str.Split(split1);
        for (int i = 0; i < items.Length; i++)
        {
            string[] kv = items[i].Split(split2);
            float value;
            if (kv.Length >= 2 && kv[0].Trim().Length > 0 && float.TryParse(kv[1].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                dic[kv[0].Trim()] = value;
            }
        }
        return dic;
    }
    #endregion

    #region 奖励物品
    /// <summary>
    /// 奖励字符串 "物品ID,数量,绑定,强化,追加,幸运,卓越|..." to goods (missing trailing fields are
    /// 0); count entries are taken from entry start on. Entries without an ID and a count are
    /// skipped.
    /// </summary>
    public static List<GoodsData> ParseRewardGoodsList(string goodsStr, int start = 0, int count = int.MaxValue)
    {
        List<GoodsData> list = new List<GoodsData>();
        if (string.IsNullOrEmpty(goodsStr))
        {
            return list;
        }
        string[] items = goodsStr.Split('|');
        int index = 0;
        for (int i = 0; i < items.Length && list.Count < count; i++)
        {
            GoodsData goodsData = ParseRewardGoods(items[i]);
            if (goodsData == null)
            {
                continue;
            }
            if (index++ < start)
            {
                continue;
            }
            list.Add(goodsData);
        }
        return list;
    }

    /// <summary>
    /// 整理后的奖励: as ParseRewardGoodsList, with entries of the same goods (same ID, binding,
    /// forge, append, lucky, excellence) added up into one.
    /// </summary>
    public static List<GoodsData> ParseRewardGoodsListBeautifu(string goodsStr)
    {
        List<GoodsData> parsed = ParseRewardGoodsList(goodsStr);
        List<GoodsData> list = new List<GoodsData>();
        for (int i = 0; i < parsed.Count; i++)
        {
            GoodsData gd = parsed[i];
            GoodsData same = null;
            for (int j = 0; j < list.Count; j++)
            {
                GoodsData other = list[j];
                if (other.GoodsID == gd.GoodsID && other.Binding == gd.Binding && other.Forge_level == gd.Forge_level
                    && other.AppendPropLev == gd.AppendPropLev && other.Lucky == gd.Lucky && other.ExcellenceInfo == gd.ExcellenceInfo)
                {
                    same = other;
                    break;
                }
            }
            if (same != null)
            {
                same.GCount += gd.GCount;
            }
            else
            {
                list.Add(gd);
            }
        }
        return list;
    }

    /// <summary>
    /// ParseRewardGoodsListBeautifu with each icon marked by flag (first clear …).
    /// </summary>
    public static List<GoodsData> ParseRewardGoodsListBeautifu2(string goodsStr, GoodsIcon.GoodsFlagType flag)
    {
        List<GoodsData> list = ParseRewardGoodsListBeautifu(goodsStr);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].flagType = (int)flag;
        }
        return list;
    }

    private static GoodsData ParseRewardGoods(string item)
    {
        if (string.IsNullOrEmpty(item))
        {
            return null;
        }
        string[] fields = item.Split(',');
        if (fields.Length < 2)
        {
            return null;
        }
        int[] values = new int[7];
        for (int i = 0; i < values.Length && i < fields.Length; i++)
        {
            int.TryParse(fields[i].Trim(), out values[i]);
        }
        if (values[0] <= 0)
        {
            return null;
        }
        return GoodsManager.GetDummyGoodsDataMu(values[0], values[3], values[4], values[6], values[5], values[2], values[1]);
    }

    /// <summary>
    /// 物品名: with the forge level ("+5") and, unless withColor is false, in the colour of its
    /// excellence.
    /// </summary>
    public static string FormatGoodsName(GoodsData goodsData, bool withColor = true)
    {
        if (goodsData == null)
        {
            return string.Empty;
        }
        string name = GoodVOLogic.GetGoodsNameByID(goodsData.GoodsID);
        if (goodsData.Forge_level > 0)
        {
            name = name + " +" + goodsData.Forge_level;
        }
        if (!withColor)
        {
            return name;
        }
        return "[" + GoodsManager.GetStrColorByGoodsData(goodsData) + "]" + name + "[-]";
    }

    /// <summary>
    /// 卓越品质的名字前缀 by tier (1-2, 3-4, 5-6 excellent attributes).
    /// </summary>
    public static string[] ZuoyueTitleNames
    {
        get
        {
            return new string[]
            {
                TMLocalization.Get("STR_JINGLIANG6507"),
                TMLocalization.Get("STR_XIYOU6508"),
                TMLocalization.Get("STR_CHUANSHUO6509"),
            };
        }
    }
    #endregion

    #region 货币
    /// <summary>
    /// 货币的图集图标
    /// </summary>
    public static string GetCurrencyAtlasSpriteName(CostType costType)
    {
        switch (costType)
        {
            case CostType.JinBi:
            case CostType.BJinBi:
                return "Gold";
            case CostType.YuanBao:
                return "Zuanshi";
            case CostType.BYuanBao:
                return "Bangzuan";
            case CostType.RongLianZhi:
                return "Motie";
            case CostType.ZhanHun:
                return "HuoBi_ZhanHunDaiBi";
            case CostType.GodTreasureKey:
                return "ZhongShenYaoShi_HuoBi";
            case CostType.GodTreasureElite:
                return "ShenXiJingHua_HuoBi";
            case CostType.ShengWang:
                return "ShengWangZhi";
            case CostType.JingLing:
                return "HuoBi_JingLingDaiBi";
            case CostType.ShiLian:
                return "YongZheBi";
            case CostType.ZhanGong:
                return "Zhangong";
            case CostType.LingJing:
                return "HuoBi_HunJing";
            case CostType.ChengJiu:
                return "Chengjiuyinji";
            case CostType.XunBaoJiFen:
                return "XunBaoJifen";
            case CostType.ZhanChangBi:
                return "ZhangChangBi";
            case CostType.None:
                return string.Empty;
        }
        return "HuoBi_" + costType;
    }

    /// <summary>
    /// 货币的图集图标 of a money type number.
    /// </summary>
    public static string GetCurrencyAtlasSpriteName(int moneyType)
    {
        return GetCurrencyAtlasSpriteName((CostType)moneyType);
    }

    /// <summary>
    /// 货币对应的物品 (its icon and name in reward grids); -1 for none.
    /// </summary>
    public static int GetGoodIDByCurrencyType(MoneyTypes moneyType)
    {
        switch (moneyType)
        {
            // JinBi、GlobCoin 与 TongQian 同为 1，JuLongYB 与 BindYuanBao 同为 50
            case MoneyTypes.TongQian: return 7002;
            case MoneyTypes.Exp: return 7003;
            case MoneyTypes.YuanBao: return 7004;
            case MoneyTypes.BindYuanBao: return 7005;
            case MoneyTypes.ChengJiu: return 7008;
            case MoneyTypes.ShengWang: return 7009;
            case MoneyTypes.ZhanHunMoney: return 7010;
            case MoneyTypes.SpriteMoney: return 7011;
            case MoneyTypes.BaraveMoney: return 7012;
            case MoneyTypes.ZhanGong: return 7013;
            case MoneyTypes.HunJing: return 7014;
            case MoneyTypes.JunGongZhi: return 7015;
            case MoneyTypes.EquipPower: return 7016;
            case MoneyTypes.ZhanChangMoney: return 7017;
            case MoneyTypes.LuckMoney: return 7018;
            case MoneyTypes.DigMoney: return 7019;
            case MoneyTypes.GodTreasureKey: return 7020;
            case MoneyTypes.GodTreasureElite: return 7021;
            case MoneyTypes.YinLiang: return 7022;
            case MoneyTypes.LieShaZhi: return 7023;
            case MoneyTypes.JiFenZhi: return 7024;
            case MoneyTypes.JingYuanZhi: return 7025;
            case MoneyTypes.ZhanHun: return 7026;
            case MoneyTypes.PowderOfOrnament: return 7027;
            case MoneyTypes.GodHeadLingLi: return 7028;
        }
        return -1;
    }

    /// <summary>
    /// 货币名 of a money type number: the name of its goods.
    /// </summary>
    public static string GetMoneyName(int moneyType)
    {
        return GoodVOLogic.GetGoodsNameByID(GetGoodIDByCurrencyType((MoneyTypes)moneyType));
    }

    /// <summary>
    /// 绑定钻石的名字
    /// </summary>
    public static string getBindYuanBaoName()
    {
        return GetMoneyName((int)MoneyTypes.BindYuanBao);
    }

    /// <summary>
    /// 货币不足的提示 ("绑定钻石不足").
    /// </summary>
    public static void MoneyNotEnoughTip(int moneyType)
    {
        Super.HintMainText(string.Format(TMLocalization.Get("STR_BUZU2689"), GetMoneyName(moneyType)));
    }
    #endregion

    #region 等级/功能开启
    /// <summary>
    /// 角色等级是否在范围内: 0 inside, -1 below the minimum, 1 above the maximum (a maximum below 0
    /// means none). A level is the union of rebirth count and level (Global.GetUnionLevel).
    /// </summary>
    public static int AvalidLevel(int minLevel, int maxLevel, int minZhuanSheng, int maxZhuanSheng)
    {
        int roleLevel = Global.GetUnionLevel();
        if (roleLevel < Global.GetUnionLevel(minZhuanSheng, minLevel))
        {
            return -1;
        }
        if (maxLevel >= 0 && roleLevel > Global.GetUnionLevel(maxZhuanSheng, maxLevel))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 角色是否达到 needZhuanSheng 转 needLevel 级; isHint shows the "level too low" hint when not.
    /// </summary>
    public static bool AvalidLevel(int needZhuanSheng, int needLevel, bool isHint)
    {
        bool valid = AvalidLevel(needLevel, -1, needZhuanSheng, -1) == 0;
        if (!valid && isHint)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHUANSHENGDENGJIBUZU4716"));
        }
        return valid;
    }

    /// <summary>
    /// 等级范围的文字: "80级" or "80级-120级" (a maximum below 0 means none).
    /// </summary>
    public static string FormatLevelLimit(int minLevel, int maxLevel, int minZhuanSheng, int maxZhuanSheng)
    {
        string text = Global.SetLevel(Global.GetUnionLevel(minZhuanSheng, minLevel), false, true);
        if (maxLevel >= 0)
        {
            text = text + "-" + Global.SetLevel(Global.GetUnionLevel(maxZhuanSheng, maxLevel), false, true);
        }
        return text;
    }

    /// <summary>
    /// 功能开启条件的文字 from what GongnengYugaoMgr.IsGongNengOpened reported: the level and the
    /// main task that open it (0: none).
    /// </summary>
    public static string GetGongNengOpenConditionStr(GongNengIDs gongNengID, int needLevel, int needTaskID, int roleLevel)
    {
        StringBuilder sb = new StringBuilder();
        if (needLevel > 0 && roleLevel < needLevel)
        {
            sb.Append(Global.SetLevel(needLevel, false, true));
        }
        if (needTaskID > 0)
        {
            TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(needTaskID);
            if (taskVO != null)
            {
                sb.Append(TMLocalization.Get("STR_WANCHENGRENWU5304")).Append(taskVO.Title).Append(TMLocalization.Get("STR_HOUKAIQI5305"));
            }
        }
        if (sb.Length == 0)
        {
            return TMLocalization.Get("STR_GONGNENGWEIKAIQI2611");
        }
        return TMLocalization.Get("STR_KAIQITIAOJIAN5303") + sb.ToString();
    }

    /// <summary>
    /// 提示功能开启条件 (with the values IsGongNengOpened filled in): as a main hint, or with
    /// showMsgBox in a message box.
    /// </summary>
    public static void HintGongNengOpenCondition(GongNengIDs gongNengID, int needLevel, int needTaskID, int roleLevel, bool showMsgBox = false)
    {
        string text = GetGongNengOpenConditionStr(gongNengID, needLevel, needTaskID, roleLevel);
        if (showMsgBox)
        {
            MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
            style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
            DalbeNo.MessageBox(text, null, null, style);
            return;
        }
        Super.HintMainText(text);
    }

    /// <summary>
    /// 功能是否开启; when not, hintStr tells the condition, shown as a hint with isHint.
    /// </summary>
    public static bool IsGongNengOpenedOrHint(GongNengIDs gongNengID, bool isHint, out string hintStr)
    {
        int needLevel = 0;
        int needTaskID = 0;
        int roleLevel = 0;
        if (GongnengYugaoMgr.IsGongNengOpened(gongNengID, ref needLevel, ref needTaskID, ref roleLevel))
        {
            hintStr = string.Empty;
            return true;
        }
        hintStr = GetGongNengOpenConditionStr(gongNengID, needLevel, needTaskID, roleLevel);
        if (isHint)
        {
            Super.HintMainText(hintStr);
        }
        return false;
    }
    #endregion

    #region 3D模型
    /// <summary>
    /// 加载角色模型 into the modal (body, equipped weapons, wing); the returned loader can be
    /// stopped before it completes. wingResID, when above 0, is the fashion wing shown instead of
    /// the wing data's.
    /// </summary>
    public static RoleResLoader LoadRoleRes(Modal3DShow modal, int occupation, int roleSex, string roleName, List<GoodsData> goodsDataList, List<GoodsData> petList,
        WingData wingData, int roleID, ShieldData shieldData, Dictionary<int, RoleEquipData> roleEquipPartDataDic, float scale, int wingResID, int? moHunFire,
        int hunQiSuit, OnLoadRoleComplete onComplete, List<SurfaceData> surfaceList)
    {
        RoleLoaderData data = new RoleLoaderData();
        data.modal = modal;
        data.parent = modal != null ? modal.gameObject : null;
        data.Occupation = occupation;
        data.RoleSex = roleSex;
        data.RoleName = roleName;
        data.RoleID = roleID;
        data.GoodsDataList = goodsDataList;
        data.PetList = petList;
        data.MyWingData = wingData;
        data.MyShieldData = shieldData;
        data.RoleEquipPartDataDic = roleEquipPartDataDic;
        data.scale = scale;
        data.wingResID = wingResID;
        data.moHunFire = moHunFire;
        data.HunQiSuit = hunQiSuit;
        data.surfaceList = surfaceList;
        return new RoleResLoader(data, onComplete);
    }

    /// <summary>
    /// 加载角色模型 into the UI scene shown by the modal, at the given place and angle.
    /// </summary>
    public static RoleResLoader LoadUISceneRoleRes(Modal3DShow modal, int roleID, int occupation, int roleSex, string roleName, List<GoodsData> goodsDataList, List<GoodsData> petList,
        WingData wingData, ShieldData shieldData, Dictionary<int, RoleEquipData> roleEquipPartDataDic, float scale, int wingResID, int? moHunFire,
        Vector3 position, Vector3 rotation, int hunQiSuit, int pkPoint, List<SurfaceData> surfaceList, OnLoadRoleComplete onComplete = null)
    {
        RoleLoaderData data = new RoleLoaderData();
        data.modal = modal;
        data.parent = modal != null ? modal.gameObject : null;
        data.Occupation = occupation;
        data.RoleSex = roleSex;
        data.RoleName = roleName;
        data.RoleID = roleID;
        data.GoodsDataList = goodsDataList;
        data.PetList = petList;
        data.MyWingData = wingData;
        data.MyShieldData = shieldData;
        data.RoleEquipPartDataDic = roleEquipPartDataDic;
        data.scale = scale;
        data.wingResID = wingResID;
        data.moHunFire = moHunFire;
        data.HunQiSuit = hunQiSuit;
        data.PKPoint = pkPoint;
        data.surfaceList = surfaceList;
        data.localPosition = position;
        data.localEulerAngles = rotation;
        return new RoleResLoader(data, onComplete);
    }

    /// <summary>
    /// 加载主角自己的模型 into the modal at the given place and angle.
    /// </summary>
    public static RoleResLoader ProcessLoadUIRoleModel(Modal3DShow modal, Vector3 position, Vector3 rotation, OnLoadRoleComplete onComplete, GHAStageType ghaStage = GHAStageType.None, int wingResID = 0)
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return null;
        }
        RoleData roleData = Global.Data.roleData;
        RoleLoaderData data = new RoleLoaderData();
        data.modal = modal;
        data.parent = modal != null ? modal.gameObject : null;
        data.Occupation = roleData.Occupation;
        data.RoleSex = roleData.RoleSex;
        data.RoleName = roleData.RoleName;
        data.RoleID = roleData.RoleID;
        data.GoodsDataList = roleData.GoodsDataList;
        data.PetList = Global.Data.equipPet;
        data.MyWingData = roleData.MyWingData;
        data.MyShieldData = roleData.MyShieldData;
        data.RoleEquipPartDataDic = roleData.RoleEquipPartDataDic;
        data.moHunFire = roleData.MoHunFireProperty;
        data.PKPoint = roleData.PKPoint;
        data.surfaceList = roleData.surfaceList;
        data.wingResID = wingResID;
        data.ghaStage = ghaStage;
        data.localPosition = position;
        data.localEulerAngles = rotation;
        return new RoleResLoader(data, onComplete);
    }

    /// <summary>
    /// 加载怪物模型 (Monster/资源名) under the modal, which shows it.
    /// </summary>
    public static GameObject LoadMonsterRes(Modal3DShow modal, int monsterID, float scale, OnLoadMonsterNPCComplete onComplete)
    {
        GameObject go = LoadMonsterRes(modal != null ? modal.gameObject : null, monsterID, scale, onComplete);
        SetModalTarget(modal, go);
        return go;
    }

    /// <summary>
    /// 加载怪物模型 (Monster/资源名) under parent; onComplete gets it.
    /// </summary>
    public static GameObject LoadMonsterRes(GameObject parent, int monsterID, float scale, OnLoadMonsterNPCComplete onComplete)
    {
        MonsterVO monsterVO = ConfigVO<MonsterVO>.Instance.GetData(monsterID);
        MonsterNPCLoaderData data = new MonsterNPCLoaderData();
        data.typeID = monsterID;
        data.spriteType = GSpriteTypes.Monster;
        data.resName = monsterVO != null ? monsterVO.ResName : monsterID.ToString();
        data.parent = parent;
        data.scale = scale;
        return LoadMonsterNPC(data, onComplete);
    }

    /// <summary>
    /// 加载NPC模型 (Npc/资源名) into the modal; setTarget makes it the modal's shown model.
    /// </summary>
    public static GameObject LoadNpcRes(Modal3DShow modal, int npcID, float scale, bool setTarget, GSpriteTypes spriteType, OnLoadMonsterNPCComplete onComplete = null)
    {
        NPCInfoVO npcVO = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
        MonsterNPCLoaderData data = new MonsterNPCLoaderData();
        data.typeID = npcID;
        data.spriteType = spriteType;
        data.resName = npcVO != null ? npcVO.ResName : npcID.ToString();
        data.parent = modal != null ? modal.gameObject : null;
        data.scale = scale;
        GameObject go = LoadMonsterNPC(data, onComplete);
        if (setTarget)
        {
            SetModalTarget(modal, go);
        }
        return go;
    }

    private static GameObject LoadMonsterNPC(MonsterNPCLoaderData data, OnLoadMonsterNPCComplete onComplete)
    {
        string folder = data.spriteType == GSpriteTypes.NPC ? "Npc/" : "Monster/";
        GameObject go = LoadModel(folder + data.resName, data.parent, data.scale);
        go.name = data.typeID.ToString();
        if (data.parent != null)
        {
            U3DUtils.ReplaceLayerInChildren(go, data.parent.layer);
        }
        NGUITools.AddMissingComponent<Animator>(go);
        if (onComplete != null)
        {
            onComplete(data, go);
        }
        return go;
    }

    /// <summary>
    /// 加载界面模型 from its resource path (UIModel/…) into the modal, which shows it; name
    /// names the object (the path's last part when empty).
    /// </summary>
    public static GameObject LoadModelResource(Modal3DShow modal, string path, float scale, string name = null)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        GameObject go = LoadModel(path, modal != null ? modal.gameObject : null, scale);
        if (!string.IsNullOrEmpty(name))
        {
            go.name = name;
        }
        if (modal != null)
        {
            U3DUtils.ReplaceLayerInChildren(go, modal.gameObject.layer);
        }
        SetModalTarget(modal, go);
        return go;
    }

    /// <summary>
    /// 加载翅膀模型 (Wing/翅膀ID) into the modal, which shows it turning by rotateSpeed turns a frame
    /// (0: still); with the level it keeps the star level's effect, shown when showEffect.
    /// </summary>
    public static GameObject LoadWingsRes(Modal3DShow modal, int wingID, float scale, float rotateSpeed, int level, bool showEffect)
    {
        GameObject go = LoadModel("Wing/" + wingID, modal != null ? modal.gameObject : null, scale);
        go.name = "Wing_" + wingID;
        if (modal != null)
        {
            U3DUtils.ReplaceLayerInChildren(go, modal.gameObject.layer);
        }
        if (rotateSpeed > 0f)
        {
            // 转一圈的时间: rotateSpeed turns a frame at 30 frames a second
            TweenRotation tween = NGUITools.AddMissingComponent<TweenRotation>(go);
            tween.from = Vector3.zero;
            tween.to = new Vector3(0f, 360f, 0f);
            tween.style = UITweener.Style.Loop;
            tween.duration = 1f / (rotateSpeed * 30f);
            tween.PlayForward();
        }
        Transform effect = go.transform.Find("Effect");
        if (effect != null)
        {
            effect.gameObject.SetActive(showEffect && level >= 0);
        }
        SetModalTarget(modal, go);
        return go;
    }

    /// <summary>
    /// 加载技能的特效 (装饰 decorationCode) on the target; it goes after its duration unless loop.
    /// </summary>
    public static GameObject LoadSkillEffect(int decorationCode, GameObject target, Modal3DShow modal, bool loop)
    {
        if (target == null)
        {
            return null;
        }
        DecorationVO decorationVO = ConfigVO<DecorationVO>.Instance.GetData(decorationCode);
        if (decorationVO == null || string.IsNullOrEmpty(decorationVO.ResName))
        {
            return null;
        }
        GameObject go = LoadModel("Effect/" + decorationVO.ResName, target, 1f);
        U3DUtils.ReplaceLayerInChildren(go, target.layer);
        if (modal != null && modal.ChildGameObjectList != null)
        {
            modal.ChildGameObjectList.Add(go);
        }
        if (!loop && decorationVO.Duration > 0)
        {
            Object.Destroy(go, decorationVO.Duration);
        }
        return go;
    }

    /// <summary>
    /// 停止角色的动作 animName on the upper (or lower) body: the clip goes back to its start and
    /// stops (an Animator stays on its first frame); a legacy Animation stops only that clip with
    /// StopSameLayer, else all.
    /// </summary>
    public static void StopRoleAction(GameObject target, int occupation, string animName, int roleSex, WrapMode wrapMode, bool isUpper, PlayMode playMode)
    {
        if (target == null || string.IsNullOrEmpty(animName))
        {
            return;
        }
        Animation animation = target.GetComponent<Animation>();
        if (animation != null && animation.GetClip(animName) != null)
        {
            animation[animName].wrapMode = wrapMode;
            if (playMode == PlayMode.StopSameLayer)
            {
                animation.Stop(animName);
            }
            else
            {
                animation.Stop();
            }
            return;
        }
        Animator animator = target.GetComponent<Animator>();
        if (animator != null)
        {
            int layer = isUpper ? 0 : Mathf.Min(1, animator.layerCount - 1);
            animator.Play(animName, layer < 0 ? 0 : layer, 0f);
            animator.speed = 0f;
        }
    }

    /// <summary>
    /// 让模型画在界面之上: every renderer of go keeps its render queue in front of the modal's
    /// widgets.
    /// </summary>
    public static void SetRenderQueue(GameObject go, Modal3DShow modal, bool includeInactive = false)
    {
        if (go == null)
        {
            return;
        }
        UIWidget backWidget = modal != null ? modal.GetComponent<UIWidget>() : null;
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>(includeInactive);
        for (int i = 0; i < renderers.Length; i++)
        {
            TMUIRendererWidget widget = NGUITools.AddMissingComponent<TMUIRendererWidget>(renderers[i].gameObject);
            widget.queue = TMUIRendererQueue.InFrontOfWidget;
            widget.backWidget = backWidget;
            widget.Refresh();
        }
    }

    /// <summary>
    /// 特效朝向相机: the particle effects under go turn to face the camera.
    /// </summary>
    public static void UpdateFxLookAtCamera(GameObject go, Transform cameraTrans, bool includeInactive)
    {
        if (go == null || cameraTrans == null)
        {
            return;
        }
        ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>(includeInactive);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].transform.rotation = cameraTrans.rotation;
        }
    }

    /// <summary>
    /// 资源路径的模型: the prefab cloned (a blank object of that name when there is none) under
    /// parent, at its origin with the scale.
    /// </summary>
    internal static GameObject LoadModel(string path, GameObject parent, float scale)
    {
        Object prefab = Resources.Load(path);
        GameObject go = prefab != null ? Object.Instantiate(prefab) as GameObject : null;
        if (go == null)
        {
            go = new GameObject(path);
        }
        else
        {
            go.name = prefab.name;
        }
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one * scale;
        return go;
    }

    /// <summary>
    /// 模型成为modal显示的那个: the one shown before is destroyed.
    /// </summary>
    internal static void SetModalTarget(Modal3DShow modal, GameObject go)
    {
        if (modal == null || go == null)
        {
            return;
        }
        if (modal._Target != null && modal._Target != go)
        {
            if (modal.ChildGameObjectList != null)
            {
                modal.ChildGameObjectList.Remove(modal._Target);
            }
            Object.Destroy(modal._Target);
        }
        modal._Target = go;
        if (modal.ChildGameObjectList != null && !modal.ChildGameObjectList.Contains(go))
        {
            modal.ChildGameObjectList.Add(go);
        }
    }
    #endregion
}
