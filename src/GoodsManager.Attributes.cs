/*
 * Computes and formats equipment attributes for the client: a per-item combat power score, a fused
 * attribute map scaled by a factor, slot and display-position mappings, comparison tables against
 * worn gear, and colored tip strings for purple and pet properties. Comparison runs from
 * GetCompareAttributeInfo through GetGoodsBasicAttribute, which turns an item into an int
 * dictionary keyed by property index, to CalculatAttribute, which sums or subtracts two such
 * dictionaries key by key. Shared state is the static CombatForceInfoArr weight table, loaded
 * lazily by CalcuateBasicZhanLi, and Global.Data.roleData, whose occupation and equip-part data
 * steer several branches.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 计算装备属性
/// </summary>
public partial class GoodsManager
{
    #region 计算装备战力
    /// <summary>
    /// 基本属性战力 客户端用的
    /// </summary>
    private static double CalcuateBasicZhanLi(GoodsData gd, bool isExceptQianghua = false)
    {
        // The weight table is loaded on the first call and then reused by every later call; the
        // load happens before the null check on gd, so even a null item fills it.
        if (CombatForceInfoArr == null)
        {
            CombatForceInfoArr = ConfigMisc.GetCombatForceInfo(-1);
        }

        // A missing item scores 0 before any config lookup.
        if (gd == null)
            return 0;

        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);

        // When the config has no property array or the weight table is empty, the base-attribute
        // section is skipped, but the enchant term below is still added.
        double[] equipProps = goodVO.EquipProps;
        double fTempEquipZhanli = 0;
        if (equipProps != null && CombatForceInfoArr.Count > 0)
        {
            // Each config value is truncated toward zero, so 12.9 becomes 12; all the checks below
            // test these int values.
            int[] equipFields = System.Array.ConvertAll<double, int>(goodVO.EquipProps, (d) => { return (int)d; });
            // Only property arrays of exactly 119 entries are scored; any other length adds
            // nothing from base attributes.
            if (equipProps.Length == 119)
            {
                // Each term is the attribute value divided by its weight at the same index, and
                // the guard skips it when either is zero so no division by zero occurs here. For a
                // value of 500, a role property of 0 and a weight of 10, the term adds 500 * 1 /
                // 10 = 50.
                if (equipFields[13] != 0 && CombatForceInfoArr[13] != 0)//MaxHP
                    fTempEquipZhanli += (GetAttributeAddBaseValue(gd, equipFields, 13, isExceptQianghua: isExceptQianghua) * (1 + Global.GetCurrentRoleProp(2, 11))) / CombatForceInfoArr[13];

                // This term reads the raw config value rather than GetAttributeAddBaseValue, so
                // enhancement does not change it, and it has no role multiplier.
                if (equipFields[15] != 0 && CombatForceInfoArr[15] != 0)//AddEXPP
                    fTempEquipZhanli += equipFields[15] / CombatForceInfoArr[15];

                // The pair is gated only on the max attribute and its weight; the min term uses
                // role property 1132 instead of 11 as its multiplier.
                if (equipFields[4] != 0 && CombatForceInfoArr[4] != 0)//PhyAttackMax    PhyAttackMin
                {
                    int PhyAttackMax = GetAttributeAddBaseValue(gd, equipFields, 4, isExceptQianghua: isExceptQianghua);
                    int PhyAttackMin = GetAttributeAddBaseValue(gd, equipFields, 3, isExceptQianghua: isExceptQianghua);

                    fTempEquipZhanli += (PhyAttackMax * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[4])
                        + (PhyAttackMin * (1 + Global.GetCurrentRoleProp(2, 1132)) / CombatForceInfoArr[3]);
                }

                // The magic pair mirrors the physical one with 1133 for the min multiplier, and
                // also pulls in wash values for this slot.
                if (equipFields[6] != 0 && CombatForceInfoArr[6] != 0)//MagicAttackMax    MagicAttackMin
                {
                    int MagicAttackMax = GetAttributeAddBaseValue(gd, equipFields, 6, isExceptQianghua: isExceptQianghua);
                    int MagicAttackMin = GetAttributeAddBaseValue(gd, equipFields, 5, isExceptQianghua: isExceptQianghua);

                    fTempEquipZhanli += (MagicAttackMax * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[6])
                        + (MagicAttackMin * (1 + Global.GetCurrentRoleProp(2, 1133)) / CombatForceInfoArr[5]);


                    // Wash values for indexes 11 and 5 are added as they are, without division by
                    // any weight, and only when the magic attack guard above passed.
                    fTempEquipZhanli += GetGoodsWashProps(gd, 11) + GetGoodsWashProps(gd, 5);
                }

                // Occupations 0 and 2 score the warrior pair at 7 and 8, occupations 1 and 3 score
                // the master pair at 9 and 10, and any other occupation scores neither.
                if (Global.Data.roleData.Occupation == 0 || Global.Data.roleData.Occupation == 2)
                {
                    if (equipFields[8] != 0 && CombatForceInfoArr[8] != 0)//WarriorAttackMax    WarriorAttackMin
                    {
                        int WarriorAttackMax = GetAttributeAddBaseValue(gd, equipFields, 8, isExceptQianghua: isExceptQianghua);
                        int WarriorAttackMin = GetAttributeAddBaseValue(gd, equipFields, 7, isExceptQianghua: isExceptQianghua);

                        fTempEquipZhanli += (WarriorAttackMax * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[8])
                            + (WarriorAttackMin * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[7]);
                    }

                }
                if (Global.Data.roleData.Occupation == 1 || Global.Data.roleData.Occupation == 3)
                {
                    if (equipFields[10] != 0 && CombatForceInfoArr[10] != 0)//MasterAttackMax    MasterAttackMin
                    {
                        int MasterAttackMax = GetAttributeAddBaseValue(gd, equipFields, 10, isExceptQianghua: isExceptQianghua);
                        int MasterAttackMin = GetAttributeAddBaseValue(gd, equipFields, 9, isExceptQianghua: isExceptQianghua);

                        fTempEquipZhanli += (MasterAttackMax * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[10])
                            + (MasterAttackMin * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[9]);
                    }
                }
                // The pair at 47 and 48 is scored for every occupation, with the same multiplier
                // on both ends.
                if (equipFields[48] != 0 && CombatForceInfoArr[47] != 0)//SaGodAttackMax    SaGodAttackMin
                {
                    int MasterAttackMax = GetAttributeAddBaseValue(gd, equipFields, 48, isExceptQianghua: isExceptQianghua);
                    int MasterAttackMin = GetAttributeAddBaseValue(gd, equipFields, 47, isExceptQianghua: isExceptQianghua);

                    fTempEquipZhanli += (MasterAttackMax * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[48])
                        + (MasterAttackMin * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[47]);
                }

                // The remaining single stats each add value divided by weight; of these only the
                // magic critical term carries the role multiplier.
                if (equipFields[18] != 0 && CombatForceInfoArr[18] != 0)//PhyCritical
                    fTempEquipZhanli += equipFields[18] / CombatForceInfoArr[18];

                if (equipFields[19] != 0 && CombatForceInfoArr[19] != 0)//MagicCritical
                    fTempEquipZhanli += equipFields[19] * (1 + Global.GetCurrentRoleProp(2, 11)) / CombatForceInfoArr[19];

                if (equipFields[27] != 0 && CombatForceInfoArr[27] != 0)//ReAttack
                    fTempEquipZhanli += equipFields[27] / CombatForceInfoArr[27];

                if (equipFields[38] != 0 && CombatForceInfoArr[38] != 0)//PhyPierce
                    fTempEquipZhanli += equipFields[38] / CombatForceInfoArr[38];

                if (equipFields[44] != 0 && CombatForceInfoArr[44] != 0)//PhyPDefence
                    fTempEquipZhanli += equipFields[44] / CombatForceInfoArr[44];

                if (equipFields[45] != 0 && CombatForceInfoArr[45] != 0)//SolarDefence
                    fTempEquipZhanli += equipFields[45] / CombatForceInfoArr[45];

                if (equipFields[46] != 0 && CombatForceInfoArr[46] != 0)//LunarDefence
                    fTempEquipZhanli += equipFields[46] / CombatForceInfoArr[46];
            }
        }

        //附魔属性
        if (gd.FuMoType == 1)
        {
            // The enchant term divides the enchant value by the weight at FuMoTypeID, so that id
            // must be a valid index into the weight table.
            fTempEquipZhanli += gd.FuMoTypeValue / CombatForceInfoArr[gd.FuMoTypeID];
        }


        // The score is returned unrounded; callers that store it as an int truncate it.
        return fTempEquipZhanli;
    }

    /// <summary>
    /// 融炼属性屏蔽
    /// </summary>
    public static Dictionary<int, double> GetRongLianAttributeDir(GoodsData gd, double[] equipFields_1, float factor)
    {
        // Builds a map from property index to value times factor, keeping only nonzero properties;
        // with factor 0.5 a value of 200 is stored as 100.
        int j;

        Dictionary<int, double> finalMap = new Dictionary<int,double>();

        int selfOccu = Global.Data.roleData.Occupation;

        int minIndex, maxIndex;

        // Occupations 0 and 2 keep the warrior attack pair; every other occupation keeps the
        // master pair instead.
        if (selfOccu == 0 || selfOccu == 2)
        {
            minIndex = ExtPropIndexes.WarriorAttackMin;
            maxIndex = ExtPropIndexes.WarriorAttackMax;
        }
        else
        {
            minIndex = ExtPropIndexes.MasterAttackMin;
            maxIndex = ExtPropIndexes.MasterAttackMax;
        }

        // A pair is kept when either end is nonzero, so one end may be stored as 0.
        if(equipFields_1[minIndex] != 0 || equipFields_1[maxIndex] != 0)
        {
            double damgeMin = equipFields_1[minIndex] * (double)factor;
            double damgeMax = equipFields_1[maxIndex] * (double)factor;

            finalMap.Add(minIndex, damgeMin);
            finalMap.Add(maxIndex, damgeMax);
        }

        // Odd indexes from 1 up to MasterAttackMax are walked, each odd j read as the min of a
        // pair with j + 1 as its max. The occupation pairs are skipped here because they were
        // handled above, and the pair at SaGodAttackMin/Max is skipped in both loops, so it never
        // enters the map.
        for(j = 1;j<= ExtPropIndexes.MasterAttackMax; j = j + 2)
        {
            if (j == ExtPropIndexes.WarriorAttackMax || j == ExtPropIndexes.WarriorAttackMin || j == ExtPropIndexes.SaGodAttackMax ||
                j == ExtPropIndexes.SaGodAttackMin || j == ExtPropIndexes.MasterAttackMax || j == ExtPropIndexes.MasterAttackMin)
            {
                continue;
            }
            else if (j == 1)
            {
                // Index 1 is taken alone rather than as the start of a pair.
                if(equipFields_1[j] != 0)
                    finalMap.Add(j, equipFields_1[j] * (double)factor);
            }
            else
            {
                minIndex = j;
                maxIndex = j + 1;
                if(equipFields_1[minIndex] != 0 || equipFields_1[maxIndex] != 0)
                {
                    double damgeMin = equipFields_1[minIndex] * (double)factor;
                    double damgeMax = equipFields_1[maxIndex] * (double)factor;

                    finalMap.Add(minIndex, damgeMin);
                    finalMap.Add(maxIndex, damgeMax);
                }
            }
        }

        // Indexes 11 to 118 are each taken singly, again skipping the attack pairs.
        for (j = 11; j < 119; j++)
        {
            if (equipFields_1[j] != 0)
            {
                if (j == ExtPropIndexes.WarriorAttackMax || j == ExtPropIndexes.WarriorAttackMin ||
                 j == ExtPropIndexes.SaGodAttackMax || j == ExtPropIndexes.SaGodAttackMin ||
                 j == ExtPropIndexes.MasterAttackMax || j == ExtPropIndexes.MasterAttackMin)
                {
                    continue;
                }

                double value = equipFields_1[j] * (double)factor;

                // A property is added only when its percent marker is 1 or 0; any other marker
                // value drops it, and both branches store the same scaled value.
                if (ExtPropIndexes.ExtPropIndexPercents[j] == 1)
                {
                    finalMap.Add(j, value);
                }
                else if (ExtPropIndexes.ExtPropIndexPercents[j] == 0)
                {
                    //字典中的初始值为int型
                    finalMap.Add(j, value);
                }
            }
        }

        return finalMap;
    }

    /// <summary>
    /// 计算装备战力UI显示用
    /// </summary>
    public static double GetGoodsDataZhanLi(GoodsData gd, bool isMySelf = true, int qianghuaLevel = 1000, int zhulingLevel = 1000,
        Dictionary<int, double> fumo = null, bool haveExcellence = false, object[] fuzhu = null, bool isExceptQianghua = false)
    {
        // Only gd and isMySelf are passed on, so the score comes entirely from CombatforceCtr for
        // those two values.
        return CombatforceCtr.GetGoodsDataCombatForce(gd, isMySelf);
    }



    /// <summary>
    /// 该装备是哪个位置 当前装备数据当前角色自己用的
    /// </summary>
    public static EquipGridIndex GetEquipPositionMySelf(GoodsData goodsData)
    {
        // Maps the item's config category to the equip slot it would occupy on the current role;
        // goodsData and its config row must exist.
        GoodVO gd = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);

        EquipGridIndex index = EquipGridIndex.NotEquipGridIndex;
        switch ((ItemCategories)gd.Categoriy)
        {
            case ItemCategories.TouKui:
                return EquipGridIndex.TouKui;
            case ItemCategories.KaiJia:
                return EquipGridIndex.ShangYi;
            case ItemCategories.HuShou:
                return EquipGridIndex.HuShou;
            case ItemCategories.HuTui:
                return EquipGridIndex.HuTui;
            case ItemCategories.XueZi:
                return EquipGridIndex.XieZi;
            case ItemCategories.XiangLian:
                return EquipGridIndex.XiangLian;
            case ItemCategories.JieZhi:
                // Rings pick a hand by BagIndex: 0 means the left ring slot, any other value the
                // right.
                if (goodsData.BagIndex == 0)
                {
                    index = EquipGridIndex.JieZhi_ZuoShou;
                }
                else
                {
                    index = EquipGridIndex.JieZhi_YouShou;
                }
                return index;
            default:
                // Weapon categories from BingQi through TaoTuoZhang pick a slot from their hand
                // type and action type.
                if (gd.Categoriy >= (int)ItemCategories.BingQi &&
                gd.Categoriy <= (int)ItemCategories.TaoTuoZhang)
                {
                    int handType = gd.HandType;
                    int actionType = gd.ActionType;

                    // Left-hand weapons go to the off-hand slot and right-hand weapons to the main
                    // weapon slot.
                    if (handType == (int)HandTypes.ZuoShou)
                    {
                        return EquipGridIndex.FuWuQi;
                    }

                    if (handType == (int)HandTypes.YouShou)
                    {
                        return EquipGridIndex.WuQi;
                    }

                    if (handType == (int)HandTypes.ShuangShou)
                    {
                        // Two-handed items with the twin-blade, twin-hammer or bow action always
                        // take the main slot; other two-handed items go to the off-hand only when
                        // BagIndex is 0.
                        if (actionType == (int)HandActions.ShuangDao ||
                            actionType == (int)HandActions.ShuangChui ||
                            actionType == (int)HandActions.GongJian)
                        {
                            return EquipGridIndex.WuQi;
                        }

                        if (goodsData.BagIndex == 0)
                        {
                            return EquipGridIndex.FuWuQi;
                        }

                        return EquipGridIndex.WuQi;
                    }
                }

                // Every category not matched above, and any weapon with another hand type, falls
                // back to the main weapon slot.
                return EquipGridIndex.WuQi;
        }
    }

    /// <summary>
    /// 根据display装备坐标获取EquipGridIndex
    /// </summary>
    /// <param name="displayPos"></param>
    public static int GetPositionEnumEquipGridIndexByDisplay(int displayPos)
    {
        // Translates a display position to an EquipGridIndex value as a permutation of 0 to 9, for
        // example display 1 gives 4 and display 8 gives 2; values outside 0 to 9 pass through
        // unchanged.
        switch (displayPos)
        {
            case 0:
                return 0;
            case 1:
                return 4;
            case 2:
                return 6;
            case 3:
                return 3;
            case 4:
                return 8;
            case 5:
                return 1;
            case 6:
                return 5;
            case 7:
                return 7;
            case 8:
                return 2;
            case 9:
                return 9;
            default:
                return displayPos;
        }
    }

    /// <summary>
    /// 根据EquipGridIndex获取display装备坐标
    /// </summary>
    public static int GetPositionDisplayByEnumEquipGridIndex(int enumPos)
    {
        // Exact inverse of GetPositionEnumEquipGridIndexByDisplay, for example 4 gives 1 and 2
        // gives 8, so converting one way and then back returns the starting value.
        switch (enumPos)
        {
            case 0:
                return 0;
            case 4:
                return 1;
            case 6:
                return 2;
            case 3:
                return 3;
            case 8:
                return 4;
            case 1:
                return 5;
            case 5:
                return 6;
            case 7:
                return 7;
            case 2:
                return 8;
            case 9:
                return 9;
            default:
                return enumPos;
        }
    }

    /// <summary>
    /// 比较装备的属性【我要查看随身装备比较】
    /// </summary>
    /// <param name="gd">装备数据</param>
    /// <param name="select">主左右副右</param>
    /// <param name="CompareType">装备数据所在的表格类型</param>
    /// <param name="isSelfData">是否是查询自己的数据</param>
    public static Dictionary<int, int> GetCompareAttributeInfo(GoodsData gd, ref int select, HandTypes CompareType = HandTypes.None, bool isSelfData = true, RoleEquipData RoleEquipPartData = null, bool isExceptQianghua = false)
    {
        // The result holds, per property key, the candidate's value minus the worn item's value,
        // plus key 122 holding the hand being replaced. select is in and out: -1 on entry means
        // the hand is taken from CompareType, and on exit it holds the hand or ShuangShou that was
        // compared.
        Dictionary<int, int> compareData = new Dictionary<int, int>();

        // gd must be non-null, since gd.GoodsID is read right after this.
        Dictionary<int, int> selfDtc = GetGoodsBasicAttribute(gd, isSelfData, RoleEquipPartData);
        HandTypes BeiTiHuanType = HandTypes.None;

        int category = GoodVOLogic.GetCategoriyByGoodsID(gd.GoodsID);
        if (category >= (int)ItemCategories.BingQi && category <= (int)ItemCategories.TaoTuoZhang)
        {
            int itemAction = GoodVOLogic.GetGoodsActionNameByID(gd.GoodsID);
            int itemhandType = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID).HandType;
            // Both hands' worn items in the same category are fetched; either may be null, and
            // GetGoodsBasicAttribute then returns null for it.
            GoodsData zuoShouGoods = Super.FindUsingEuip(category, (int)HandTypes.ZuoShou);
            GoodsData youShouGoods = Super.FindUsingEuip(category, (int)HandTypes.YouShou);
            Dictionary<int, int> zhuoShouDic = GetGoodsBasicAttribute(zuoShouGoods);
            Dictionary<int, int> youShouDic = GetGoodsBasicAttribute(youShouGoods);
            if (itemhandType == (int)HandTypes.ZuoShou)
            {

                // Twin-blade, twin-hammer and bow items are compared against both hands at once:
                // the worn hands are summed, then subtracted from the candidate. With worn attacks
                // of 100 and 80 and a candidate of 150, the stored difference is 150 - 180 = -30.
                if (itemAction == (int)HandActions.ShuangDao || itemAction == (int)HandActions.ShuangChui || itemAction == (int)HandActions.GongJian)
                {
                    compareData = CalculatAttribute(zhuoShouDic, youShouDic, "JIA");
                    compareData = CalculatAttribute(selfDtc, compareData, "JIAN");
                    select = (int)HandTypes.ShuangShou;
                }
                else
                {
                    // Other left-hand items are compared with the worn left-hand item only.
                    compareData = CalculatAttribute(selfDtc, zhuoShouDic, "JIAN");
                    select = (int)HandTypes.ZuoShou;
                }

                // The replaced hand is recorded as left even when both hands were compared.
                BeiTiHuanType = HandTypes.ZuoShou;
            }
            else if (itemhandType == (int)HandTypes.YouShou)
            {
                if (itemAction == (int)HandActions.ShuangDao || itemAction == (int)HandActions.ShuangChui || itemAction == (int)HandActions.GongJian)
                {
                    compareData = CalculatAttribute(zhuoShouDic, youShouDic, "JIA");
                    compareData = CalculatAttribute(selfDtc, compareData, "JIAN");
                    select = (int)HandTypes.ShuangShou;
                }
                else
                {
                    // Other right-hand items are compared with the worn right-hand item only.
                    compareData = CalculatAttribute(selfDtc, youShouDic, "JIAN");
                    select = (int)HandTypes.YouShou;
                }

                BeiTiHuanType = HandTypes.YouShou;
            }
            else
            {
                if (itemAction == (int)HandActions.ShuangDao || itemAction == (int)HandActions.ShuangChui || itemAction == (int)HandActions.GongJian)
                {
                    compareData = CalculatAttribute(zhuoShouDic, youShouDic, "JIA");
                    compareData = CalculatAttribute(selfDtc, compareData, "JIAN");
                    select = (int)HandTypes.ShuangShou;
                }
                else
                {
                    // With select at -1 the caller's CompareType picks the hand; any other
                    // CompareType leaves the comparison empty, and in this branch the replaced
                    // hand stays None.
                    if (select == -1)
                    {
                        if (CompareType == HandTypes.ZuoShou)
                        {
                            compareData = CalculatAttribute(selfDtc, zhuoShouDic, "JIAN");
                        }
                        else if (CompareType == HandTypes.YouShou)
                        {
                            compareData = CalculatAttribute(selfDtc, youShouDic, "JIAN");
                        }
                    }
                    else
                    {
                        GoodVO youShougv = null;
                        if (youShouGoods != null)
                        {
                            youShougv = ConfigVO<GoodVO>.Instance.GetData(youShouGoods.GoodsID);
                        }
                        // A worn right-hand item that cannot coexist with the candidate is the one
                        // compared and replaced.
                        if (youShouGoods != null && youShougv != null && !Super.CanCoexist(youShougv.ActionType, youShougv.HandType, gd))
                        {
                            compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(youShouGoods), "JIAN");
                            BeiTiHuanType = HandTypes.YouShou;
                            select = (int)HandTypes.YouShou;
                        }
                        else
                        {
                            // Otherwise the hand with the lower combat power is replaced: with
                            // left at 300 and right at 250 the right hand is chosen, and ties also
                            // go to the right.
                            double zhuoShouGD = GetGoodsDataZhanLi(zuoShouGoods, isExceptQianghua: isExceptQianghua);
                            double youShouGD = GetGoodsDataZhanLi(youShouGoods, isExceptQianghua: isExceptQianghua);

                            if (zhuoShouGD < youShouGD)
                            {
                                compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(zuoShouGoods), "JIAN");
                                BeiTiHuanType = HandTypes.ZuoShou;
                                select = (int)HandTypes.ZuoShou;
                            }
                            else
                            {
                                compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(youShouGoods), "JIAN");
                                BeiTiHuanType = HandTypes.YouShou;
                                select = (int)HandTypes.YouShou;
                            }
                        }
                    }
                }
            }
        }
        else if (category == (int)ItemCategories.HuFu)
        {
            // Amulets use the same hand choice as weapons, with no action check: CompareType when
            // select is -1, otherwise the weaker hand by combat power.
            GoodsData zuoShouGoods = Super.FindUsingEuip(category, (int)HandTypes.ZuoShou);
            GoodsData youShouGoods = Super.FindUsingEuip(category, (int)HandTypes.YouShou);

            if (select == -1)
            {
                if (CompareType == HandTypes.ZuoShou)
                {
                    compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(zuoShouGoods), "JIAN");
                    BeiTiHuanType = HandTypes.ZuoShou;
                }
                else if (CompareType == HandTypes.YouShou)
                {
                    compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(youShouGoods), "JIAN");
                    BeiTiHuanType = HandTypes.YouShou;
                }
            }
            else
            {
                double zhuoShouGD = GetGoodsDataZhanLi(zuoShouGoods, isExceptQianghua: isExceptQianghua);
                double youShouGD = GetGoodsDataZhanLi(youShouGoods, isExceptQianghua: isExceptQianghua);

                if (zhuoShouGD < youShouGD)
                {
                    compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(zuoShouGoods), "JIAN");
                    BeiTiHuanType = HandTypes.ZuoShou;
                    select = (int)HandTypes.ZuoShou;
                }
                else
                {
                    compareData = CalculatAttribute(selfDtc, GetGoodsBasicAttribute(youShouGoods), "JIAN");
                    BeiTiHuanType = HandTypes.YouShou;
                    select = (int)HandTypes.YouShou;
                }
            }
        }

        else if (category == (int)ItemCategories.JieZhi || category == (int)ItemCategories.HuShou)
        {
            // Rings and HuShou items are each compared against the item currently worn in their own
            // category. When none is worn, compareData stays empty apart from key 122.
            GoodsData jieZhiEuipUsing = Super.FindUsingEuip(category);

            if (jieZhiEuipUsing != null)
            {
                Dictionary<int, int> jieZhiEquipUsingDic = GetGoodsBasicAttribute(jieZhiEuipUsing);
                compareData = CalculatAttribute(selfDtc, jieZhiEquipUsingDic, "JIAN");
            }

            // select is set to ShuangShou whether or not an item was found.
            select = (int)HandTypes.ShuangShou;
        }
        else
        {
            // Other categories look up the worn item with the candidate passed in.
            GoodsData EuipUsing = Super.FindUsingEuip(category, -1, gd);//角色身上装备的
            Dictionary<int, int> EquipUsingDic = null;
            if (EuipUsing != null)
            {
                 EquipUsingDic = GetGoodsBasicAttribute(EuipUsing);
            }

            // When nothing is worn, CalculatAttribute returns selfDtc itself, so the comparison
            // shows the candidate's own values.
            compareData = CalculatAttribute(selfDtc, EquipUsingDic, "JIAN");
            select = (int)HandTypes.ShuangShou;
        }

        // Key 122 never clashes with excellence entries, since those use 122 plus an id above 0.
        compareData[122] = (int)BeiTiHuanType;

        return compareData;
    }

    /// <summary>
    /// 获取紫色属性tip用
    /// </summary>
    #region 紫色属性获取
    public static string GetZhuoyuePropStr(int flag, double value)
    {
        // Looks up the tip row for the property flag and returns an empty string when there is
        // none. Integer properties print the value as given; others print value * 100 with one
        // decimal and a percent sign, so 0.035 shows as 3.5%.
        string propStr = string.Empty;
        RoleTipVO tipVo = ConfigVO<RoleTipVO>.Instance.GetData(flag);
        if (tipVo == null)
        {
            return propStr;
        }
        string name = tipVo.Name;
        if (RoleTipVO.IsInt(flag))
        {
            propStr = string.Format("{0}： +{1}", name, value);
        }
        else
        {
            propStr = string.Format("{0}： +{1}%", name, (value * 100).ToString("f1"));
        }

        return propStr;
    }

    /// <summary>
    /// 获取对应出战碎片的属性颜色
    /// </summary>
    public static string GetPetZhuoYueColor(int flag, string jewellest)
    {
        // The jewel list is split on '|' into id and level pairs, and the first entry whose random
        // property matches the tip row's field name supplies the level. Levels 0 to 5 pick a color
        // tag; no match, an empty input or any other level gives the default tag.
        string colorStr = string.Empty;
        RoleTipVO tipVo = ConfigVO<RoleTipVO>.Instance.GetData(flag);
        if (tipVo == null)
        {
            return colorStr;
        }
        string propName = tipVo.ZiDuan;
        int color = -1;
        if (!string.IsNullOrEmpty(jewellest) && !string.IsNullOrEmpty(propName))
        {
            Dictionary<int, int> jewellestDic = UIHelper.GetSplitDic(jewellest, '|');
            if (jewellestDic != null && jewellestDic.Count > 0)
            {
                foreach (var item in jewellestDic)
                {
                    RandomPropertyVO randomPro = ConfigVO<RandomPropertyVO>.Instance.GetData(item.Key);
                    if (randomPro != null && randomPro.Property.Equals(propName))
                    {
                        color = item.Value;
                        break;
                    }
                }
            }
        }

        switch (color)
        {
            case 0:
                colorStr = "[ffffff]";
                break;
            case 1:
                colorStr = "[88f2a6]";
                break;
            case 2:
                colorStr = "[89c1f5]";
                break;
            case 3:
                colorStr = "[c982f8]";
                break;
            case 4:
                colorStr = "[ffc259]";
                break;
            case 5:
                colorStr = "[ff77ac]";
                break;
        }

        if (string.IsNullOrEmpty(colorStr))
        {
            colorStr = "[83f198]";
        }
        return colorStr;
    }

    /// <summary>
    /// 通过属性标识_装备数据获取出战碎片的属性id 为了入魂属性id用 
    /// </summary>
    public static int GetPetZhuoYueIdByFlag(int flag, GoodsData data)
    {
        // Returns the random-property id, the dictionary key, whose property matches the flag's
        // field name, or -1 when data, its jewel list, the tip row or a match is missing.
        if (data == null)
        {
            return -1;
        }
        string jewellest = data.Jewellist;
        if (string.IsNullOrEmpty(jewellest))
        {
            return -1;
        }
        RoleTipVO tipVo = ConfigVO<RoleTipVO>.Instance.GetData(flag);
        if (tipVo == null)
        {
            return -1;
        }
        string propName = tipVo.ZiDuan;
        Dictionary<int, int> jewellestDic = UIHelper.GetSplitDic(jewellest, '|');
        if (jewellestDic != null && jewellestDic.Count > 0)
        {
            foreach (var item in jewellestDic)
            {
                RandomPropertyVO randomPro = ConfigVO<RandomPropertyVO>.Instance.GetData(item.Key);
                if (randomPro != null && randomPro.Property.Equals(propName))
                {
                    return item.Key;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取宠物紫色出战碎片属性tip带颜色（kvo）
    /// </summary>
    public static string GetPetZhuoyuePropStrWithColor(int flag, double value, string jewellest)
    {
        // Uses the same lookup and level table as GetPetZhuoYueColor, then wraps the formatted
        // text in the tag and a closing [-]. Integer properties are cast to int, so 12.7 prints as
        // 12.
        string propStr = string.Empty;
        RoleTipVO tipVo = ConfigVO<RoleTipVO>.Instance.GetData(flag);
        if (tipVo == null)
        {
            return propStr;
        }
        string propName = tipVo.ZiDuan;
        int color = -1;
        if (!string.IsNullOrEmpty(jewellest) && !string.IsNullOrEmpty(propName))
        {
            Dictionary<int, int> jewellestDic = UIHelper.GetSplitDic(jewellest, '|');
            if (jewellestDic != null && jewellestDic.Count > 0)
            {
                foreach (var item in jewellestDic)
                {
                    RandomPropertyVO randomPro = ConfigVO<RandomPropertyVO>.Instance.GetData(item.Key);
                    if (randomPro != null && randomPro.Property.Equals(propName))
                    {
                        color = item.Value;
                        break;
                    }
                }
            }
        }

        string colorStr = string.Empty;
        switch (color)
        {
            case 0:
                colorStr = "[ffffff]";
                break;
            case 1:
                colorStr = "[88f2a6]";
                break;
            case 2:
                colorStr = "[89c1f5]";
                break;
            case 3:
                colorStr = "[c982f8]";
                break;
            case 4:
                colorStr = "[ffc259]";
                break;
            case 5:
                colorStr = "[ff77ac]";
                break;
        }

        string name = tipVo.Name;
        if (RoleTipVO.IsInt(flag))
        {
            if (!string.IsNullOrEmpty(colorStr))
            {
                propStr = string.Format(colorStr + "{0}  +{1}[-]", name, (int)value);
            }
            else
            {
                propStr = string.Format("[83f198]{0}  +{1}[-]", name, (int)value);
            }
        }
        else
        {
            double temp = value * 100;
            if (!string.IsNullOrEmpty(colorStr))
            {
                propStr = string.Format(colorStr + "{0}  +{1}%[-]", name, temp.ToString("f1"));
            }
            else
            {
                propStr = string.Format("[83f198]{0}  +{1}%[-]", name, temp.ToString("f1"));
            }
        }

        return propStr;
    }

    /// <summary>
    /// 获取紫色属性tipstr带颜色的（kvo）
    /// </summary>
    /// <param name="key">&lt;0 则默认显示美绿色</param>
    public static string GetZhuoyuePropStrWithColor(int flag, double value, long key = -1)
    {
        // A key of 0 or more asks ExcellentPropVO for a color, with the key cast to int; a
        // negative key or an empty color gives the default tag. Unlike the pet version, integer
        // values print as given, without truncation.
        string propStr = string.Empty;
        RoleTipVO tipVo = ConfigVO<RoleTipVO>.Instance.GetData(flag);
        if (tipVo == null)
        {
            return propStr;
        }
        string colorStr = string.Empty;
        if (key >= 0)
        {
            colorStr = ExcellentPropVO.GetColorByKey((int)key, value);
        }
        string name = tipVo.Name;
        if (RoleTipVO.IsInt(flag))
        {
            if (!string.IsNullOrEmpty(colorStr))
            {
                propStr = string.Format(colorStr + "{0}  +{1}[-]", name, value);
            }
            else
            {
                propStr = string.Format("[83f198]{0}  +{1}[-]", name, value);
            }
        }
        else
        {
            double temp = value * 100;
            if (!string.IsNullOrEmpty(colorStr))
            {
                propStr = string.Format(colorStr + "{0}  +{1}%[-]", name, temp.ToString("f1"));
            }
            else
            {
                propStr = string.Format("[83f198]{0}  +{1}%[-]", name, temp.ToString("f1"));
            }
        }

        return propStr;
    }

    /// <summary>
    /// The name comes straight from the index table by flag, with no tip lookup, and value * 100 is
    /// printed with no fixed decimals.
    /// </summary>
    public static string GetFuMoZhuoYuePropStr(int flag, double value)
    {
        string propStr = string.Empty;
        string name = ZhuoyuePropIndexes.ZhuoyuePropIndexChineseNames[flag];
        propStr = string.Format("{0}  +{1}%", name, (value * 100));

        return propStr;
    }

    /// <summary>
    /// 返回紫装属性字符串集合（物魔刺战，HPMP）
    /// </summary>
    public static List<string> GetZhuoYueAttribute(GoodsData goodData)
    {
        // Returns null, not an empty list, when the item or its excellence dictionary is null; an
        // empty dictionary gives an empty list.
        List<string> propAddition = new List<string>();
        if (goodData == null || goodData.ExcellenceDic == null)
        {
            return null;
        }
        string propStr;
        foreach (var item in goodData.ExcellenceDic)
        {
            // Stored keys are turned into property ids first, and entries without a tip row are
            // dropped.
            propStr = GetZhuoyuePropStr(GetIDByStoreKey(item.Key), item.Value);
            if (!string.IsNullOrEmpty(propStr))
            {
                propAddition.Add(propStr);
            }
        }

        return propAddition;
    }

    public static List<string> GetZhuoYueAttribute(Dictionary<long, double> zhuoyueDir)
    {
        // This overload returns null for an empty dictionary as well.
        if (zhuoyueDir == null || zhuoyueDir.Count <= 0)
        {
            return null;
        }
        List<string> propAddition = new List<string>();
        string propStr;
        foreach (var item in zhuoyueDir)
        {
            propStr = GetZhuoyuePropStr(GetIDByStoreKey(item.Key), item.Value);
            if (!string.IsNullOrEmpty(propStr))
            {
                propAddition.Add(propStr);
            }
        }

        return propAddition;
    }

    #endregion

    #region 洗练属性

    /// <summary>
    /// 获取装备的洗练属性
    /// </summary>
    /// <param name="gd">装备数据</param>
    /// <param name="extPropIndexes">属性类型</param>
    private static int GetGoodsWashProps(GoodsData gd, int extPropIndexes)
    {
        // Wash values belong to the slot this item would occupy on the current role, not to the
        // item, so any item of that slot reads the same values.
        int m_nPos = (int)GetEquipPositionMySelf(gd);
        if (!Global.Data.roleData.RoleEquipPartDataDic.ContainsKey(m_nPos))
        {
            return 0;
        }

        if (Global.Data.roleData.RoleEquipPartDataDic[m_nPos].enchant_props != null &&
            Global.Data.roleData.RoleEquipPartDataDic[m_nPos].enchant_props.ContainsKey(extPropIndexes))
        {
            // Missing slots or missing indexes give 0, and stored values are truncated to int.
            return (int)Global.Data.roleData.RoleEquipPartDataDic[m_nPos].enchant_props[extPropIndexes];
        }

        return 0;
    }
    #endregion

    /// <summary>
    /// 广度遍历 返回具体属性字典
    /// </summary>
    /// <param name="RoleEquipPartData">服务器上的装备位置数据</param>
    private static Dictionary<int, int> GetGoodsBasicAttribute(GoodsData gd, bool isSelfData = true, RoleEquipData RoleEquipPartData = null, bool isExceptQianghua = false)
    {
        // A null item gives null, while an item with no config row gives an empty dictionary;
        // CalculatAttribute treats these two cases differently.
        if (gd == null)
            return null;

        Dictionary<int, int> retData = new Dictionary<int, int>();

        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);

        if (goodVO == null)
            return retData;

        double[] equipProps = goodVO.EquipProps;
        int[] equipFields = System.Array.ConvertAll<double, int>(equipProps, (d) => { return (int)d; });
        // Only 119-entry arrays are filled; otherwise the dictionary stays empty, with no key 0 or
        // 119.
        if (equipFields.Length == 119)
        {
            for (int i = 1; i < 119; i++)
            {
                // Keys 1 to 118 hold each base property after GetAttributeAddBaseValue with fixed
                // extra arguments.
                retData[i] = GetAttributeAddBaseValue(gd, equipFields, i, true, 0, 0, false);
            }
            //战力
            if (RoleEquipPartData != null)
            {
                // Key 0 holds combat power truncated to int; the equip-part levels and enchant
                // values are passed along only when part data is supplied.
                retData[0] = (int)GetGoodsDataZhanLi(gd, isSelfData, RoleEquipPartData.byForge_lv, RoleEquipPartData.byZhuling_lv, RoleEquipPartData.enchant_props, isExceptQianghua: isExceptQianghua);
            }
            else
            {
                retData[0] = (int)GetGoodsDataZhanLi(gd, isSelfData, isExceptQianghua: isExceptQianghua);
            }

            //幸运属性
            retData[119] = gd.Lucky;
            //附魔类型
            retData[120] = 0;
            //附魔属性
            retData[121] = 0;

            //卓越属性 
            int zuoyueIndex = 122;
            // Excellence entries are stored at 122 plus the property id, scaled by 1000 and
            // truncated, so 0.035 becomes 35. Ids of 0 or less are dropped, and for a repeated id
            // the first entry wins.
            if (gd.ExcellenceDic != null)
            {
                foreach (var item in gd.ExcellenceDic)
                {
                    int pos = GetIDByStoreKey(item.Key);
                    if (pos > 0 && !retData.ContainsKey(zuoyueIndex + pos))
                    {
                        retData[zuoyueIndex + pos] = (int)(item.Value * 1000);
                    }
                }
            }

            //洗练属性
            if (gd.WashProps != null)
            {

                // WashProps is a flat list of index and value pairs; a value is added only to a
                // key that already exists, so unknown indexes are ignored.
                for (int i = 0; i < gd.WashProps.Count; i += 2)
                {
                    int index = (int)gd.WashProps[i];

                    int value = (int)gd.WashProps[i + 1];

                    if (retData.ContainsKey(index))
                    {
                        retData[index] += value;
                    }
                }
            }
        }

        return retData;
    }

    /// <summary>
    /// 计算开放差值，用于区分主手副手
    /// </summary>
    private static Dictionary<int, int> CalculatAttribute(Dictionary<int, int> addDtc, Dictionary<int, int> beaddDtc, string type = "JIAN")
    {
        // When either side is null the other is returned as the same object, not a copy, and null
        // only when both are null.
        if (addDtc == null || beaddDtc == null)
        {
            return addDtc != null ? addDtc : beaddDtc;
        }

        Dictionary<int, int> retdata = new Dictionary<int, int>();
        if ("JIA" == type)
        {
            // Summing reads every key from 0 to 121 in both dictionaries, so each must hold all of
            // them or the indexer throws; excellence keys above 121 are not carried over.
            for (int i = 0; i < 122; i++)
            {
                //121是附魔属性 所以这里特殊处理一下
                if (i == 121)
                {
                    // Key 121 is combined with XOR instead of addition.
                    retdata[i] = addDtc[i] ^ beaddDtc[i];
                    continue;
                }
                retdata[i] = addDtc[i] + beaddDtc[i];
            }
        }
        //差值，为负 代表是副手属性
        else if ("JIAN" == type)
        {
            // Subtracting walks the union of keys, treating a key missing on one side as 0. Both
            // input dictionaries gain those zero entries, so callers see them afterwards. For
            // example, {4:150} against {4:180, 7:20} gives {4:-30, 7:-20}.
            foreach (var item in addDtc)
            {
                int key = item.Key;
                if (!addDtc.ContainsKey(key))
                {
                    addDtc.Add(key, 0);
                }
                if (!beaddDtc.ContainsKey(key))
                {
                    beaddDtc.Add(key, 0);
                }
                retdata[key] = addDtc[key] - beaddDtc[key];
            }

            // The second pass picks up keys present only in beaddDtc; by then every key from
            // addDtc already exists in beaddDtc, so neither loop changes the dictionary it is
            // enumerating.
            foreach (var item in beaddDtc)
            {
                int key = item.Key;
                if (!addDtc.ContainsKey(key))
                {
                    addDtc.Add(key, 0);
                }
                if (!beaddDtc.ContainsKey(key))
                {
                    beaddDtc.Add(key, 0);
                }
                retdata[key] = addDtc[key] - beaddDtc[key];
            }

        }

        return retdata;
    }
    #endregion
}
