/*
 * Client-side item helpers: computing and caching equipment attribute values, checking whether the
 * role can wear equipment or feed items into HunQi level-up, and finding, counting, unloading and
 * moving inlaid gems. Most methods read shared role state from Global.Data and item config from
 * ConfigVO<GoodVO>. Two static lists carry state between calls: EquipIsOutEffect fills
 * outEffectEquip, which ShowOutEquipTip reads afterwards. expList holds the ids whose level red
 * point was dismissed; it is loaded lazily from PlayerPrefs and written back on each change. The
 * rest are pure lookups over config parameters and item category numbers, such as pets, fruits,
 * limited-time items and fashion weapon hand types.
 */
using UnityEngine;
using Server.Data;
using Server;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Text;
using AldaRix.GameEngine.Network;


/// <summary>
/// 物品道具管理单例
/// </summary>
public partial class GoodsManager
{
    /// <summary>
    /// 获取装备属性增加基础值
    /// 装备强化的时候，单独计算。（2014-11-25）
    /// </summary>
    /// <param name="extPropIndex">扩展属性列表的具体的编号</param>
    /// <param name="isMySelf">是否是自己</param>
    private static int GetAttributeAddBaseValue(GoodsData gd, int[] da, int extPropIndex, bool isMySelf = true, int qianghuaLevel = 1000, int zhulingLevel = 1000, bool isExceptQianghua = false)
    {
        // The raw config value da[extPropIndex] is the starting point; a non-positive value
        // returns 0 at once, before gd.propDir is touched, so no cache entry is written for that
        // index.
        double addValue = da[extPropIndex];
        if (addValue <= 0)
        {
            return 0;
        }
        GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        double zhuYueAdd;
        // Items of category 10 or 9 get no excellent-rate bonus; every other category multiplies
        // base values by (1 + rate).
        int categoriyG = GoodVOLogic.GetCategoriyByGoodsID(gd.GoodsID);
        if (categoriyG != 10 && categoriyG != 9)
        {
            zhuYueAdd = EquipManager.GetZhuoYueAddRates(gd);
        }
        else
        {
            zhuYueAdd = 0;
        }
        //在强化装备的时候，不需要计算强化
        double temp1 = 0;
        // When isExceptQianghua is set, temp1 stays 0, so both the forge share and the flat +3
        // bonus below drop out.
        if (!isExceptQianghua)
        {
            temp1 = EquipManager.GetEquipForgeAddBaseValue(gd, extPropIndex, isMySelf, qianghuaLevel);
        }
        //添加基础属性
        if ((extPropIndex >= 3 && extPropIndex <= 6) || (extPropIndex >= 7 && extPropIndex <= 10) || extPropIndex == 48 || extPropIndex == 47)
        {
            double temp = 0;
            // Worked example: da = 100, zhuYueAdd = 0.2, temp1 = 0.5 gives temp = 100*1.2*0.5 + 3
            // = 63, then addValue = 100*1.2 + 63 = 183; with temp1 = 0 the result is just 120.
            temp = da[extPropIndex] * (1 + zhuYueAdd) * temp1 + (temp1 > 0 ? 3 : 0);
            temp = da[extPropIndex] * (1 + zhuYueAdd) + temp;
            //添加额外属性（装备强化）
            addValue = temp;
        }
        else if (extPropIndex == 13 || extPropIndex == 19 || extPropIndex == 18)
        {
            // Same formula as the branch above; temp2 is always 0 here, so it adds nothing to the
            // sum.
            double temp = da[extPropIndex] * (1 + zhuYueAdd) * temp1 + (temp1 > 0 ? 3 : 0);
            double temp2 = 0;
            addValue = da[extPropIndex] * (1 + zhuYueAdd) + temp + temp2;
        }
        else if (extPropIndex == 27 || extPropIndex == 40 || extPropIndex == 44 || extPropIndex == 45 || extPropIndex == 46)
        {
            // Enchant-type indices ignore the da value and total the enchant props on the role's
            // own equipped slot instead; if gvo is null or isMySelf is false, price stays 0 and
            // the cached value becomes 0.
            double price = 0;
            if (gvo != null)
            {
                if (isMySelf)
                {
                    DataManager.getFumoDataByLevel(gvo.XiLian);
                    List<int> tempDic = DataManager.FumoData[gvo.XiLian].FomoMaxValue;
                    int investPosition = (int)GetEquipPositionMySelf(gd);
                    // Each nonzero entry i of FomoMaxValue adds one enchant prop of the slot:
                    // 0→13, 1→27, 2→38, 3→45, 4→46, 5→18, 6→19, 7→44. Positions beyond 7 and keys
                    // missing from enchant_props add nothing. For example, nonzero entries 0 and 1
                    // with props {13:5, 27:7} give 12.
                    for (int i = 0; i < tempDic.Count; i++)
                    {
                        if (0 == tempDic[i])
                        {
                            continue;
                        }
                        switch (i)
                        {
                            case 0:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(13))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[13];
                                }
                                break;
                            case 1:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(27))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[27];
                                }
                                break;
                            case 2:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(38))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[38];
                                }
                                break;
                            case 3:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(45))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[45];
                                }
                                break;
                            case 4:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(46))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[46];
                                }
                                break;
                            case 5:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(18))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[18];
                                }
                                break;
                            case 6:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(19))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[19];
                                }
                                break;
                            case 7:
                                if (Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props.ContainsKey(44))
                                {
                                    price += Global.Data.roleData.RoleEquipPartDataDic[investPosition].enchant_props[44];
                                }
                                break;
                        }
                    }
                }
            }
            addValue = price;
        }
        //判断是否存在对应的键
        if (gd.propDir.ContainsKey(extPropIndex))
        {
            //修改原始的属性
            gd.propDir[extPropIndex] = (int)addValue;
        }
        else
        {
            // Indices outside the three branches keep the raw da value. The cast truncates toward
            // zero (183.9 becomes 183), and that same truncated number is both cached in propDir
            // and returned.
            gd.propDir.Add(extPropIndex, (int)addValue);
        }
        return (int)addValue;
    }

    // 返回每个品质对应的最大强化等级
    public static int GetMaxQiangHuaLevel(int quality)
    {
        // QiangHuaMax is read as "quality,max|quality,max|..."; the first pair whose quality
        // matches wins. Pairs that do not split into exactly two parts are skipped, and int.Parse
        // throws on a non-number. Example: "0,10|1,13" with quality 1 returns 13. If the parameter
        // is missing or has no matching quality, 13 is returned.
        string qianghuaMax = ConfigSystemParam.GetSystemParamByName("QiangHuaMax");
        if (!string.IsNullOrEmpty(qianghuaMax))
        {
            string[] lenthList = qianghuaMax.Split(new char[] { '|' });
            if (lenthList != null && lenthList.Length > 0)
            {
                for (int i = 0; i < lenthList.Length; i++)
                {
                    string[] itemList = lenthList[i].Split(new char[] { ',' });
                    if (itemList != null && itemList.Length == 2)
                    {
                        int q = int.Parse(itemList[0]);
                        int max = int.Parse(itemList[1]);
                        if (q == quality)
                        {
                            return max;
                        }
                    }
                }
            }
        }
        return 13;
    }

    /// <summary>
    /// 根据id获得宠物,获取当前宠物列表中是 出战的宠物
    /// </summary>
    /// <param name="goodsList"></param>
    /// <returns></returns>
    public static GoodsData GetPetByDBId(List<GoodsData> goodsList, long dbIdd)
    {
        // Linear search on the database Id; returns the first match, or null for a null or empty
        // list.
        if (goodsList == null || goodsList.Count <= 0)
        {
            return null;
        }
        GoodsData pet;
        for (int i = 0; i < goodsList.Count; i++)
        {
            pet = goodsList[i];
            if (pet.Id == dbIdd)
            {
                return pet;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据ID获得宠物,获取当前宠物列表中是 出战的宠物
    /// </summary>
    /// <param name="goodsList"></param>
    /// <returns></returns>
    public static GoodsData GetPetByID(List<GoodsData> goodsList, int goodsId)
    {
        // Searches by config GoodsID instead of database Id, so when several entries share a
        // GoodsID only the first in list order is returned.
        if (goodsList == null || goodsList.Count <= 0)
        {
            return null;
        }
        GoodsData pet;
        for (int i = 0; i < goodsList.Count; i++)
        {
            pet = goodsList[i];
            if (pet.GoodsID == goodsId)
            {
                return pet;
            }
        }
        return null;
    }
    //设置宠物的星级
    public static void SetStarLevel(long goodsId, int starLevel)
    {
        // Every pet in Global.Data.allPet with this Id is updated; the loop does not stop at the
        // first match. The star tip is refreshed afterwards even when nothing matched.
        List<GoodsData> dayaList = Global.Data.allPet;
        for (int i = 0; i < dayaList.Count; i++)
        {
            if (dayaList[i].Id == goodsId)
            {
                dayaList[i].AppendPropLev = starLevel;
            }
        }
        ActivityTipManager.PetStarTip();
    }

    //判断是否有果实可吃，得分技能果实
    public static bool haveFruit()
    {
        int prmFruit = 6401;
        int maxHPFruit = 6402;
        int prmFruitFish = 6403;
        int maxHPFruitFish = 6404;

        // Occupations 0 and 2 check only the first fruit id and occupations 1 and 3 only the
        // third; any other occupation checks neither. The two HP fruits below are checked for
        // every occupation. Each id counts only when it is both in stock and allowed to show a red
        // point.
        int occ = Global.Data.roleData.Occupation;
        if (occ == 0 || occ == 2)
        {
            if (GoodsManager.GetTotalGoodsCountByID(prmFruit) > 0
                && GoodsManager.CanShowRedPoint(prmFruit))
            {
                return true;
            }
        }
        else if (occ == 1 || occ == 3)
        {
            if (GoodsManager.GetTotalGoodsCountByID(prmFruitFish) > 0
                && GoodsManager.CanShowRedPoint(prmFruitFish))
            {
                return true;
            }
        }

        if (GoodsManager.GetTotalGoodsCountByID(maxHPFruit) > 0
            && GoodsManager.CanShowRedPoint(maxHPFruit))
        {
            return true;
        }
        if (GoodsManager.GetTotalGoodsCountByID(maxHPFruitFish) > 0
            && GoodsManager.CanShowRedPoint(maxHPFruitFish))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断装备是否可装备(角色属性是否达到装备使用条件)
    /// </summary>
    /// <returns>如果条件全部满足 则返回真 否则返回假</returns>
    public static bool CanWearEquip(int goodsId)
    {
        GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(goodsId);
        if (gvo == null)
        {
            return false;
        }

        // Each requirement is checked only when the config value is positive. Strength, Dexterity
        // and Constitution are compared, but Intelligence is not checked here, unlike in
        // EquipIsOutEffect.
        if (gvo.Strength > 0)
        {
            int rolestrength = (int)Global.GetCurrentRoleProp(1, 0);
            if (rolestrength < gvo.Strength)
            {
                return false;
            }
        }

        if (gvo.Dexterity > 0)
        {
            int roledexterity = (int)Global.GetCurrentRoleProp(1, 2);
            if (roledexterity < gvo.Dexterity)
            {
                return false;
            }
        }

        if (gvo.Constitution > 0)
        {
            int roleconstitution = (int)Global.GetCurrentRoleProp(1, 3);
            if (roleconstitution < gvo.Constitution)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 获取物品的icon名称
    /// </summary>
    public static string GetGoodsIconName(int id)
    {
        GoodVO data = ConfigVO<GoodVO>.Instance.GetData(id);
        if (null != data)
        {
            // Builds the icon path from the config IconCode; an unknown id yields string.Empty,
            // not null.
            return string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", data.IconCode);
        }
        return string.Empty;
    }

    /// <summary>
    /// Acts only on an unused, non-empty item in the pack whose config belongs to the animal bag
    /// tab. Such an item is either quick-sold or sent to the server as HunQi level-up material,
    /// depending on whether HunQi is already maxed.
    /// </summary>
    public static void AutoEat(GoodsData data)
    {
        GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(data == null ? 0 : data.GoodsID);
        if (gvo == null || data == null || data.GCount == 0 || data.Using > 0 || data.Site != (int)GoodsSite.GoodsSite_PACK || gvo.BeiBaoType != (int)TabPageIndex.BeiBao_Animal)
        {
            return;
        }
        // The command has the form "RoleID:dbId"; GetRealHunQiCmd below parses exactly this shape.
        string cmdmsg = Global.Data.roleData.RoleID + ":";
        if (CanEat(data))
        {
            int hunqi_suit = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.HunQiSuit);
            int hunqi_star = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.HunQiStar);
            int maxSuit = 0;
            int maxStar = 0;
            HunQiVO.GetMaxSuitAndSatr(out maxSuit, out maxStar);
            // Once both suit and star have reached the configured maximum, the item is quick-sold
            // as a consumable instead of being sent for level-up.
            if (hunqi_suit == maxSuit && hunqi_star == maxStar)
            {
                GameInstance.Game.SpriteOneKeyQuickSaleOut((int)ItemCategories.CONSUME, data.Id.ToString(), 1);
            }
            else
            {
                cmdmsg += data.Id;

                cmdmsg = GetRealHunQiCmd(cmdmsg);
                // Nothing is sent when filtering has removed every id and left only the "RoleID:"
                // prefix.
                if (!string.IsNullOrEmpty(cmdmsg) &&
                    !cmdmsg.Equals(Global.Data.roleData.RoleID + ":"))
                    GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, cmdmsg);
            }
        }
    }

    /// <summary>
    /// Applies a chain of vetoes in order, and the first failing check returns false. Only after
    /// all of them does the per-quality auto-eat setting decide.
    /// </summary>
    private static bool CanEat(GoodsData goodsData)
    {
        if (goodsData == null)
        {
            return false;
        }
        // Eating needs the eatBai setting to be on or a VIP trial to be active.
        if (!Global.Data.SysSetting.eatBai && !NewBuffManager.IsInVipTryTime)
        {
            return false;
        }
        // Items forged to level 3 or more, items not flagged as usable, and awakened items are
        // always kept.
        if (goodsData.Forge_level >= 3)
        {
            return false;
        }
        if (goodsData.nIsPick != (int)PickFlag.CAN_USE)
        {
            return false;
        }
        if (goodsData.EquipAwakeLevel > 0)
        {
            return false;
        }
        // Any gem info entry whose value is 10 or more keeps the item.
        Dictionary<int, long> tempDic = GetBaoShiInfo(goodsData);
        if (tempDic != null && tempDic.Count > 0)
        {
            foreach (var item in tempDic)
            {
                if (item.Value >= 10)
                {
                    return false;
                }
            }
        }
        int categoriy = goodsData.GoodsID;

        int categoriyG = GoodVOLogic.GetCategoriyByGoodsID(categoriy);
        // For equipment categories below STONE, the item is kept only when all three hold:
        // positive score, usable by this role, and nIdentified == 1.
        if (categoriyG >= 0 && categoriyG < (int)ItemCategories.STONE)
        {
            int jiFen = (int)SetEquipGoodsZhanLiStat(null, goodsData);
            bool canUse = CanUseGoods(goodsData.GoodsID);
            if (jiFen > 0)
            {
                if (canUse)
                {
                    if (goodsData.nIdentified == 1)
                    {
                        return false;
                    }
                }
            }
        }
        else if (EquipManager.IsMountEquip(categoriy))
        {
            // Mount equipment is kept when the zhanli comparison reports a positive result.
            if (CompareMountEquipZhanLi(goodsData) > 0)
            {
                return false;
            }
        }
        if (categoriyG == (int)ItemCategories.YUSHENGDAN)
        {
            return false;
        }
        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(categoriy);
        if (goodsVO.GoodsQuality >= 4)
        {
            return false;
        }
        // Qualities 0 and 1 are both governed by eatlv, quality 2 by eatLan and quality 3 by
        // eatZi; if the matching flag is off, the item is not eaten.
        if ((goodsVO.GoodsQuality == 0 && Global.Data.SysSetting.eatlv) ||
            (goodsVO.GoodsQuality == 1 && Global.Data.SysSetting.eatlv) ||
            (goodsVO.GoodsQuality == 2 && Global.Data.SysSetting.eatLan) ||
            (goodsVO.GoodsQuality == 3 && Global.Data.SysSetting.eatZi) ||
            (goodsVO.GoodsQuality == 4 && Global.Data.SysSetting.eatCheng) ||
            (goodsVO.GoodsQuality == 5 && Global.Data.SysSetting.eatHong))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 装备觉醒效果
    /// </summary>
    /// <returns></returns>
    public static bool EquipIsAwakenEffect()
    {
        // Returns false on the first worn item whose awaken-level config requires a higher
        // GodHeadLevel than the role has. When role data is missing or nothing qualifies, it
        // returns true.
        if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.GoodsDataList != null)
            foreach (GoodsData item in Global.Data.roleData.GoodsDataList)
            {
                if (item != null && item.Using > 0 && item.EquipAwakeLevel > 0)
                {
                    EquipJueXingVO datavo = EquipJueXingVO.GetDataByID(item.EquipAwakeLevel);
                    if (datavo != null && Global.Data.roleData.GodHeadLevel < datavo.ShenGeLimit)
                    {
                        return false;
                    }
                }
            }
        return true;
    }

    /// <summary>
    /// 装备失效效果
    /// </summary>
    /// <returns></returns>
    public static bool EquipIsOutEffect()
    {
        // outEffectEquip is rebuilt on every call. With nothing worn it is emptied and the method
        // returns false, so ShowOutEquipTip stays silent.
        Dictionary<long, GoodsData> tempData = GetUsingGoodsDataList();
        if (tempData == null || tempData.Count <= 0)
        {
            if (outEffectEquip != null)
            {
                outEffectEquip.Clear();
            }
            return false;
        }
        if (outEffectEquip != null && outEffectEquip.Count > 0)
        {
            outEffectEquip.Clear();
        }
        if (outEffectEquip == null)
        {
            outEffectEquip = new List<GoodsData>();
        }
        foreach (var item in tempData)
        {
            if (item.Value == null)
            {
                continue;
            }
            GoodVO goVo = ConfigVO<GoodVO>.Instance.GetData(item.Value.GoodsID);
            if (goVo == null)
            {
                continue;
            }
            // Only categories below STONE are checked, against Strength, Intelligence, Dexterity
            // and Constitution in that order. The first failing item is recorded and the loop
            // returns, so the list holds at most one item.
            if (goVo.Categoriy >= 0 && goVo.Categoriy < (int)ItemCategories.STONE)
            {
                if ((int)Global.GetCurrentRoleProp(6, 0) < goVo.Strength)
                {
                    outEffectEquip.Add(item.Value);
                    return false;
                }
                if ((int)Global.GetCurrentRoleProp(6, 1) < goVo.Intelligence)
                {
                    outEffectEquip.Add(item.Value);
                    return false;
                }
                if ((int)Global.GetCurrentRoleProp(6, 2) < goVo.Dexterity)
                {
                    outEffectEquip.Add(item.Value);
                    return false;
                }
                if ((int)Global.GetCurrentRoleProp(6, 3) < goVo.Constitution)
                {
                    outEffectEquip.Add(item.Value);
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 显示属性达不到装备穿戴要求
    /// </summary>
    public static void ShowOutEquipTip()
    {
        // Depends on an earlier EquipIsOutEffect call to fill outEffectEquip; on its own it only
        // reads that list.
        if (outEffectEquip != null && outEffectEquip.Count > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHUXINGDIANBUZUZHUANG2158"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 显示觉醒失效提示
    /// </summary>
    public static void ShowAwakenEquipTip()
    {
        Super.HintMainText(DalbeNo.GetStringByLocalization("STR_EQUIPAWAKEN_ERROR_LOSTSHENGE"), 0, MainHintLogic.HintIconType.Goods);
    }

    /// <summary>
    /// 通过强化key获取对应ID
    /// </summary>
    public static int GetIDByStoreKey(long storeKey)
    {
        // A store key packs two numbers as ExcellentPropKey * 1000 + id. Example: 12345 gives id
        // 345 here and key 12 in GetExcellentPropKey.
        return (int)(storeKey % 1000);
    }

    /// <summary>
    /// 通过key获取卓越key
    /// </summary>
    public static int GetExcellentPropKey(long storeKey)
    {
        return (int)(storeKey / 1000);
    }

    /// <summary>
    /// 通过卓越key和id 创建强化storekey
    /// </summary>
    public static long CreateExcellentStoreKey(int ExcellentPropKey, int ExcellentPropID)
    {
        // The product is computed in int before widening to long, so ExcellentPropKey must keep
        // key*1000 within int range. The id must stay in 0..999 for the split methods to get it
        // back.
        return ExcellentPropKey * 1000 + ExcellentPropID;
    }

    /// <summary>
    /// 返回物品上所有镶嵌的宝石
    /// </summary>
    /// <param name="tmpData"></param>
    /// <returns></returns>
    public static List<GoodsData> HasGem(GoodsData tmpData)
    {
        // Always returns a list, never null. Only the first six '|' fields of Jewellist are read.
        // Values above GrooveState.clickable are gem database ids; lower values are groove states
        // and are skipped.
        List<GoodsData> gemList = new List<GoodsData>();
        if (tmpData == null || string.IsNullOrEmpty(tmpData.Jewellist))
        {
            return gemList;
        }
        List<GoodsData> tmpGemList = Global.Data.roleData.UsingGemGoodsList;
        if (tmpGemList == null || tmpGemList.Count <= 0)
        {
            return gemList;
        }
        string[] tmpStr = tmpData.Jewellist.Split(new char[] { '|' });
        for (int i = 1; i <= 6; i++)
        {
            if (tmpStr.Length >= i)
            {
                long baoshiId = Global.SafeConvertToInt64(tmpStr[i - 1]);
                if (baoshiId > (int)GrooveState.clickable)
                {
                    // Gems are resolved against the role's inlaid-gem list; an id not found there
                    // is silently left out.
                    GoodsData bao = tmpGemList.Find(x => x.Id == baoshiId);
                    if (bao != null)
                    {
                        gemList.Add(bao);
                    }
                }
            }
        }
        return gemList;
    }

    /// <summary>
    /// 卸下装备上的所有宝石
    /// </summary>
    /// <param name="tmpData"></param>
    public static void UnloadGem(List<GoodsData> tmpData, Action callBack = null)
    {
        // First counts every inlaid gem across all the given equipment, so the bag-space check
        // below covers the total number of gems.
        var em = tmpData.GetEnumerator();
        List<GoodsData> goodList = new List<GoodsData>();
        int baoshiCount = 0;
        while (em.MoveNext())
        {
            if (em.Current != null)
            {
                string[] tmpStr = em.Current.Jewellist.Split(new char[] { '|' });
                bool isHadIn = false;
                for (int i = 1; i <= 6; i++)
                {
                    if (tmpStr.Length >= i)
                    {
                        long baoshiId = Global.SafeConvertToInt64(tmpStr[i - 1]);
                        if (baoshiId > (int)GrooveState.clickable)
                        {
                            baoshiCount++;
                            isHadIn = true;
                        }
                    }
                }
                if (isHadIn)
                {
                    goodList.Add(em.Current);
                }
            }
        }
        if (baoshiCount > 0)
        {
            // Removal is requested only when free bag slots cover every gem. The callback then
            // runs right after the commands are sent, without waiting for any server reply. If
            // space runs short, only a hint is shown and the callback is not called.
            if (LastBagCount() >= baoshiCount)
            {
                for (int i = 0; i < goodList.Count; i++)
                {
                    if (goodList[i] != null)
                    {
                        GameInstance.Game.CMDSPRGEMREMOVEFROMEQUIP(goodList[i].Id, -1);
                    }
                }
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBEIBAOYIMAN2159"), 0, MainHintLogic.HintIconType.Goods);
            }
        }
        else
        {
            // With no inlaid gems, the callback runs at once so the caller's follow-up still
            // happens.
            if (callBack != null)
            {
                callBack();
            }
        }
    }

    /// <summary>
    /// 根据宝石类型返回附加属性类型列表中对应某种宝石的数量
    /// </summary>
    /// <param name="gemList">宝石类型列表</param>
    /// <param name="gemType">要判断的宝石类型</param>
    /// <returns></returns>
    public static int GetGemCountByType(string gemList, int gemType)
    {
        // gemType must be a groove type, at or below GrooveState.clickable; anything larger
        // returns 0. Each field above clickable is an inlaid gem, counted when its BaoShiVO groove
        // matches. Each other field is itself a groove type and is compared directly. Empty fields
        // are skipped.
        int count = 0;
        if (string.IsNullOrEmpty(gemList) || gemType > (int)GrooveState.clickable)
        {
            return count;
        }
        string[] subGemList = gemList.Split(new char[] { '|' });
        if (subGemList != null && subGemList.Length > 0)
        {
            for (int i = 0; i < subGemList.Length; i++)
            {
                string tmpId = subGemList[i];
                if (string.IsNullOrEmpty(tmpId))
                {
                    continue;
                }
                if (Global.SafeConvertToInt64(tmpId) > (int)GrooveState.clickable)
                {
                    GoodsData baoshiData = null;
                    for (int j = 0; j < Global.Data.roleData.UsingGemGoodsList.Count; j++)
                    {
                        if (Global.Data.roleData.UsingGemGoodsList[j].Id != Global.SafeConvertToInt64(tmpId))
                        {
                            continue;
                        }
                        baoshiData = Global.Data.roleData.UsingGemGoodsList[j];
                        break;
                    }
                    if (baoshiData!=null)
                    {
                        BaoShiVO vo = ConfigVO<BaoShiVO>.Instance.GetData(baoshiData.GoodsID);
                        if (vo.GemToGroove == gemType)
                        {
                            count++;
                        }
                    }
                }
                else if (Global.SafeConvertToInt64(tmpId) == gemType)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// 获取不含不穿戴物品的魂器数据
    /// </summary>
    /// <returns></returns>
    public static string GetRealHunQiCmd(string Cmdmsg)
    {
        // Expects "prefix:id,id,..."; any other shape, including one with more than one ':', comes
        // back unchanged.
        string tempMsg = Cmdmsg;
        if (!string.IsNullOrEmpty(Cmdmsg))
        {
            string[] tempStr = Cmdmsg.Split(new char[] { ':' });
            if (tempStr != null && tempStr.Length == 2)
            {
                string[] tempGood = tempStr[1].Split(new char[] { ',' });
                if (tempGood != null && tempGood.Length > 0)
                {
                    for (int i = 0; i < tempGood.Length; i++)
                    {
                        if (string.IsNullOrEmpty(tempGood[i]))
                        {
                            continue;
                        }
                        // Ids whose goods cannot be found or are at GridOn are removed by deleting
                        // the text "id,", so only entries followed by a comma are removed.
                        // long.Parse throws on a non-numeric field.
                        GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(long.Parse(tempGood[i]));
                        if (goodsData == null || goodsData.Using == (int)GoodsPosition.GridOn)
                        {
                            tempStr[1] = tempStr[1].Replace(tempGood[i] + ",", string.Empty);
                        }
                    }
                }
                tempMsg = tempStr[0] + ":" + tempStr[1];
            }
        }
        return tempMsg;
    }

    /// <summary>
    /// 判断是否是增加生命的宠物蛋
    /// </summary>
    /// <param name="goodId"></param>
    /// <returns></returns>
    public static bool GetGoodIsAddLife(int goodId)
    {
        // AllAddLifeVGoodsIDs is read as a comma-separated list of item ids. int.Parse throws on
        // any non-numeric entry, including an empty one left by a trailing comma.
        string AddLifeGoodList = Global.StringTrim(ConfigSystemParam.GetSystemParamByName("AllAddLifeVGoodsIDs"));
        if (AddLifeGoodList == null)
        {
            Debug.LogError("ConfigSystemParam   没有找到参数 AllAddLifeVGoodsIDs的字段 ");
            return false;
        }
        string[] AddLifeGoodIDList = AddLifeGoodList.Split(new char[] { ',' });
        if (AddLifeGoodIDList == null || AddLifeGoodIDList.Length <= 0)
        {
            Debug.LogError("ConfigSystemParam-> AllAddLifeVGoodsIDs的字段格式不对或没有内容");
            return false;
        }
        for (int i = 0; i < AddLifeGoodIDList.Length; i++)
        {
            if (int.Parse(AddLifeGoodIDList[i]) == goodId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否是增加魔法的宠物蛋
    /// </summary>
    /// <param name="goodId"></param>
    /// <returns></returns>
    public static bool GetGoodIsAddMagic(int goodId)
    {
        //取表里的值
        string AddLifeGoodList = Global.StringTrim(ConfigSystemParam.GetSystemParamByName("AllAddMagicVGoodsIDs"));
        // Same parsing as GetGoodIsAddLife, but over the AllAddMagicVGoodsIDs parameter.
        if (AddLifeGoodList == null)
        {
            Debug.LogError("ConfigSystemParam   没有找到参数 AllAddMagicVGoodsIDs的字段 ");
            return false;
        }

        string[] AddLifeGoodIDList = AddLifeGoodList.Split(new char[] { ',' });
        if (AddLifeGoodIDList == null || AddLifeGoodIDList.Length <= 0)
        {
            Debug.LogError("ConfigSystemParam-> AllAddMagicVGoodsIDs的字段格式不对或没有内容");
            return false;
        }
        for (int i = 0; i < AddLifeGoodIDList.Length; i++)
        {
            if (int.Parse(AddLifeGoodIDList[i]) == goodId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Categories 12 and 14 are two-handed. Category 17 is two-handed unless ActionType is 1. Every
    /// other category, listed or not, returns false.
    /// </summary>
    public static bool IsShuanShou(int categoriy, int ActionType)
    {
        switch (categoriy)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 11:
            case 15:
                {
                    return false;
                }
            case 12:
            case 14:
                {
                    return true;
                }
            case 17:
            {
                if (ActionType == 1)
                        return false;

                return true;
            }
        }
        return false;
    }

    // 检查宝石是否可以传承,错误返回false
    public static bool CanGemChuanCheng(GoodsData unloadData, GoodsData loadData, int addGrid = 0)
    {
        // Checks whether the gems on unloadData can move to loadData. Each gem needs an empty
        // groove of its own type on the target, an InsertLv no higher than the target's SuitID,
        // and finally enough bag room via CanAddGoodsList with addGrid extra slots.
        if (unloadData == null || loadData == null)
        {
            return false;
        }
        GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(loadData.GoodsID);

        if(null == goodVo)
             return false;

            int suitID = goodVo.SuitID;
        // 返回物品上的宝石
        List<GoodsData> oldList = HasGem(unloadData);
        // 获取可以插入物品的宝石位置
        List<int> newList = GetEmptyGemCaoWei(loadData);

        // 无镶嵌的宝石可传承
        if (oldList == null || oldList.Count <= 0)
        {
            // With no gems to move, transfer is always allowed, even when the target has no
            // grooves.
            return true;
        }
        // 有镶嵌宝石的,需要对应的插入,并判断是否可以插入,否则不可传承
        if (newList == null || newList.Count <= 0 || newList.Count < oldList.Count)
        {
            return false;
        }
        // Each gem uses up the first matching empty groove, so two gems of the same type need two
        // such grooves. Example: gem grooves [2,2] against empty grooves [2,5] fail on the second
        // gem. Gems without GoodVO or BaoShiVO config are skipped and take no groove.
        for (int i = 0; i < oldList.Count; i++)
        {
            GoodVO gemGoodVo = ConfigVO<GoodVO>.Instance.GetData(oldList[i].GoodsID);
            if(null == gemGoodVo)
                continue;

            BaoShiVO baoShiData = ConfigVO<BaoShiVO>.Instance.GetData(oldList[i].GoodsID);
            if (baoShiData == null)
            {
                continue;
            }
            if (baoShiData.InsertLv > suitID)
            {
                return false;
            }
            int index = newList.FindIndex(x => x == baoShiData.GemToGroove);
            if (index >= 0)
            {
                newList.RemoveAt(index);
            }
            else
            {
                return false;
            }
        }
        return CanAddGoodsList(oldList, false, addGrid);
    }

    // 从物品上获取可镶嵌的位置
    private static List<int> GetEmptyGemCaoWei(GoodsData data)
    {
        // Returns the groove type numbers of the first six Jewellist fields that hold a value of
        // 10 or less. Fields holding larger values, inlaid gem ids, are left out.
        List<int> tmpList = new List<int>();
        if (data == null || string.IsNullOrEmpty(data.Jewellist))
        {
            return tmpList;
        }
        string[] tmpStr = data.Jewellist.Split(new char[] { '|' });
        for (int i = 1; i <= 6; i++)
        {
            if (tmpStr.Length >= i)
            {
                long baoshiId = Global.SafeConvertToInt64(tmpStr[i - 1]);

                if (baoshiId <= 10)
                {
                    tmpList.Add((int)baoshiId);
                }
            }
        }
        return tmpList;
    }

    /// <summary>
    /// 获取爆珠称号道具id
    /// </summary>
    /// <returns></returns>
    public static int GetBaoZhuChengHaoItemId()
    {
        // Uses only the first '|' field of BaoZhuChengHao; returns 0 when the parameter is missing
        // or empty.
        string tempStr = ConfigSystemParam.GetSystemParamByName("BaoZhuChengHao");
        if (!string.IsNullOrEmpty(tempStr))
        {
            string[] firstArray = tempStr.Split(new char[] { '|' });
            if (firstArray != null && firstArray.Length > 0)
            {
                return Global.SafeConvertToInt32(firstArray[0]);
            }
        }
        return 0;
    }

    //判断物品是不是限时物品
    public static bool GetGoodIsLimitedTimeGood(int goodId)
    {
        // When BaoZhuChengHao is missing, its id comes back as 0, so goodId 0 counts as
        // limited-time.
        if (GetBaoZhuChengHaoItemId() == goodId)
        {
            return true;
        }

        string tempStr = ConfigSystemParam.GetSystemParamByName("XianShiGood");
        if (!string.IsNullOrEmpty(tempStr))
        {
            string[] firstArray = tempStr.Split(new char[] { '|' });
            if (firstArray != null && firstArray.Length > 0)
            {
                for (int i = 0; i < firstArray.Length; i++)
                {
                    int GoodId = Global.SafeConvertToInt32(firstArray[i]);
                    if (goodId == GoodId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    #region 角色等级红点
    /// <summary>
    /// The PlayerPrefs key is RoleID + "EXP", holding '|'-joined long ids. They are merged into
    /// expList without duplicates, and long.Parse throws on a malformed field.
    /// </summary>
    public static void LoadExpRed()
    {
        string keyName = Global.Data.roleData.RoleID + "EXP";
        string roleExp = PlayerPrefs.GetString(keyName);
        if (string.IsNullOrEmpty(roleExp))
        {
            return;
        }
        //解析数据并重新装载
        string[] tmpArr = roleExp.Split(new char[] { '|' });
        if (tmpArr != null && tmpArr.Length > 0)
        {
            for (int j = 0; j < tmpArr.Length; j++)
            {
                long id = long.Parse(tmpArr[j]);
                if (!expList.Contains(id))
                {
                    expList.Add(id);
                }
            }
        }
    }

    //移除红点
    public static void RemoveExp(long expId)
    {
        // A list with no entries triggers a reload first, so an id saved in an earlier session can
        // still be removed. The store is rewritten only when the id was present.
        if (expList.Count <= 0)
        {
            LoadExpRed();
        }
        if (expList.Contains(expId))
        {
            expList.Remove(expId);
            SaveExpList();
        }
    }

    /// <summary>
    /// Does not load from PlayerPrefs first. If it runs before any load, the save overwrites the
    /// stored ids with the in-memory list only. Returns false for an id already present.
    /// </summary>
    public static bool AddExp(long expId)
    {
        if (!expList.Contains(expId))
        {
            expList.Add(expId);
            SaveExpList();
            return true;
        }
        return false;
    }

    //清空
    public static void ClearExp()
    {
        // Clears memory only; the saved string is untouched and is reloaded by the next
        // IsShowRedPoint or RemoveExp call.
        expList.Clear();
    }

    //是否显示红点
    public static bool IsShowRedPoint(long id)
    {
        // An id found in expList has its red point hidden; every other id shows one.
        if (expList.Count <= 0)
        {
            LoadExpRed();
        }
        return !expList.Contains(id);
    }
    /// <summary>
    /// Writes the ids as "a|b|c" with no trailing separator, the format LoadExpRed splits. An empty
    /// list stores an empty string.
    /// </summary>
    private static void SaveExpList()
    {
        if (expList != null)
        {
            string keyName = Global.Data.roleData.RoleID + "EXP";
            string tempInfo = string.Empty;
            for (int i = 0; i < expList.Count; i++)
            {
                tempInfo += expList[i];
                if (i != expList.Count - 1)
                {
                    tempInfo += "|";
                }
            }
            PlayerPrefs.SetString(keyName, tempInfo);
        }
    }
    #endregion

    /// <summary>
    /// 时装武器目前等级是否能使用
    /// </summary>
    public static bool IsFashionWeapon4Me(GoodVO goodVO)
    {
        // Casts the config Categoriy to ItemCategories and defers to the overload that takes a
        // category.
        return IsFashionWeapon4Me((ItemCategories)goodVO.Categoriy);
    }

    /// <summary>
    /// 武器物品是否是时装武器
    /// </summary>
    public static bool IsFashionWeapon(ItemCategories categories)
    {
        // Fashion weapons are categories 263–271 and 275–280; 272–274 fall outside both ranges.
        if ((int)categories >= 263
            && (int)categories <= 271)
            return true;

        if ((int)categories >= 275
            && (int)categories <= 280)
            return true;

        return false;
    }

    /// <summary>
    /// 是否是主手武器
    /// </summary>
    public static bool IsFashionWeaponZhuShou(int category)
    {
        // Together with the off-hand and two-handed checks below, each fashion weapon category
        // matches exactly one of the three; main hand takes 263, 266, 269, 275 and 278.
        return category == 263 || category == 269
                || category == 266 || category == 275
                || category == 278;
    }

    /// <summary>
    /// 是否是副手武器
    /// </summary>
    public static bool IsFashionWeaponFuShou(int category)
    {
        // Off-hand categories are 264, 267, 270, 276 and 279, each one above a main-hand value.
        return category == 264 || category == 270
                || category == 267 || category == 276
                || category == 279;
    }

    /// <summary>
    /// 是否是双手武器
    /// </summary>
    public static bool IsFashionWeaponShuangShou(int category)
    {
        // Two-handed categories are 265, 268, 271, 277 and 280, the third value of each group of
        // three.
        return category == 265 || category == 271
                || category == 268 || category == 277
                || category == 280;
    }
}
