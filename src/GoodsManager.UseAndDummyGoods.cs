/*
 * Answers questions about items for the current role and builds GoodsData objects that do not come
 * from the bag. CanShowRedPoint, CanUseGoods, CanUseGoodsAttr and the time-limit checks read the
 * shared Global.Data.roleData along with config rows from ConfigVO and ConfigSystemParam.
 * CanUseGoods runs its own checks, then calls CanUseGoodsAttr, which first calls
 * CanUseGoodsByExtraTypeProperty. The builders fill fresh GoodsData objects from config, call
 * arguments or delimited strings: GetFakeEquipGoodsData builds on GetDummyGoodsData, and the
 * string form of GetDummyGoodsData feeds GetDummyGoodsDataMu, whose excellence derivation
 * SetExcellenceDic repeats for an existing item. GetBaoShiDataList resolves gem ids through
 * GetBaoShiDataByID.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using System;
using System.Collections.Generic;

/// <summary>
/// 创建商品数据
/// </summary>
public partial class GoodsManager
{
    /// <summary>
    /// 当前商品能否弹出红点
    /// </summary>
    /// <param name="goodsId"></param>
    /// <param name="dbId"></param>
    /// <returns></returns>
    public static bool CanShowRedPoint(int goodsId,long dbId = -1)
    {
        // Occupations other than 0 to 3 leave this empty, so the search below finds no id and the
        // method returns false.
        string buDianItemStr = string.Empty;
        if (Global.Data.roleData.Occupation == 0)
        {
            buDianItemStr = ConfigSystemParam.GetSystemParamByName("JianShiGoodsID");
        }
        else if (Global.Data.roleData.Occupation == 2)
        {
            buDianItemStr = ConfigSystemParam.GetSystemParamByName("GongJianShouGoodsID");
        }
        else if (Global.Data.roleData.Occupation == 1)
        {
            buDianItemStr = ConfigSystemParam.GetSystemParamByName("FaShiGoodsID");
        }
        else if (Global.Data.roleData.Occupation == 3)
        {
            buDianItemStr = ConfigSystemParam.GetSystemParamByName("ShengDaoShiGoodsID");
        }

        if(!string.IsNullOrEmpty(buDianItemStr))
        {
            buDianItemStr = buDianItemStr.Trim();
            // Wrapping the list and the id in commas makes the search match whole entries only.
            // For example, "101,1020" becomes ",101,1020,", so goodsId 102 (",102,") is not found
            // but 1020 is.
            buDianItemStr = string.Format(",{0},", buDianItemStr);
        }

        //职业指定的小红点
        if (buDianItemStr.IndexOf(string.Format(",{0},", goodsId)) != -1)
        {
            // For these four GodEquipType ids, the red point depends on whether the role's base
            // stat is below the point value of its level bracket.
            if(goodsId == (int)EquipManager.GodEquipType.CanZhizhuang  ||
                goodsId == (int)EquipManager.GodEquipType.GuiHuo   ||
                goodsId == (int)EquipManager.GodEquipType.JianMang ||
                goodsId == (int)EquipManager.GodEquipType.MiQiu)
            {
                // A null result means no bracket covers the role's level, and the method then
                // returns false.
                ZhuanShengAddPointVO addPointVO = GetZhuanShengAddPointDataByLv(Global.Data.roleData.Level);
                if(addPointVO != null)
                {
                    int goodsPoint = -1;
                    double attrPoint = -1;
                    if(goodsId == (int)EquipManager.GodEquipType.CanZhizhuang) {
                        goodsPoint = addPointVO.Strength;
                        attrPoint = Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_Base, (int)PropTypes.Str);
                    }else if(goodsId == (int)EquipManager.GodEquipType.GuiHuo){
                        goodsPoint = addPointVO.Dexterity;
                        attrPoint = Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_Base, (int)PropTypes.Dex);
                    }else if(goodsId == (int)EquipManager.GodEquipType.JianMang){
                        goodsPoint = addPointVO.Intelligence;
                        attrPoint = Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_Base, (int)PropTypes.Int);
                    }else if(goodsId == (int)EquipManager.GodEquipType.MiQiu){
                        goodsPoint = addPointVO.Constitution;
                        attrPoint = Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_Base, (int)PropTypes.Con);
                    }

                    // Shows the red point only while the base stat is under the bracket value. For
                    // example, Strength 120 with base Str 100 gives true, and base Str 120 gives
                    // false.
                    return attrPoint >= 0 && attrPoint < goodsPoint;
                }
                return false;
            }
            else if (IsExpQuan(goodsId))
            {
                // A positive dbId hands the decision to IsShowRedPoint for that bag item. The
                // default -1, or 0, shows the red point unconditionally.
                if (dbId > 0 )
                {
                    return IsShowRedPoint(dbId);
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Any other id listed in the occupation's parameter always shows the red point.
                return true;
            }

        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 是否是经验券
    /// </summary>
    /// <param name="goodsId"></param>
    /// <returns></returns>
    public static bool IsExpQuan(int goodsId)
    {
        // Exactly six GodEquipType values count for IsExpQuan.
        return goodsId == (int)EquipManager.GodEquipType.Exp_1Year || goodsId == (int)EquipManager.GodEquipType.Exp_3Year
                || goodsId == (int)EquipManager.GodEquipType.Exp_5Year
                || goodsId == (int)EquipManager.GodEquipType.Exp_8Year
                || goodsId == (int)EquipManager.GodEquipType.Exp_12Year
                || goodsId == (int)EquipManager.GodEquipType.Exp_15Year;
    }

    /// <summary>
    /// 获取转生等级信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    private static ZhuanShengAddPointVO GetZhuanShengAddPointDataByLv(int lv)
    {
        // Rows are scanned in table order, and the first row whose inclusive range from ID to
        // MaxLevel holds lv is returned. For example, with rows 1–50 and 51–100, lv 51 picks the
        // second row. Where ranges overlap, the earlier row wins.
        ListView<ZhuanShengAddPointVO> lists = ZhuanShengAddPointVO.GetAllData();
        int levelTemp = 0;
        int maxLevelTemp = 0;

        for (int n = 0; n < lists.Count; ++n)
        {
            levelTemp = lists[n].ID;
            maxLevelTemp = lists[n].MaxLevel;
            if (lv >= levelTemp && lv <= maxLevelTemp)
            {
                return lists[n];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by the item's database Id, not by its template GoodsID, and changes the role's bag
    /// data in place.
    /// </summary>
    public static void SetGoodsDataAwakenLevelInBag(long dbId, int awakenLevel)
    {
        // Does nothing when role data or the bag list is missing, or when no item carries dbId.
        if (Global.Data != null && null != Global.Data.roleData && null != Global.Data.roleData.GoodsDataList)
        {
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                GoodsData goods = Global.Data.roleData.GoodsDataList[i];
                if (goods.Id == dbId)
                {
                    // Only the first item with this database ID is changed.
                    Global.Data.roleData.GoodsDataList[i].EquipAwakeLevel = awakenLevel;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 当前装备是否能被使用
    /// </summary>
    /// <param name="goodsID"></param>
    /// <param name="errHint"></param>
    /// <param name="jugeOccupation"></param>
    /// <param name="jugeAttr"></param>
    /// <param name="gVO"></param>
    /// <returns></returns>
    public static bool CanUseGoods(int goodsID, bool errHint = true, bool jugeOccupation = true, bool jugeAttr = true, GoodVO gVO = null)
    {
        // A supplied gVO is used as given, with no check that it belongs to goodsID. Otherwise the
        // row is looked up, and an unknown id fails at once without a hint.
        GoodVO gvo = gVO;
        if (gvo == null)
        {
            gvo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        }

        if (gvo == null)
        {
            return false;
        }

        string goodsName = gvo.Title;
        AldaRix.GameEngine.Logic.Occupation toOccupation = gvo.ToOccupation;
        string uniString = gvo.ExecMagic;

        // Even when the caller turns the occupation check off, the JugeOccupationGoodsID config
        // can turn it back on for this id.
        if (!jugeOccupation)
        {
            jugeOccupation = ConfigSystemParam.JugeOccupationGoodsID(goodsID);
        }
        // A ToOccupation of Occupation.Null or lower means no restriction. The role's occupation
        // is mapped through CalcOriginalOccupationID before the comparison.
        if (jugeOccupation && toOccupation > Occupation.Null && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != toOccupation)
        {
            if (errHint)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_ZHIYEBUDUIYINGBU2123")), 0, MainHintLogic.HintIconType.Goods);
            }
            return false;
        }

        // ToSex counts as unrestricted only when it equals the integer value of Occupation.Null.
        // CanUseGoodsAttr repeats a sex check with its own toSex >= 0 test.
        if (gvo.ToSex != (int)Occupation.Null && gvo.ToSex != Global.Data.roleData.RoleSex)
        {
            if (errHint)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_XINGBIEBUDUIYINGBU2124")), 0, MainHintLogic.HintIconType.Goods);
            }
            return false;
        }

        // Items whose ExecMagic starts with "SUB_PKZHI" need a positive PKPoint.
        if (gvo.ExecMagic.StartsWith("SUB_PKZHI") && Global.Data.roleData.PKPoint <= 0)
        {
            if (errHint)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBAOLIZHIWEI127"), 0, MainHintLogic.HintIconType.Goods);
            }
            return false;
        }

        //需要骑乘
        if (EquipManager.IsMountEquip(gvo))
        {
            // Mount equipment needs a mount whose Level reaches the item's ToLevel. These failures
            // return without a hint even when errHint is set.
            if (Global.Data.roleData.mountsDataV2 == null)
            {
                return false;
            }

            if (Global.Data.roleData.mountsDataV2.Level < gvo.ToLevel)
            {
                return false;
            }
        }

        {
            // CanUseGoodsAttr always runs and receives null, so it reloads the row by goodsID.
            // With errHint its hint can appear even when jugeAttr is false, but only a true
            // jugeAttr turns its failure into a refusal.
            if (!CanUseGoodsAttr(goodsID, errHint,null))
            {
                if (jugeAttr)
                {
                    return false;
                }
            }
        }

        // The life, magic and "SUB_ZUIEZHI" checks below run only when errHint is true. Calls with
        // errHint false skip them, so, for example, a healing item still passes at full life.
        if (errHint)
        {
            //限制使用物品
            string addLifeV = ConfigSystemParam.GetSystemParamByName("AutoAddLifeVGoodsIDs");
            string addMagicV = ConfigSystemParam.GetSystemParamByName("AutoAddMagicVGoodsIDs");
            // Membership is a plain substring test on the raw parameter text. For example, id 12
            // counts as listed when the parameter holds 112.
            if (addLifeV.IndexOf(goodsID.ToString()) != -1 && addMagicV.IndexOf(goodsID.ToString()) != -1)
            {
                // An item in both lists is refused only when life is full or at zero and also
                // magic is full or life is at zero. For example, LifeV 500/500 with MagicV 200/300
                // is allowed.
                if (Global.Data.roleData.LifeV >= Global.Data.roleData.MaxLifeV || Global.Data.roleData.LifeV <= 0)
                {
                    if (Global.Data.roleData.MagicV >= Global.Data.roleData.MaxMagicV || Global.Data.roleData.LifeV <= 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANDEZHUANGTAI2126"), 0, MainHintLogic.HintIconType.Goods);
                        return false;
                    }
                }
            }
            else
            {
                // An item in one list is refused when its pool is full. The magic branch also
                // refuses when LifeV is zero or below.
                if (addLifeV.IndexOf(goodsID.ToString()) != -1)
                {
                    if (Global.Data.roleData.LifeV >= Global.Data.roleData.MaxLifeV || Global.Data.roleData.LifeV <= 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANDEZHUANGTAI2127"), 0, MainHintLogic.HintIconType.Goods);
                        return false;
                    }
                }
                if (addMagicV.IndexOf(goodsID.ToString()) != -1)
                {
                    if (Global.Data.roleData.MagicV >= Global.Data.roleData.MaxMagicV || Global.Data.roleData.LifeV <= 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANDEZHUANGTAI2128"), 0, MainHintLogic.HintIconType.Goods);
                        return false;
                    }
                }
            }



            // This check uses Contains rather than StartsWith, and it reports through GGameInfocs
            // with the goods title substituted, not through HintMainText.
            if (uniString.IndexOf("SUB_ZUIEZHI") != -1 && Global.Data.roleData.PKValue <= 0)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_ZUIEZHIYIJINGWEI2130"), goodsName));
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 是否满足物品需求
    /// </summary>
    /// <param name="goodsID"></param>
    /// <param name="errHint"></param>
    /// <returns></returns>
    public static bool CanUseGoodsAttr(int goodsID, bool errHint = false, GoodVO gVO = null)
    {
        // Same lookup rule as CanUseGoods: a supplied gVO is trusted as given, and an unknown id
        // returns false with no hint.
        GoodVO gvo = gVO;
        if (gvo == null)
        {
            gvo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        }

        if (gvo == null)
        {
            return false;
        }

        int category = gvo.Categoriy;
        int toLevel = gvo.ToLevel;
        int toSex = gvo.ToSex;
        string toType = gvo.ToType;
        // ToTypeProperty is turned into a string for CanUseGoodsByExtraTypeProperty. That check
        // runs first and receives errHint.
        string toTypeProperty = gvo.ToTypeProperty.ToString();

        if (!CanUseGoodsByExtraTypeProperty(toType, toTypeProperty, errHint))
        {
            return false;
        }

        // A negative toSex means any sex.
        if (toSex >= 0 && Global.Data.roleData.RoleSex != toSex)
        {
            if (errHint)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_XINGBIEBUDUIYINGBU2124")), 0, MainHintLogic.HintIconType.Goods);
            }
            return false;
        }

        // Categories 301 and 302, and any negative toLevel, skip the level requirement. For
        // example, toLevel 60 with role level 55 fails for category 5 but passes for category 301.
        if (category != 301 && category != 302 && toLevel >= 0 && Global.Data.roleData.Level < toLevel)
        {
            if (errHint)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOJICAI77"), toLevel), 0, MainHintLogic.HintIconType.Goods);
            }
            return false;
        }

        // Stat requirements apply only to categories 0 up to EquipeTypeMax − 1. They compare
        // base-plus-addition props, truncated to int, in the order Str, Int, Dex, Con, and the
        // first shortfall returns. CanShowRedPoint uses Prop_Type_Base instead.
        if (category >= 0 && category < (int)EquipType.EquipeTypeMax)
        {
            if ((int)Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_BaseAddition, (int)PropTypes.Str) < gvo.Strength)
            {
                if (errHint)
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINDANGQIANDELILIANG2132")), 0, MainHintLogic.HintIconType.Goods);
                }
                return false;
            }
            if ((int)Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_BaseAddition, (int)PropTypes.Int) < gvo.Intelligence)
            {
                if (errHint)
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINDANGQIANDEZHILI2133")), 0, MainHintLogic.HintIconType.Goods);
                }
                return false;
            }
            if ((int)Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_BaseAddition, (int)PropTypes.Dex) < gvo.Dexterity)
            {
                if (errHint)
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINDANGQIANDEMINJIE2134")), 0, MainHintLogic.HintIconType.Goods);
                }
                return false;
            }
            if ((int)Global.GetCurrentRoleProp(RolePropTypes.Prop_Type_BaseAddition, (int)PropTypes.Con) < gvo.Constitution)
            {
                if (errHint)
                {
                    Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_NINDANGQIANDETILI2135")), 0, MainHintLogic.HintIconType.Goods);
                }
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 是否有时限的商品
    /// </summary>
    /// <param name="goodsData"></param>
    /// <returns></returns>
    public static bool IsTimeLimitGoods(GoodsData goodsData)
    {
        // An empty Endtime, or one equal to ConstGoodsEndTime (the value the dummy builders set),
        // means the item has no time limit.
        if (string.IsNullOrEmpty(goodsData.Endtime))
        {
            return false;
        }

        if (DateTimeEqual(goodsData.Endtime, ConstGoodsEndTime))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查指定的时限商品是否到期
    /// </summary>
    /// <param name="goodsData"></param>
    /// <returns></returns>
    public static bool IsGoodsTimeOver(GoodsData goodsData)
    {
        if (!IsTimeLimitGoods(goodsData))
        {
            return false;
        }

        // Now comes from Global.GetCorrectDateTime. If Endtime does not parse, targetTick stays 0,
        // so the item counts as expired.
        long currentTick = Global.GetCorrectDateTime().Ticks;
        long targetTick = 0;
        DateTime dt;
        if (DateTime.TryParse(goodsData.Endtime, out dt))
        {
            targetTick = dt.Ticks;
        }

        if (currentTick >= targetTick)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    public static GoodsData GetDummyGoodsData(int goodsID)
    {
        // Returns null for an id with no GoodVO row.
        GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (gvo == null)
        {
            return null;
        }

        GoodsData goodsData = new GoodsData();
        goodsData.Id = -1;
        goodsData.GoodsID = goodsID;
        goodsData.Using = -1;
        goodsData.Forge_level = 0;
        // Both times are set to ConstGoodsEndTime, so IsTimeLimitGoods treats the dummy as not
        // time-limited.
        goodsData.Starttime = ConstGoodsEndTime;
        goodsData.Endtime = ConstGoodsEndTime;
        goodsData.Site = 0;
        goodsData.Quality = 0;
        goodsData.Props = string.Empty;
        // The count is at least 1. For example, UsingNum 0 or −3 gives 1, and UsingNum 5 gives 5.
        goodsData.GCount = Math.Max(1, gvo.UsingNum);
        goodsData.Binding = 0;
        goodsData.Jewellist = string.Empty;
        goodsData.BagIndex = 0;
        goodsData.AddPropIndex = 0;
        goodsData.BornIndex = 0;
        goodsData.Lucky = 0;
        goodsData.Strong = 0;
        goodsData.ExcellenceInfo = 0;
        goodsData.AppendPropLev = 0;
        goodsData.ChangeLifeLevForEquip = 0;
        goodsData.ExcellenceDic = new Dictionary<long, double>();

        return goodsData;
    }
    /// <summary>
    /// 获取商品数据
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    public static GoodsData GetDummyGoodsDataEx(int goodsID, int forgeLevel, int quality, int binding, int gcount, int bornIndex)
    {
        // Skips the config lookup, so an unknown id still yields an object. Using is 0 here rather
        // than −1, and gcount is stored as passed, with no minimum.
        GoodsData goodsData = new GoodsData();
        goodsData.Id = -1;
        goodsData.GoodsID = goodsID;
        goodsData.Using = 0;
        goodsData.Forge_level = forgeLevel;
        goodsData.Starttime = ConstGoodsEndTime;
        goodsData.Endtime = ConstGoodsEndTime;
        goodsData.Site = 0;
        goodsData.Quality = quality;
        goodsData.Props = string.Empty;
        goodsData.GCount = gcount;
        goodsData.Binding = binding;
        goodsData.Jewellist = string.Empty;
        goodsData.BagIndex = 0;
        goodsData.SaleMoney1 = 0;
        goodsData.SaleYuanBao = 0;
        goodsData.SaleYinPiao = 0;
        goodsData.AddPropIndex = 0;
        goodsData.BornIndex = bornIndex;
        goodsData.Lucky = 0;
        goodsData.Strong = 0;
        goodsData.ExcellenceInfo = 0;
        goodsData.AppendPropLev = 0;
        goodsData.ChangeLifeLevForEquip = 0;
        goodsData.ExcellenceDic = new Dictionary<long, double>();
        return goodsData;
    }

    /// <summary>
    /// Sets fields from the arguments, then derives Jewellist, nIdentified and ExcellenceDic from
    /// the EquipeDropVO row named by zhuoyueIndex.
    /// </summary>
    public static GoodsData GetDummyGoodsDataMu(int goodsID, int forgeLevel = 0, int zhuijiaLevel = 0, int zhuoyueIndex = 0, int lucky = 0, int binding = 0,
        int gcount = 0, int zhuanshengLevel = 0, System.Collections.Generic.List<long> washProps = null, string startTime = ConstGoodsEndTime, string endTime = ConstGoodsEndTime)
    {
        GoodsData goodsData = new GoodsData();
        goodsData.Id = -1;
        goodsData.GoodsID = goodsID;
        goodsData.Using = -1;
        goodsData.Starttime = startTime;
        goodsData.Endtime = endTime;
        goodsData.Site = 0;
        goodsData.Props = string.Empty;
        goodsData.Jewellist = string.Empty;
        goodsData.BagIndex = 0;
        goodsData.SaleMoney1 = 0;
        goodsData.SaleYuanBao = 0;
        goodsData.SaleYinPiao = 0;
        goodsData.AddPropIndex = 0;
        goodsData.Strong = 0;
        goodsData.Forge_level = forgeLevel;
        goodsData.ExcellenceInfo = zhuoyueIndex;
        goodsData.AppendPropLev = zhuijiaLevel;
        goodsData.Lucky = lucky;
        goodsData.Binding = binding;
        goodsData.GCount = gcount;
        goodsData.ChangeLifeLevForEquip = zhuanshengLevel;
        goodsData.WashProps = washProps;

        // Defaults to 1 and is overwritten only when the drop row's IsIdentifiedDir has exactly
        // one entry.
        goodsData.nIdentified = 1;

        string stemp = string.Empty;
        Dictionary<long, double> excencellenceDic = new Dictionary<long, double>();

        // Both 0 and −1 mean no drop row. The goods then gets an empty ExcellenceDic and an empty
        // Jewellist.
        if (zhuoyueIndex != 0 && zhuoyueIndex != -1)
        {
            EquipeDropVO edvo = ConfigVO<EquipeDropVO>.Instance.GetData(zhuoyueIndex);
            if (edvo != null)
            {
                // The GoodVO row is only checked for existence, but a missing row discards the
                // whole object and returns null.
                GoodVO goodvo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                if (null == goodvo)
                {
                    return null;
                }

                // The single key of TrenchNumDir is a slot count. Each slot appends
                // TrenchTypeDir's single key plus "|". For example, {3} with type {7} gives
                // "7|7|7|", trimmed below to "7|7|7". If TrenchTypeDir does not hold exactly one
                // entry, nothing is appended.
                if (null != edvo.TrenchNumDir && edvo.TrenchNumDir.Count == 1)
                {
                    foreach (var item in edvo.TrenchNumDir)
                    {
                        for (int j = 0; j < item.Key; j++)
                        {
                            if (edvo.TrenchTypeDir.Count != 1)
                            {
                                continue;
                            }

                            foreach (var itemType in edvo.TrenchTypeDir)
                            {
                                stemp += itemType.Key;
                                stemp = stemp + "|";
                            }
                        }
                        break;
                    }

                    if (!string.IsNullOrEmpty(stemp))
                    {
                        // Drops the trailing separator left by the loop.
                        stemp = stemp.Substring(0, stemp.Length - 1);
                    }
                }

                // Only a dictionary with exactly one entry is used, and its single value becomes
                // nIdentified.
                if (null != edvo.IsIdentifiedDir && edvo.IsIdentifiedDir.Count == 1)
                {
                    int[] arrKey = new int[edvo.IsIdentifiedDir.Values.Count];
                    edvo.IsIdentifiedDir.Values.CopyTo(arrKey, 0);
                    if (arrKey != null && arrKey.Length == 1)
                    {
                        goodsData.nIdentified = arrKey[0];
                    }
                }

                // The single key of ExcellenceNumDir is the expected number of excellent
                // properties. Properties are taken only when PropertyTypeChanceDir has exactly
                // that many entries.
                if (null != edvo.ExcellenceNumDir && edvo.ExcellenceNumDir.Count == 1)
                {
                    int[] arrKey = new int[edvo.ExcellenceNumDir.Keys.Count];
                    edvo.ExcellenceNumDir.Keys.CopyTo(arrKey, 0);
                    if (arrKey != null && arrKey.Length == 1)
                    {
                        int zhuoyueCountTemp = arrKey[0];

                        if (null != edvo.PropertyTypeChanceDir && edvo.PropertyTypeChanceDir.Count == zhuoyueCountTemp)
                        {
                            foreach (var item in edvo.PropertyTypeChanceDir)
                            {
                                int index = item.Key;
                                // Each key is an ExcellentPropVO id. Only rows whose
                                // OnePropertyChanceDir has exactly one entry contribute, and that
                                // entry's key becomes the stored value.
                                ExcellentPropVO excProVO = ConfigVO<ExcellentPropVO>.Instance.GetData(index);

                                Dictionary<float, float> excellentPropDic = null;
                                if (null != excProVO)
                                {
                                    excellentPropDic = excProVO.OnePropertyChanceDir;
                                    if (null != excellentPropDic && excellentPropDic.Count == 1)
                                    {
                                        var proDic = excellentPropDic.GetEnumerator();
                                        long storeKey = 0;

                                        // The loop adds on its first pass and breaks. If the store
                                        // key from CreateExcellentStoreKey is already present, the
                                        // single entry is skipped, so the first value for a key is
                                        // kept.
                                        while(proDic.MoveNext())
                                        {
                                            storeKey = CreateExcellentStoreKey(index, excProVO.key);
                                            if (!excencellenceDic.ContainsKey(storeKey))
                                            {
                                                excencellenceDic.Add(storeKey, proDic.Current.Key);
                                                break;
                                            }
                                        }
                                    }
                                }//end if

                            }//end foreach
                        }//end if
                    }
                }

            }
        }

        goodsData.ExcellenceDic = excencellenceDic;
        // Replaces the string.Empty set earlier with the derived slot list.
        goodsData.Jewellist = stemp;

        return goodsData;
    }

    /// <summary>
    /// 设置排序字典
    /// </summary>
    /// <param name="goodsData"></param>
    public static void SetExcellenceDic(GoodsData goodsData)
    {
        // Applies the same derivation as GetDummyGoodsDataMu to an existing item, driven by its
        // ExcellenceInfo and GoodsID, and writes ExcellenceDic, Jewellist and possibly
        // nIdentified.
        string stemp = string.Empty;
        Dictionary<long, double> excencellenceDic = new Dictionary<long, double>();

        // When ExcellenceInfo is 0 or −1, ExcellenceDic and Jewellist are reset to empty, which
        // overwrites any existing jewel list. nIdentified is left untouched.
        if (goodsData.ExcellenceInfo != 0 && goodsData.ExcellenceInfo != -1)
        {
            EquipeDropVO edvo = ConfigVO<EquipeDropVO>.Instance.GetData(goodsData.ExcellenceInfo);
            if (edvo != null)
            {
                GoodVO goodvo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                if (null == goodvo)
                {
                    // A missing GoodVO returns before anything is written, so the item keeps its
                    // previous ExcellenceDic and Jewellist.
                    return;
                }
                if (null != edvo.TrenchNumDir && edvo.TrenchNumDir.Count == 1)
                {
                    foreach (var item in edvo.TrenchNumDir)
                    {
                        for (int j = 0; j < item.Key; j++)
                        {
                            if (edvo.TrenchTypeDir.Count != 1)
                            {
                                continue;
                            }

                            foreach (var itemType in edvo.TrenchTypeDir)
                            {
                                stemp += itemType.Key;
                                stemp = stemp + "|";
                            }
                        }
                        break;
                    }

                    if (!string.IsNullOrEmpty(stemp))
                    {
                        stemp = stemp.Substring(0, stemp.Length - 1);
                    }
                }

                if (null != edvo.IsIdentifiedDir && edvo.IsIdentifiedDir.Count == 1)
                {
                    int[] arrKey = new int[edvo.IsIdentifiedDir.Values.Count];
                    edvo.IsIdentifiedDir.Values.CopyTo(arrKey, 0);
                    if (arrKey != null && arrKey.Length == 1)
                    {
                        goodsData.nIdentified = arrKey[0];
                    }
                }
                if (null != edvo.ExcellenceNumDir && edvo.ExcellenceNumDir.Count == 1)
                {
                    int[] arrKey = new int[edvo.ExcellenceNumDir.Keys.Count];
                    edvo.ExcellenceNumDir.Keys.CopyTo(arrKey, 0);
                    if (arrKey != null && arrKey.Length == 1)
                    {
                        int zhuoyueCountTemp = arrKey[0];

                        if (null != edvo.PropertyTypeChanceDir && edvo.PropertyTypeChanceDir.Count == zhuoyueCountTemp)
                        {
                            foreach (var item in edvo.PropertyTypeChanceDir)
                            {
                                int index = item.Key;
                                ExcellentPropVO excProVO = ConfigVO<ExcellentPropVO>.Instance.GetData(index);

                                Dictionary<float, float> excellentPropDic = null;
                                if (null != excProVO)
                                {
                                    excellentPropDic = excProVO.OnePropertyChanceDir;
                                    if (null != excellentPropDic && excellentPropDic.Count == 1)
                                    {
                                        var proDic = excellentPropDic.GetEnumerator();
                                        long storeKey = 0L;
                                        while (proDic.MoveNext())
                                        {
                                            storeKey = CreateExcellentStoreKey(index, excProVO.key);
                                            if (!excencellenceDic.ContainsKey(storeKey))
                                            {
                                                excencellenceDic.Add(storeKey, proDic.Current.Key);
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

            }
        }

        goodsData.ExcellenceDic = excencellenceDic;
        goodsData.Jewellist = stemp;
    }

    /// <summary>
    /// 获取模拟穿戴的装备
    /// </summary>
    public static GoodsData GetFakeEquipGoodsData(int goodsID, int forge_Level = 0, int bagIndex = 0)
    {
        // Builds on GetDummyGoodsData, so it returns null for an unknown id. Using becomes 1, and
        // the forge level and bag index are overridden.
        GoodsData goodsData = GetDummyGoodsData(goodsID);
        if (goodsData == null)
        {
            return null;
        }
        goodsData.Forge_level = forge_Level;
        goodsData.Using = 1;
        goodsData.BagIndex = bagIndex;
        return goodsData;
    }
	
	/// <summary>
    /// 将随机属性解析成物品列表
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static ListView<GoodsData> ParseRandomGoodsData(string value)
    {
        // Null input gives an empty list, never null.
        ListView<GoodsData> list = new ListView<GoodsData>();
        if (value == null)
        {
            return list;
        }
        // Each '|' entry holds comma fields by position: count, goods id, need value, binding,
        // forge level, lucky, append level, excellent. Missing trailing fields keep GoodsData
        // defaults, and a non-numeric field makes int.Parse throw.
        string[] arr = value.Split('|');
        if (arr != null)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                string temp = arr[i];
                if (!string.IsNullOrEmpty(temp))
                {
                    string[] splits = temp.Split(',');
                    GoodsData data = new GoodsData();

                    //gcount
                    if (splits.Length > 0)
                    {
                        int gcount = int.Parse(splits[0]);
                        // Negative values in this and the later clamped fields are stored as 0.
                        data.GCount = gcount > 0 ? gcount : 0;
                    }

                    //goodsid
                    if (splits.Length > 1)
                    {
                        data.GoodsID = int.Parse(splits[1]);
                    }

                    //needount
                    if (splits.Length > 2)
                    {
                        // A fractional value is scaled by 10000 and truncated. For example, "0.25"
                        // gives 2500, and "0.00015" gives 1.
                        data.NeedCount = (int)(10000 * float.Parse(splits[2]));
                    }

                    //binding
                    if (splits.Length > 3)
                    {
                        data.Binding = int.Parse(splits[3]);
                    }

                    //forgeLevel
                    if (splits.Length > 4)
                    {
                        int forgeLevel = int.Parse(splits[4]);
                        data.Forge_level = forgeLevel > 0 ? forgeLevel : 0;
                    }

                    //luck
                    if (splits.Length > 5)
                    {
                        int lucky = int.Parse(splits[5]);
                        data.Lucky = lucky > 0 ? lucky : 0;
                    }

                    //appendProp
                    if (splits.Length > 6)
                    {
                        int appendPropLev = int.Parse(splits[6]);
                        data.AppendPropLev = appendPropLev > 0 ? appendPropLev : 0;
                    }

                    //excellent
                    if (splits.Length > 7)
                    {
                        int excellent = int.Parse(splits[7]);
                        data.ExcellenceInfo = excellent > 0 ? excellent : 0;
                    }

                    list.Add(data);
                }

            }
        }
        return list;
    }

    /// <summary>
    /// 解析成物品的列表
    /// </summary>
    /// <param name="goodArrayStr"></param>
    /// <param name="isNeed"></param>
    /// <returns></returns>
    public static ListView<GoodsData> ParseList(string goodArrayStr, bool isNeed = false)
    {
        // Empty or null input returns null, unlike ParseRandomGoodsData. Each non-empty entry goes
        // through Parse with isNeed, and null results or entries the list already Contains are
        // skipped.
        ListView<GoodsData> list = new ListView<GoodsData>();
        if (string.IsNullOrEmpty(goodArrayStr))
        {
            return null;
        }

        string[] goodArr = goodArrayStr.Split('|');
        if (goodArr != null)
        {
            for (int i = 0; i < goodArr.Length; i++)
            {
                if (goodArr[i] != null && !string.IsNullOrEmpty(goodArr[i]))
                {
                    GoodsData data = Parse(goodArr[i], isNeed);
                    if (data != null && !list.Contains(data))
                    {
                        list.Add(data);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获取上下文数据
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static GoodsData GetDummyGoodsData(string value)
    {
        // Fields map as follows: [0] goods id, [1] count, [2] binding, [3] forge, [4] append
        // level, [5] lucky, [6] excellence index. For example, "1001,1,0,5,2,3,0" gives forge 5,
        // append 2, lucky 3 and no excellence. Fewer than seven fields returns null, and extra
        // fields are ignored.
        string[] splits = value.Split(',');
        if (splits.Length >= 7)
        {
            return GetDummyGoodsDataMu(int.Parse(splits[0]), int.Parse(splits[3]), int.Parse(splits[4]), 
                int.Parse(splits[6]), int.Parse(splits[5]), int.Parse(splits[2]), int.Parse(splits[1]));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取物品列表
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static List<GoodsData> GetDummyGoodsDataList(string value)
    {
        // Returns null for empty input.
        if (string.IsNullOrEmpty(value))
        {
            return null;
        }
        string[] splits = value.Split('|');
        List<GoodsData> goodsDataList = new List<GoodsData>();
        for (int i = 0; i < splits.Length; i++)
        {
            // Each '|' segment adds one element even when GetDummyGoodsData returns null. For
            // example, "a|" yields two entries, the empty segment giving null.
            goodsDataList.Add(GetDummyGoodsData(splits[i]));
        }
        return goodsDataList;
    }

    public static GoodsData CloneGoodsData(GoodsData gd)
    {
        // The copy gets Id −1, Using −1 and ConstGoodsEndTime for both times, so it is never
        // time-limited. Quality, BornIndex, nIdentified and NeedCount are not copied.
        GoodsData goodsData = new GoodsData();
        goodsData.Id = -1;
        goodsData.GoodsID = gd.GoodsID;
        goodsData.Using = -1;
        goodsData.Starttime = ConstGoodsEndTime;
        goodsData.Endtime = ConstGoodsEndTime;
        goodsData.Site = gd.Site;
        goodsData.Props = gd.Props;
        goodsData.Jewellist = gd.Jewellist;
        goodsData.BagIndex = gd.BagIndex;
        goodsData.SaleMoney1 = gd.SaleMoney1;
        goodsData.SaleYuanBao = gd.SaleYuanBao;
        goodsData.SaleYinPiao = gd.SaleYinPiao;
        goodsData.AddPropIndex = gd.AddPropIndex;
        goodsData.Strong = gd.Strong;
        goodsData.Forge_level = gd.Forge_level;
        goodsData.AppendPropLev = gd.AppendPropLev;
        goodsData.ExcellenceInfo = gd.ExcellenceInfo;
        goodsData.Lucky = gd.Lucky;
        goodsData.Binding = gd.Binding;
        goodsData.GCount = gd.GCount;
        goodsData.ChangeLifeLevForEquip = gd.ChangeLifeLevForEquip;
        // WashProps and ExcellenceDic are reference assignments, so the copy shares those
        // collections with gd.
        goodsData.WashProps = gd.WashProps;
        goodsData.ExcellenceDic = gd.ExcellenceDic;
        goodsData.flagType = gd.flagType;
        goodsData.EquipAwakeLevel = gd.EquipAwakeLevel;

        return goodsData;
    }

    public static List<GoodsData> GetBaoShiDataList(string gemList)
    {
       // Returns null for empty input. Otherwise each '|' entry is read as a database Id, and ids
       // found in the role's own UsingGemGoodsList are collected.
       if (string.IsNullOrEmpty(gemList))
        {
            return null;
        }
        List<GoodsData> list = new List<GoodsData>();
        string[] arr = gemList.Split('|');
        if (arr != null && arr.Length > 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                string id = arr[i];
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                // Ids below 10 are skipped. A non-numeric entry makes long.Parse throw.
                if (long.Parse(id) < 10)
		        {
			        continue;
		        }

                GoodsData temp = GetBaoShiDataByID(long.Parse(id));
                if (temp != null)
                {
                    list.Add(temp);
                }
            }
        }

        return list;
    }

    public static GoodsData GetBaoShiDataByID(long id, bool isSelfData = true, string gem = "", int gemIndex = -1)
    {
        // With isSelfData, the role's own UsingGemGoodsList is searched. Otherwise the other
        // role's list is used when OtherRoleData exists, and failing that the gem string.
        List<GoodsData> list = null;

        if (!isSelfData)
        {
            if (null != Super.GData && null != Super.GData.OtherRoleData)
            {
                list = Super.GData.OtherRoleData.UsingGemGoodsList;
            }
            else if (!string.IsNullOrEmpty(gem))
            {
                string[] arr = gem.Split('|');
                if (null != arr && arr.Length > 0)
                {
                    for (int i = 0; i < arr.Length; ++i)
                    {
                        int gemid = int.Parse(arr[i]);

                        // In the gem-string branch, id is not consulted. The entry at gemIndex, if
                        // positive, becomes a new GoodsData with only GoodsID set. For example,
                        // "0|3005|0" with gemIndex 1 gives GoodsID 3005, while the default −1
                        // never matches.
                        if (gemid > 0 && i == gemIndex)
                        {
                            GoodsData gd = new GoodsData();
                            gd.GoodsID = gemid;
                            return gd;
                        }
                    }
                }
            }
        }
        else
        {
            list = Global.Data.roleData.UsingGemGoodsList;
        }

        // A missing or empty list, including a gem string with no match, returns null.
        if (null == list || list.Count <= 0)
        {
            return null;
        }

        // Returns the first item whose database Id equals id, or null when none matches.
        foreach (var item in list)
        {
            if (item.Id == id)
            {
                return item;
            }
        }

        return null;
    }
}
