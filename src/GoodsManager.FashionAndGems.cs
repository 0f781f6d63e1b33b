/*
 * Classifies items by their configured category and reads the player's inventory. Most category
 * checks resolve a goods ID or GoodsData to its GoodVO through ConfigVO<GoodVO>, then compare the
 * ItemCategories value against a range. The list getters walk Global.Data.roleData.GoodsDataList,
 * skip items in use, and keep those of one fashion kind. Gem scoring resolves each used
 * equipment's Jewellist to entries in the role's UsingGemGoodsList and sums their points, for
 * either the player or another role held in Super.GData. Parse, ParseArray and ParseArray2 build
 * GoodsData from comma- and pipe-separated strings.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public partial class GoodsManager {
    public class GoodsUseData {
        public long goodsDbId;
        public int count;
    }

    /// <summary>
    /// 判断是否是我适用时装武器(需转职业)
    /// </summary>
    public static bool IsFashionWeapon4Me(ItemCategories categories) {
        // Each occupation owns a contiguous block of weapon categories. Warrior's block runs up to
        // just before Magician's first value, and Magician's runs up to just before Archer's.
        // Archer and Wizzard each cover their first value and the two values after it. Any other
        // occupation yields false.
        Occupation occupation = (Occupation)Global.Data.roleData.Occupation;
        if (occupation == Occupation.Warrior) {
            return (categories >= ItemCategories.Fashion_Weapon_Warrior && categories <= ItemCategories.Fashion_Weapon_Magician - 1);
        } else if (occupation == Occupation.Magician) {
            return (categories >= ItemCategories.Fashion_Weapon_Magician && categories <= ItemCategories.Fashion_Weapon_Archer - 1);
        } else if (occupation == Occupation.Archer) {
            return (categories >= ItemCategories.Fashion_Weapon_Archer && categories <= ItemCategories.Fashion_Weapon_Archer + 2);
        } else if (occupation == Occupation.Wizzard) {
            return (categories >= ItemCategories.Fashion_Weapon_Wizzard && categories <= ItemCategories.Fashion_Weapon_Wizzard + 2);
        }
        return false;
    }

    /// <summary>
    /// 判断是否是时装衣服
    /// </summary>
    public static bool IsFashionCloth(ItemCategories categories) {
        // Accepts Fashion_Head and the two enum values that follow it.
        return (categories >= ItemCategories.Fashion_Head && categories <= ItemCategories.Fashion_Head + 2);
    }
    /// <summary>
    /// 判断是否是时装衣服
    /// </summary>
    public static bool IsFashionCloth(GoodVO goodVO) {
        ItemCategories itemCatetory = (ItemCategories)goodVO.Categoriy;
        return (itemCatetory >= ItemCategories.Fashion_Head && itemCatetory <= ItemCategories.Fashion_Head + 2);
    }

    /// <summary>
    /// 判断是否是时装武器
    /// </summary>
    public static bool IsFashionWeapon(GoodVO goodVO) {
        ItemCategories itemCatetory = (ItemCategories)goodVO.Categoriy;
        return IsFashionWeapon(itemCatetory);
    }

    /// <summary>
    /// 判断是否是魂器
    /// </summary>
    public static bool IsFashionHunQi(GoodVO goodVO) {
        ItemCategories itemCatetory = (ItemCategories)goodVO.Categoriy;
        return itemCatetory == ItemCategories.Fashion_HunQi;
    }

    /// <summary>
    /// 判断是否是翅膀
    /// </summary>
    public static bool IsFashionWing(GoodVO goodVO) {
        ItemCategories itemCatetory = (ItemCategories)goodVO.Categoriy;
        return itemCatetory == ItemCategories.Fashion_Wing;
    }

    /// <summary>
    /// 判断是否是时装
    /// </summary>
    public static bool IsFashion(GoodsData gd) {
        return IsFashion(gd.GoodsID);
    }

    /// <summary>
    /// 判断是否是坐骑
    /// </summary>
    /// <param name="gd"></param>
    /// <returns></returns>
    public static bool IsFashionZuoQi(GoodsData gd) {
        // A null input, or a goods ID missing from configuration, returns false rather than
        // throwing.
        if (gd != null) {
            GoodVO govo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            if (govo != null) {
                return govo.Categoriy == (int)ItemCategories.Fashion_ZuoQi;
            }
        }
        return false;
    }
    
    /// <summary>
    /// 判断是否是坐骑
    /// </summary>
    /// <param name="goodVO"></param>
    /// <returns></returns>
    public static bool IsFashionZuoQi(GoodVO goodVO) {
        return (goodVO != null) && (goodVO.Categoriy == (int)ItemCategories.Fashion_ZuoQi);
    }

    /// <summary>
    /// 判断是否是时装
    /// </summary>
    public static bool IsFashion(int goodID) {
        // Unknown IDs return false before the GoodVO overload is reached, because that overload
        // reads Categoriy and needs a non-null GoodVO.
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodID);
        if (goodVO == null) {
            return false;
        }
        return IsFashion(goodVO);
    }
    

    /// <summary>
    /// 判断是否是时装
    /// </summary>
    public static bool IsFashion(GoodVO goodVO) {
        ItemCategories itemCatetory = (ItemCategories)goodVO.Categoriy;
        return IsFashion(itemCatetory);
    }

    /// <summary>
    /// 判断是否是时装
    /// </summary>
    public static bool IsFashion(ItemCategories categories) {
        // Two inclusive ranges count as fashion: Fashion_Head through Fashion_ZuoQi, and
        // Fashion_Weapon_Warrior through five values past Fashion_Weapon_Wizzard.
        return (categories >= ItemCategories.Fashion_Head && categories <= ItemCategories.Fashion_ZuoQi) ||
            (categories >= ItemCategories.Fashion_Weapon_Warrior && categories <= ItemCategories.Fashion_Weapon_Wizzard + 5);
    }

    /// <summary>
    /// 获取衣服时装列表
    /// </summary>
    /// <param name="clothType">时装种类(源于OutFitVO中的Type)</param>
    /// <param name="isForMe">武器时装是否是我适用的(需要转职业)</param>
    public static List<GoodsData> GetFashionClothList(FashionClothType clothType = FashionClothType.None, bool isForMe = false) {
        List<GoodsData> fashionList = new List<GoodsData>();
        if (Global.Data.roleData.GoodsDataList == null) {
            return fashionList;
        }
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++) {
            GoodsData gd = Global.Data.roleData.GoodsDataList[i];
            // Items whose Using is greater than 0 are in use and are left out, so the list holds
            // only items that could be equipped.
            if (gd.Using > 0) {
                continue;
            }
            GoodVO gv = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            // With isForMe, an item is kept only when its _ToOccupation equals the player's
            // occupation or is -1, which passes for any occupation.
            if (isForMe && (gv._ToOccupation != Global.Data.roleData.Occupation && gv._ToOccupation != -1)) {
                continue;
            }
            if (IsFashionCloth(gv)) {
                if (clothType != FashionClothType.None) {
                    OutFitVO outFitVO = OutFitVO.GetOutFitVOByGoodID(gd.GoodsID);
                    // A cloth with no OutFitVO entry stays in the list even when a clothType
                    // filter is set; only a known but different Type removes it.
                    if (outFitVO != null) {
                        if (outFitVO.Type != clothType) {
                            continue;
                        }
                    }
                }
                fashionList.Add(gd);
            }

        }
        return fashionList;
    }

    /// <summary>
    /// Returns true when any in-use fashion item has an OutFitVO carrying the given FashionID,
    /// stopping at the first match.
    /// </summary>
    public static bool IsFashionUse(int fashionID) {
        if (Global.Data.roleData.GoodsDataList != null) {
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++) {
                GoodsData gd = Global.Data.roleData.GoodsDataList[i];
                if (gd.Using > 0) {
                    if (IsFashion(gd)) {
                        OutFitVO outFitVO = OutFitVO.GetOutFitVOByGoodID(gd.GoodsID);
                        if (outFitVO.FashionID == fashionID) {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    
    /// <summary>
    /// 获取武器时装列表(只获取我能用的时装武器)
    /// </summary>
    /// <param name="clothType">时装种类(源于OutFitVO中的Type)</param>
    public static List<GoodsData> GetFashionWeaponList4Me(FashionClothType clothType = FashionClothType.None) {
        List<GoodsData> fashionList = new List<GoodsData>();
        if (Global.Data.roleData.GoodsDataList == null) {
            return fashionList;
        }
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++) {
            GoodsData gd = Global.Data.roleData.GoodsDataList[i];
            if (gd.Using > 0) {
                continue;
            }
            GoodVO gv = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            // Weapons accepted by IsFashionWeapon4Me are further narrowed by OutFitVO.Type when
            // clothType is not None.
            if (IsFashionWeapon4Me(gv)) {
                if (clothType != FashionClothType.None) {
                    OutFitVO outFitVO = OutFitVO.GetOutFitVOByGoodID(gd.GoodsID);
                    if (outFitVO.Type != clothType) {
                        continue;
                    }
                }
                fashionList.Add(gd);
            }

        }
        return fashionList;
    }


    /// <summary>
    /// 获取翅膀时装列表
    /// </summary>
    public static List<GoodsData> GetFashionWing() {
        List<GoodsData> fashionList = new List<GoodsData>();
        if (Global.Data.roleData.GoodsDataList == null) {
            return fashionList;
        }
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++) {
            GoodsData gd = Global.Data.roleData.GoodsDataList[i];
            if (gd.Using > 0) {
                continue;
            }
            GoodVO gv = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            // Unlike the cloth and weapon lists, no occupation or outfit-type filter is applied
            // here; the category only has to equal Fashion_Wing.
            if (gv.Categoriy == (int)ItemCategories.Fashion_Wing) {
                fashionList.Add(gd);
            }
        }
        return fashionList;
    }

    /// <summary>
    /// 获取魂器时装列表
    /// </summary>
    public static List<GoodsData> GetFashionHunQi() {
        List<GoodsData> fashionList = new List<GoodsData>();
        if (Global.Data.roleData.GoodsDataList == null) {
            return fashionList;
        }
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++) {
            GoodsData gd = Global.Data.roleData.GoodsDataList[i];
            if (gd.Using > 0) {
                continue;
            }
            GoodVO gv = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            // Same walk as GetFashionWing, matching Fashion_HunQi instead.
            if (gv.Categoriy == (int)ItemCategories.Fashion_HunQi) {
                fashionList.Add(gd);
            }
        }
        return fashionList;
    }

    /// <summary>
    /// 判断是否是时长限时礼包
    /// </summary>
    public static bool IsTimeLimitGiftPackage(GoodsData gd) {
        return IsTimeLimitGiftPackage(gd.GoodsID);
    }
    /// <summary>
    /// 判断是否是时长限时礼包
    /// </summary>
    /// <param name="goodID"></param>
    /// <returns></returns>
    public static bool IsTimeLimitGiftPackage(int goodID) {
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodID);
        if (goodVO == null) {
            return false;
        }
        return IsTimeLimitGiftPackage(goodVO);
    }

    /// <summary>
    /// 判断是否是时长限时礼包
    /// </summary>
    public static bool IsTimeLimitGiftPackage(GoodVO goodVO) {
        ItemCategories itemCatetory = (ItemCategories)goodVO.Categoriy;
        return itemCatetory == ItemCategories.TimeLimitGiftPackage;
    }

    /// <summary>
    /// 判断是否是鲜花
    /// </summary>
    /// <param name="goodId"></param>
    /// <returns></returns>
    public static bool IsFlower(int goodId) {
        // A goods ID counts as a flower exactly when XianHuaVO has data for it.
        XianHuaVO xianhuaVo = XianHuaVO.GetXianHuaData(goodId);
        return xianhuaVo != null;
    }

    // 获取宝石的积分值
    public static int GetBaoShiStonePoint(int goodId) {
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodId);
        // Non-gem items and IDs with no configuration score 0, so callers can sum over any item
        // without checking its category first.
        if (goodVO == null || (int)ItemCategories.Gem != goodVO.Categoriy)
            return 0;

        return GemStonePointVO.GetPointByGoodId(goodId);
    }

    // 获取某个装备在一个角色身上的宝石积分总和
    public static int GetRoleEquipBaoShiStoneTotalPoint(GoodsData usingEquipData, bool isSelfData) {
        // Without a Jewellist string there is nothing socketed, so the score is 0.
        if (usingEquipData == null || string.IsNullOrEmpty(usingEquipData.Jewellist)) {
            return 0;
        }

        List<GoodsData> gemlist = null;
        // The player's own gems come from Global.Data.roleData and another role's from
        // Super.GData.OtherRoleData. If neither applies, the list stays null and 0 is returned.
        if (isSelfData) {
            gemlist = Global.Data.roleData.UsingGemGoodsList;
        } else if (Super.GData != null && Super.GData.OtherRoleData != null) {
            gemlist = Super.GData.OtherRoleData.UsingGemGoodsList;
        }

        if (gemlist == null || gemlist.Count <= 0) {
            return 0;
        }

        List<GoodsData> equipbaoshilist = null;
        string[] baoShiIDs = usingEquipData.Jewellist.Split(new char[] { '|' });
        // Only the first six pipe-separated entries are read; fewer are allowed and any beyond six
        // are ignored. For example, Jewellist "0|25|3" yields IDs 0, 25 and 3, and only 25 passes
        // the greater-than-10 check and is looked up.
        for (int id = 1; id <= 6; id++) {
            if (baoShiIDs.Length >= id) {
                long baoshiId = Global.SafeConvertToInt64(baoShiIDs[id - 1]);
                if (baoshiId > 10)  // ID大于10 是有镶嵌宝石的  其余情况认为宝石ID无效
                {
                    // Each socket ID is matched against GoodsData.Id, the item instance, not
                    // against GoodsID; the gem's GoodsID is used later to find its point value. A
                    // socket ID with no matching gem adds nothing.
                    GoodsData bsgd = gemlist.Find(x => x.Id == baoshiId);
                    if (bsgd != null) {
                        if (equipbaoshilist == null) {
                            equipbaoshilist = new List<GoodsData>();
                        }
                        equipbaoshilist.Add(bsgd);
                    }
                }
            }
        }

        if (equipbaoshilist == null || equipbaoshilist.Count == 0) {
            return 0;
        }

        // Sums GetBaoShiStonePoint over the found gems, so an entry whose category is not Gem adds
        // 0.
        int totalpoint = 0;
        for (int bs = 0; bs < equipbaoshilist.Count; bs++) {
            totalpoint += GetBaoShiStonePoint(equipbaoshilist[bs].GoodsID);
        }
        return totalpoint;
    }

    /// <summary>
    /// 一个角色当前身上 已激活的所有装备上的宝石守护评分  包括坐骑装备
    /// </summary>
    public static int GetRoleBaoShiStonePoint(bool isSelfData) {
        // Picks the player's data or the other role's data. When isSelfData is false and no other
        // role is loaded, the list stays null and 0 is returned.
        List<GoodsData> goodDataList = null;
        RoleData roleData = null;
        if (!isSelfData) {
            if (Super.GData != null && Super.GData.OtherRoleData != null) {
                roleData = Super.GData.OtherRoleData;
                goodDataList = Super.GData.OtherRoleData.GoodsDataList;
            }
        } else {
            roleData = Global.Data.roleData;
            goodDataList = Global.Data.roleData.GoodsDataList;
        }

        if (goodDataList == null || goodDataList.Count <= 0) {
            return 0;
        }

        int equipEvaluationTotal = 0;
        for (int i = 0; i < goodDataList.Count; i++) {
            if (goodDataList[i] != null && goodDataList[i].Using > 0) {
                GoodVO scriptEquip = ConfigVO<GoodVO>.Instance.GetData(goodDataList[i].GoodsID);
                if (scriptEquip == null) {
                    continue;
                }
                //扣除 需求 力、敏、智、体，不满足2个则不算
                if (scriptEquip.Categoriy >= 0 &&
                    scriptEquip.Categoriy < 33) {
                    // For categories 0 to 32, all four attribute requirements must be met, and
                    // failing any single one leaves the item out of the score. Other categories
                    // skip this check.
                    if (isSelfData) {
                        if (Global.GetCurrentRoleProp(6, 0) < scriptEquip.Strength ||
                            Global.GetCurrentRoleProp(6, 1) < scriptEquip.Intelligence ||
                            Global.GetCurrentRoleProp(6, 2) < scriptEquip.Dexterity ||
                            Global.GetCurrentRoleProp(6, 3) < scriptEquip.Constitution) {
                            continue;
                        }
                    } else if (Global.GetOtherRoleProp(6, 0) < scriptEquip.Strength ||
                        Global.GetOtherRoleProp(6, 1) < scriptEquip.Intelligence ||
                        Global.GetOtherRoleProp(6, 2) < scriptEquip.Dexterity ||
                        Global.GetOtherRoleProp(6, 3) < scriptEquip.Constitution) {
                        continue;
                    }
                }


                //觉醒等级需求，抵消了

                if (goodDataList[i].EquipAwakeLevel > 0) {
                    EquipJueXingVO jueXingVo = EquipJueXingVO.GetDataByID(goodDataList[i].EquipAwakeLevel);
                    if (jueXingVo != null && roleData.GodHeadLevel < jueXingVo.ShenGeLimit) {
                        continue;
                    }
                }

                bool isvalid = false;
                // Mount equipment contributes only while the role's mount is in use
                // (mountsDataV2.IsUse); all other equipment that passed the checks above
                // contributes.
                if (EquipManager.IsMountEquip(goodDataList[i])) {
                    if (roleData != null && roleData.mountsDataV2 != null && roleData.mountsDataV2.IsUse) {
                        isvalid = true;
                    }
                } else {
                    isvalid = true;
                }

                if (isvalid) {
                    int onePartEval = GetRoleEquipBaoShiStoneTotalPoint(goodDataList[i], isSelfData);
                    equipEvaluationTotal += onePartEval;
                }
            }
        }
        return equipEvaluationTotal;
    }

    /// <summary>
    /// 获取一个角色所有坐骑装备的总积分
    /// </summary>
    public static int GetRoleMountEquipBaoShiStoneTotalPoint(bool isSelfData) {
        // Sums gem points of used mount equipment only. It applies none of the attribute,
        // awake-level or mount-in-use checks that GetRoleBaoShiStonePoint uses, so its result can
        // be larger than the mount share of that total.
        List<GoodsData> goodDataList = null;

        if (!isSelfData) {
            if (Super.GData != null && Super.GData.OtherRoleData != null) {
                goodDataList = Super.GData.OtherRoleData.GoodsDataList;
            }
        } else {
            goodDataList = Global.Data.roleData.GoodsDataList;
        }

        if (goodDataList == null || goodDataList.Count <= 0) {
            return 0;
        }

        int equipEvaluationTotal = 0;
        for (int i = 0; i < goodDataList.Count; i++) {
            if (goodDataList[i] != null && goodDataList[i].Using > 0) {
                GoodVO scriptEquip = ConfigVO<GoodVO>.Instance.GetData(goodDataList[i].GoodsID);
                if (scriptEquip == null) {
                    continue;
                }

                if (EquipManager.IsMountEquip(goodDataList[i])) {
                    int onePartEval = GetRoleEquipBaoShiStoneTotalPoint(goodDataList[i], isSelfData);
                    equipEvaluationTotal += onePartEval;
                }


            }
        }
        return equipEvaluationTotal;
    }

    /// <summary>
    /// 名称,数量,绑定,强化程度,属性洗练等级,幸运值,卓越属性;
    /// </summary>
    /// <param name="goodStr"></param>
    /// <param name="isNeed">是否是需求道具：物品Id,总拥有数量,需求数量,绑定,强化程度,属性洗练等级,幸运值,卓越属性</param>
    /// <returns></returns>
    public static GoodsData Parse(string goodStr, bool isNeed = false) {
        // Strings with seven or more comma-separated fields go to GetDummyGoodsData. Shorter ones
        // are parsed here field by field, and any missing field keeps its default. int.TryParse
        // writes 0 on failure, so a non-numeric field becomes 0.
        GoodsData goodData = null;
        if (string.IsNullOrEmpty(goodStr)) {
            return null;
        }
        string[] goodList = goodStr.Split(',');
        if (goodList.Length >= 7) {
            goodData = GetDummyGoodsData(goodStr);
            if (goodData != null) {
                // For needed items, the parsed count becomes NeedCount and GCount is replaced by
                // the total the player owns.
                if (isNeed) {
                    goodData.NeedCount = goodData.GCount;
                    goodData.GCount = GetTotalGoodsCountByID(goodData.GoodsID);
                }
            }
        } else {
            goodData = new GoodsData();

            if (goodList.Length > 0) {
                int.TryParse(goodList[0], out goodData.GoodsID);
            }
            if (goodList.Length > 1) {
                // For example, "1001,5" with isNeed gives GoodsID 1001, NeedCount 5 and GCount
                // equal to the owned total of 1001; without isNeed, GCount is 5. GoodsID must be
                // parsed first because the owned total is looked up by it.
                if (isNeed) {
                    goodData.GCount = GetTotalGoodsCountByID(goodData.GoodsID);
                    int.TryParse(goodList[1], out goodData.NeedCount);
                } else {
                    int.TryParse(goodList[1], out goodData.GCount);
                }
            }
            if (goodList.Length > 2) {
                int.TryParse(goodList[2], out goodData.Binding);
            }
            if (goodList.Length > 3) {
                int.TryParse(goodList[3], out goodData.Forge_level);
            }
            if (goodList.Length > 4) {
                int.TryParse(goodList[4], out goodData.AppendPropLev);
            }
            if (goodList.Length > 5) {
                int.TryParse(goodList[5], out goodData.Lucky);
            }
            if (goodList.Length > 6) {
                int.TryParse(goodList[6], out goodData.ExcellenceInfo);
            }
            if (goodData != null) {
                // Runs only on this short-string branch; items built by GetDummyGoodsData do not
                // pass through it here.
                SetExcellenceDic(goodData);
            }
        }
        return goodData;
    }

    /// <summary>
    /// 名称,数量,绑定,强化程度,属性洗练等级,幸运值,卓越属性|...;
    /// </summary>
    /// <param name="goodArrayStr"></param>
    /// <param name="isNeed">是否是需求道具：物品Id,总拥有数量,需求数量,绑定,强化程度,属性洗练等级,幸运值,卓越属性</param>
    /// <returns></returns>
    public static DictionaryView<int, GoodsData> ParseArray(string goodArrayStr, bool isNeed = false) {
        // Returns null for an empty string. Entries are split on '|' and empty entries are
        // skipped. When two entries share a GoodsID, the first is kept and later ones are dropped.
        if (string.IsNullOrEmpty(goodArrayStr)) {
            return null;
        }
        string[] goodList = goodArrayStr.Split('|');
        DictionaryView<int, GoodsData> gdList = null;
        if (goodList != null) {
            gdList = new DictionaryView<int, GoodsData>(goodList.Length);
            for (int i = 0; i < goodList.Length; i++) {
                if (goodList[i] != null && !string.IsNullOrEmpty(goodList[i])) {
                    GoodsData gd = Parse(goodList[i],isNeed);
                    if (gd != null && !gdList.ContainsKey(gd.GoodsID)) {
                        gdList.Add(gd.GoodsID, gd);
                    }
                }
            }
        }
        return gdList;
    }

    public static DictionaryView<int, GoodsData> ParseArray2(string GoodsListString, bool isNeed = false) {
        if (string.IsNullOrEmpty(GoodsListString)) {
            return null;
        }

        // Uses a different layout from Parse. Field 1 is the GoodsID, and fields 2 to 7 are count,
        // binding, forge level, append level, lucky and excellence, each clamped so negative
        // values become 0.
        DictionaryView<int, GoodsData> gdList = new DictionaryView<int, GoodsData>();
        string[] goodList = GoodsListString.Split('|');
        // Empty entries are not skipped: an empty segment gives a GoodsData with every field 0,
        // stored under key 0, or under a shifted key if 0 is already taken.
        for (int i = 0; i < goodList.Length; i++) {
            string good = goodList[i];
            string[] goods = good.Split(',');
            GoodsData gd = new GoodsData();
            

            
            if (goods.Length > 1) {
                int.TryParse(goods[1], out gd.GoodsID);
            }
            if (goods.Length > 2){
                if (isNeed) {
                    gd.GCount = GetTotalGoodsCountByID(gd.GoodsID);
                    int.TryParse(goods[2], out gd.NeedCount);
                    if (gd.NeedCount <= 0) {
                        gd.NeedCount = 0;
                    }
                } else {
                    int.TryParse(goods[2], out gd.GCount);
                    if (gd.GCount <= 0) {
                        gd.GCount = 0;
                    }
                }
            }
            if (goods.Length > 3){
                int.TryParse(goods[3], out gd.Binding);
                if (gd.Binding <= 0) {
                    gd.Binding = 0;
                }
            }
            if (goods.Length > 4){
                 int.TryParse(goods[4], out gd.Forge_level);
                if (gd.Forge_level <= 0) {
                    gd.Forge_level = 0;
                }
            }
            if (goods.Length > 5) {
                int.TryParse(goods[5], out gd.AppendPropLev);
                if (gd.AppendPropLev <= 0) {
                    gd.AppendPropLev = 0;
                }
            }
            if (goods.Length > 6){
                int.TryParse(goods[6], out gd.Lucky);
                if (gd.Lucky <= 0) {
                    gd.Lucky = 0;
                }
            }
            if (goods.Length > 7){
                int.TryParse(goods[7], out gd.ExcellenceInfo);
                if (gd.ExcellenceInfo <= 0) {
                    gd.ExcellenceInfo = 0;
                }
            }
            // Field 0 is read as the count only when there are at least eight fields, and it
            // overwrites whatever field 2 set, including the owned total under isNeed. For
            // example, "3,1001,9,1,5,0,0,0" yields GoodsID 1001 with GCount 3.
            if (goods.Length >= 8) {
                int.TryParse(goods[0], out gd.GCount);
            }

            

            // A repeated GoodsID is stored under GoodsID + 10 * i so both entries are kept. For
            // example, GoodsID 1001 at index 2 goes under key 1021, so such a key no longer equals
            // the item's GoodsID.
            if (!gdList.ContainsKey(gd.GoodsID)) {
                gdList.Add(gd.GoodsID, gd);
            } else {
                // 写错的议程数据配置 多写一个
                gdList.Add(gd.GoodsID + 10 * i, gd);
            }
        }
        return gdList;
    }        


    public static bool HasJingLianProperty(GoodsData goodData) {
        if (goodData != null) {
            // True only when Refining_Props exists and has at least one entry; a null item gives
            // false.
            return goodData.Refining_Props != null && goodData.Refining_Props.Count > 0;
        }
        return false;
    }
    /// <summary>
    /// 细胞解锁属性是否有出现衣橱物品
    /// </summary>
    public static bool IsJingLianYiChu(GoodsData from, GoodsData to) {
        // Collects the property keys listed in the JinBiShuXing of the source item's JingLian
        // config, taking the first comma field of each ';' entry. For example, "101,5;102,3" gives
        // keys 101 and 102.
        GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(from.GoodsID);
        JingLianShuXingVO jingLianShuXingVo = JingLianShuXingVO.GetJingLianShuXingVO(goodVo.JingLianID);
        string[] jingmaiStrs = jingLianShuXingVo.JinBiShuXing.Split(';');
        Dictionary<long, double> jingMaiDatas = new Dictionary<long, double>();
        for (int i = 0; i < jingmaiStrs.Length; i++) {
            jingMaiDatas.Add(long.Parse(jingmaiStrs[i].Split(',')[0]), 0);
        }
        // Returns true as soon as one property unlocked on from has a value above the limit that
        // JingLianLogic reports for that property on to. Properties that from has not unlocked are
        // ignored.
        foreach (var item in jingMaiDatas) {
            double newValue = 0;
            if (from.Refining_Props.TryGetValue(item.Key,out newValue)) { //这个属性有解锁
                float upperLimit = JingLianLogic.GetPropUpperLimit(to, item.Key);
                if (newValue > upperLimit) {
                    return true;
                }
            }
        }

        return false;
    }

    public static int GetGoodGCount(int goodsId)
    {
        // Adds up GCount over every stack that GetGoodsDataListByID returns for this ID; a null or
        // empty result gives 0.
        List<GoodsData> goodsDatas = GetGoodsDataListByID(goodsId);
        if (goodsDatas == null || goodsDatas.Count <= 0)
            return 0;

        int totalGCount = 0;

        for (int i = 0; i < goodsDatas.Count; i++)
        {
            totalGCount += goodsDatas[i].GCount;
        }

        return totalGCount;
    }

    /// <summary>
    /// 判断是否属于天界
    /// </summary>
    public static bool IsAnglesWeapon(GoodVO gvo)
    {
        // A null input or a non-equipment item gives false. Equipment with JinJie above 0 is
        // accepted directly. Otherwise it is accepted only if some AnglesWeaponVO entry lists its
        // ID as AnglesWeaponID, which requires scanning that whole table.
        bool ret = false;
        if (gvo != null)
        {
            bool isEquip = IsEquip(gvo);
            if (isEquip)
            {
                bool result1 = (gvo.JinJie > 0);
                bool result2 = false;
                if (!result1)
                {
                    var data = ConfigVO<AnglesWeaponVO>.Instance.GetData();
                    foreach (var item in data)
                    {
                        if (item.Value.AnglesWeaponID == gvo.ID)
                        {
                            result2 = true;
                            break;
                        }
                    }

                    ret = result2;
                }
                else
                {
                    ret = result1;
                }
            }
        }
        return ret;
    }
}
