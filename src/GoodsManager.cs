/*
 * Manages the role's item list (Global.Data.roleData.GoodsDataList) together with the GoodVO
 * configuration table. The largest method compares a bag item's combat power with the gear it
 * would replace. It sets an up, down or GuiShu marker on the item's icon and returns the signed
 * difference, briefly rewriting the item's BagIndex to do so. The other methods remove items,
 * count used bag grids, and find items by database id, goods id or category. They also map
 * categories to localized names and decide whether an item may be used. Usage requirements are
 * parallel comma-separated type and value lists, checked pair by pair by IsRoleReachLimit and put
 * into words by GetEquipLimitString.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using AldaRix.Common;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using Server.Protocol;
using UnityEngine;
using System.Linq;

/// <summary>
/// 物品数据管理类
/// </summary>
public partial class GoodsManager
{
    /// <summary>
    /// 用来 设置物品的战力统计
    /// </summary>
    public static double SetEquipGoodsZhanLiStat(IGoodTipSender icon, GoodsData goodsData,bool isExceptQianghua = false,GoodVO gVO = null) 
    {
        // 比自己已穿戴的战力高
        double delt = 0;
        // A null item returns 0 and leaves any icon untouched.
        if (goodsData == null)
            return delt;
        // A GoodVO passed in by the caller skips the config lookup; otherwise it is fetched by
        // GoodsID, and an unknown id returns 0.
        GoodVO vo = gVO;
        if (vo == null)
        {
            vo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        }
        if (vo == null)
        {
            return delt;
        }
        int categoriy = vo.Categoriy;
        // Casting a null icon gives null, so every icon step below is guarded by a null check; a
        // non-null icon that is not a GoodsIcon makes this cast throw InvalidCastException.
        GoodsIcon gicon = (GoodsIcon)icon;
        // Only categories 0 to 32 are compared; any other category falls straight through to
        // return 0 and leaves the icon as it is.
        if (categoriy >= 0 && categoriy < 33) // 装备判断
        {
            string toType = vo.ToType;
            string toTypeProperty = vo.ToTypeProperty.ToString();
            string baoguo = vo.BaoguoID.ToString();
            // Requirements are checked without error hints, so a failed check returns 0 silently,
            // but only when the baoguo string is empty; a non-empty one lets the item continue.
            if (!CanUseGoodsByExtraTypeProperty(toType, toTypeProperty, false) && string.IsNullOrEmpty(baoguo))
            {
                // 条件不满足，只显示归属
                return delt;
            }

            // For an item meant for another occupation, the result is 0. When the config row is
            // found, the icon shows the 24x24 GuiShu marker at (28,-28) for categories 0 to 32
            // other than 7, 8, 9 and 10, and the marker is hidden for the rest.
            if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != vo.ToOccupation)
            {
                if (gicon != null)
                {
                    var v = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                    if (v != null)
                    {
                        var categoriy1 = v.Categoriy;
                        if (v != null && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != v.ToOccupation
                            && categoriy1 >= 0 && categoriy1 < 33 && categoriy1 != 9 && categoriy1 != 10 && categoriy1 != 7 && categoriy1 != 8)
                        {
                            gicon.ZhanLiSprite.gameObject.SetActive(true);
                            gicon.ZhanLiSprite.spriteName = "GuiShu";
                            gicon.ZhanLiSprite.width = 24;
                            gicon.ZhanLiSprite.height = 24;
                            gicon.ZhanLiSprite.transform.localPosition = new Vector3(28, -28, 0);
                        }
                        else
                        {
                            gicon.ZhanLiSprite.gameObject.SetActive(false);
                        }
                    }
                }
                return delt;
            }

            // A ToSex of -1 accepts either sex; any other mismatch with the role's sex returns 0.
            if (Global.Data.roleData.RoleSex != vo.ToSex && vo.ToSex != -1)
                return delt;
            double usedZhanLiMax = 0;
            int actionType = vo.ActionType;
            int handType = vo.HandType;
            List<GoodsData> list = null;
            // Categories 11 to 24 are weapons, looked up by category, action type and hand type;
            // every other category uses the list of equipment it could replace.
            if (categoriy >= 11 && categoriy <= 24)    // 武器
                list = Super.FindWuQi(categoriy, actionType, handType);
            else
                list = Super.FindEquip(categoriy);     // 可替换的装备列表
            double maxZhanLiVale = 0;
            GoodsData maxZhanLiValeGoods = null;
            // The loop keeps the weakest replaceable item. The first non-null item with a non-zero
            // value seeds the search. A later item is skipped when its GetGoodsDataZhanLi value is
            // above the current one; otherwise the smaller GetEquipZhanLi value and that item are
            // kept. Example: with powers 500 then 300, the seed is 500, then 300 is not above it,
            // so min(500,300)=300 and the second item becomes the target.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null) continue;
                if (maxZhanLiVale == 0)
                {
                    usedZhanLiMax = GetEquipZhanLi(list[i]);
                    maxZhanLiVale = usedZhanLiMax;
                    maxZhanLiValeGoods = list[i];
                }
                else
                {
                    if (maxZhanLiVale < GetGoodsDataZhanLi(list[i],true,1000,1000,null,true,null,isExceptQianghua))
                    {
                        continue;
                    }
                    usedZhanLiMax = Math.Min(maxZhanLiVale, GetEquipZhanLi(list[i]));
                    maxZhanLiVale = usedZhanLiMax;
                    maxZhanLiValeGoods = list[i];
                }
            }
            // GetEquipZhanLi is evaluated with the candidate borrowing the slot index it would
            // occupy, and the original BagIndex is put back right after, so the bag item keeps its
            // real position.
            int bagIndex = goodsData.BagIndex;
            if (maxZhanLiValeGoods != null)
            {
                goodsData.BagIndex = maxZhanLiValeGoods.BagIndex;
            }
            else if (handType == 0)
            {
                goodsData.BagIndex = 0;
            }
            else if (handType == 1)
            {
                goodsData.BagIndex = 1;
            }
            else
            {
                switch (actionType)
                {
                    case 2:
                    case 5:
                    case 3:
                        goodsData.BagIndex = 1;
                        break;
                    default:
                        goodsData.BagIndex = 1;
                        break;
                }

            }
            // The candidate's power is taken while it holds the borrowed slot index.
            double equipZhanLi = GetEquipZhanLi(goodsData);
            goodsData.BagIndex = bagIndex;
            // For rings, if either ring slot is empty the baseline drops to 0, so any ring with
            // positive power shows as an upgrade.
            if (categoriy == 6) // 双戒指
            {
                GoodsData uleftdata = Super.FindUsingEuip(categoriy, 0);
                GoodsData urightdata = Super.FindUsingEuip(categoriy, 1);
                if (uleftdata == null || urightdata == null)
                {
                    usedZhanLiMax = 0;
                }
            }
            else if (categoriy >= 11 && categoriy <= 24) // 左右手武器
            {
                // Slot 0 and slot 1 hold the currently worn left and right pieces for this
                // category, and they override the baseline from the search loop.
                GoodsData uleftdata = Super.FindUsingEuip(categoriy, 0);
                GoodsData urightdata = Super.FindUsingEuip(categoriy, 1);
                // A new two-handed weapon is compared with the weaker of the two worn pieces, and
                // with 0 if either hand is empty; example: left 400 and right 250 give a baseline
                // of 250.
                if (vo != null && vo.HandType == 2)//双手武器
                {
                    if (uleftdata != null)
                    {
                        usedZhanLiMax = GetEquipZhanLi(uleftdata);
                    }
                    else
                    {
                        usedZhanLiMax = 0;
                    }
                    if (urightdata != null)
                    {
                        double temp = GetEquipZhanLi(urightdata);
                        if (temp < usedZhanLiMax)
                            usedZhanLiMax = temp;
                    }
                    else
                    {
                        usedZhanLiMax = 0;
                    }
                }
                else if ((actionType == 1))
                {
                    if (vo != null)
                    {
                        if (vo.HandType == 0)
                        {
                            if (uleftdata != null)
                            {
                                usedZhanLiMax = GetEquipZhanLi(uleftdata);
                            }
                            else
                            {
                                usedZhanLiMax = 0;
                            }
                        }
                        else if (vo.HandType == 1)
                        {
                            if (urightdata != null)
                            {
                                usedZhanLiMax = GetEquipZhanLi(urightdata);
                            }
                            else
                            {
                                usedZhanLiMax = 0;
                            }
                        }
                    }
                }
                else if (actionType == 2 || IsShuanShou(categoriy, actionType))
                {
                    usedZhanLiMax = 0;
                    if (uleftdata != null)
                    {
                        usedZhanLiMax = GetEquipZhanLi(uleftdata);
                    }
                    if (urightdata != null)
                    {
                        usedZhanLiMax += GetEquipZhanLi(urightdata);
                    }
                }
                // If the worn right piece, or else the worn left one, has ActionType 2 in config,
                // its own power replaces whatever baseline was worked out above; the left piece is
                // checked only when the right slot is empty.
                if (urightdata != null)
                {
                    var gv = ConfigVO<GoodVO>.Instance.GetData(urightdata.GoodsID);
                    if (gv != null && gv.ActionType == 2)//双手
                    {
                        usedZhanLiMax = GetEquipZhanLi(urightdata);
                    }
                }
                else if (uleftdata != null)
                {
                    var gv = ConfigVO<GoodVO>.Instance.GetData(uleftdata.GoodsID);
                    if (gv != null && gv.ActionType == 2)//双手
                    {
                        usedZhanLiMax = GetEquipZhanLi(uleftdata);
                    }
                }
            }
            // The comparison truncates both values to int, so differences under one point count as
            // equal; example: 100.4 against 100.9 are both 100 and take the equal branch.
            if ((int)equipZhanLi > (int)usedZhanLiMax)
            {
                if (gicon != null)
                {
                    gicon.ZhanLiSprite.gameObject.SetActive(true);
                    gicon.ZhanLiSprite.spriteName = "up";
                    gicon.ZhanLiSprite.width = 16;
                    gicon.ZhanLiSprite.height = 16;
                }
                // The return value is signed, new minus baseline; example: 820.5 against 700
                // returns 120.5, while 650 against 700 returns -50.
                delt = equipZhanLi - usedZhanLiMax;
            }
            else if ((int)equipZhanLi < (int)usedZhanLiMax)
            {
                if (gicon != null)
                {
                    gicon.ZhanLiSprite.gameObject.SetActive(true);
                    gicon.ZhanLiSprite.spriteName = "down";
                    gicon.ZhanLiSprite.width = 16;
                    gicon.ZhanLiSprite.height = 16;
                }
                delt = equipZhanLi - usedZhanLiMax;
            }
            else
            {
                // On equal power the marker is reset: GuiShu for categories 0 to 32 other than 7
                // and 8 when the item is for another occupation, otherwise hidden.
                if (gicon != null)
                {
                    var v = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                    if (v != null)
                    {
                        var categoriy1 = v.Categoriy;
                        if (v != null && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != v.ToOccupation
                            && categoriy1 >= 0 && categoriy1 < 33 && categoriy1 != 7 && categoriy1 != 8)
                        {
                            gicon.ZhanLiSprite.gameObject.SetActive(true);
                            gicon.ZhanLiSprite.spriteName = "GuiShu";
                            gicon.ZhanLiSprite.width = 24;
                            gicon.ZhanLiSprite.height = 24;
                            gicon.ZhanLiSprite.transform.localPosition = new Vector3(28, -28, 0);
                        }
                        else
                        {
                            gicon.ZhanLiSprite.gameObject.SetActive(false);
                        }
                    }
                }
            }
            if (gicon != null)
            {
                // Whatever branch ran, the marker stays visible only for items with nIdentified
                // equal to 1; it never turns a hidden marker back on.
                gicon.ZhanLiSprite.gameObject.SetActive((goodsData.nIdentified == 1) && gicon.ZhanLiSprite.gameObject.activeSelf);//装备鉴定后，才显示
            }
        }
        return delt;
    }

    /// <summary>
    /// Removes the item by reference, raises OnGoodsRemove for listeners, refreshes the HunQi tip
    /// and the special pet data, and for experience items also calls RemoveExp with the item's
    /// database Id.
    /// </summary>
    public static void RemoveGoodsData(GoodsData goodsData)
    {
        if (Global.Data.roleData.GoodsDataList == null)
            return;
        Global.Data.roleData.GoodsDataList.Remove(goodsData);
        if (OnGoodsRemove != null)
        {
            OnGoodsRemove(goodsData);
        }
        ActivityTipManager.RefreshHunQiTip();
        PetDataController.RemoveSpecialPet(goodsData);

        if (IsExpQuan(goodsData.GoodsID))
            RemoveExp(goodsData.Id);
    }

    /// <summary>
    /// Removes only the first entry with this database id and refreshes the HunQi tip. Unlike the
    /// overload taking the item itself, it does not raise OnGoodsRemove or touch pet or experience
    /// data.
    /// </summary>
    public static void RemoveGoodsData(long id)
    {
        if (Global.Data.roleData.GoodsDataList == null)
            return;
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
        {
            if (id == Global.Data.roleData.GoodsDataList[i].Id)
            {
                Global.Data.roleData.GoodsDataList.RemoveAt(i);
                break;
            }
        }
        ActivityTipManager.RefreshHunQiTip();
    }

    /// <summary>
    /// 是否可以给新物品数据腾出内存
    /// </summary>
    /// <param name="newGoodsCount">希望新增数量</param>
    public static bool CanTakeNewGoodsByGridNum(int newGoodsCount)
    {
        // 物品列表中占用格子的总数（算仓库中带解封的物品）
        int gridUsed = GoodsManager.GetGoodsUsedGrid();
        // 物品或仓库总格子数
        int gridMax = GoodsManager.GetTotalMaxBagGridCount();
        // 判断
        return newGoodsCount + gridUsed <= gridMax;
    }

    /// <summary>
    /// 获取物品列表中占用格子的数量（算仓库中带解封的物品）
    /// </summary>
    public static int GetGoodsUsedGrid()
    {
        // A null item list counts as zero used grids.
        if (Global.Data.roleData.GoodsDataList == null)
            return 0;
        int count = 0;
        // Every entry with Using of 0 or below takes a grid, and worn items are not counted;
        // example: 40 entries with 6 worn gives 34.
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
        {
            // 算仓库，不算已穿戴
            if (Global.Data.roleData.GoodsDataList[i].Using <= 0)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Uses the first held item with this goods id only when its count is positive, its config
    /// UsingMode is positive and it is not cooling down. Returns true once ToUseGoods has been
    /// called, and false otherwise.
    /// </summary>
    public static bool UsingGoodsByID(int goodsID)
    {
        GoodsData goodsData = GetGoodsDataByID(goodsID);
        if (goodsData != null && goodsData.GCount > 0)
        {
            bool canuse = (GetGoodsUsingModeByGoodsID(goodsID) > 0);
            if (canuse && !GoodsCoolDown(goodsData.GoodsID))
            {
                ToUseGoods(goodsData, true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the item's position among the entries that are counted; with ignoreUsing true, worn
    /// items take no position. Example: [bag A, worn B, bag C] searching for C gives 1. A null or
    /// empty list gives -1.
    /// </summary>
    public static int GetGoodsDataIndexByDbID(long dbID, bool ignoreUsing = true)
    {
        if (Global.Data.roleData.GoodsDataList == null)
            return -1;
        int findIndex = -1;
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
        {
            if (ignoreUsing && Global.Data.roleData.GoodsDataList[i].Using > 0)
            {
                continue;
            }
            findIndex++;
            if (Global.Data.roleData.GoodsDataList[i].Id == dbID)
            {
                break;
            }
        }
        return findIndex;
    }

    /// <summary>
    /// Finds another item of the same config category as goodsID whose Using equals isusing,
    /// skipping the entry whose database id is dbID, and returns the first such item. An unknown
    /// goodsID or a null list gives null.
    /// </summary>
    public static GoodsData GetGoodsDataByType(long dbID, int goodsID, int isusing = 0)
    {
        if (Global.Data.roleData.GoodsDataList == null)
            return null;
        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (goodsVo == null)
        {
            return null;
        }
        int categoriy = goodsVo.Categoriy;
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
        {
            // 跳过自己
            if (Global.Data.roleData.GoodsDataList[i].Id == dbID)
                continue;
            if (isusing != Global.Data.roleData.GoodsDataList[i].Using)
                continue;
            // Entries whose goods id has no config row are skipped rather than ending the search.
            goodsVo = ConfigVO<GoodVO>.Instance.GetData(Global.Data.roleData.GoodsDataList[i].GoodsID);
            if (goodsVo == null)
                continue;
            int categoriy1 = goodsVo.Categoriy;
            if (categoriy != categoriy1)
                continue;
            // 找到了同类
            return Global.Data.roleData.GoodsDataList[i];
        }
        return null;
    }

    /// <summary>
    /// Unknown ids give the localized STR_Common_None text instead of null. With color set, the
    /// title is wrapped by GetColorStringForNGUIText using the config GoodsColor.
    /// </summary>
    public static string GetGoodsNameByID(int goodsId, bool color = false)
    {
        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsId);
        if (goodsVo == null)
        {
            return TMLocalization.Get("STR_Common_None");
        }
        if (color)
        {
            return Global.GetColorStringForNGUIText(goodsVo.GoodsColor, goodsVo.Title);
        }
        return goodsVo.Title;
    }

    public static string GetGoodsNameByCategory(int category)
    {
        // Checks are made in order, and the first match gives the localized name. Mount and
        // Fashion_Mount share one name, as do Wing and Fashion_Wing. Fashion weapons are grouped
        // by the IsFashionWeapon helpers into main-hand, two-handed and off-hand names.
        if (category == (int)ItemCategory.JIAN)
            return TMLocalization.Get("STR_JIAN2076");
        else if (category == (int)ItemCategory.FU)
            return TMLocalization.Get("STR_FU2077");
        else if (category == (int)ItemCategory.CHUI)
            return TMLocalization.Get("STR_CHUI2078");
        else if (category == (int)ItemCategory.GONG)
            return TMLocalization.Get("STR_GONG2079");
        else if (category == (int)ItemCategory.NU)
            return TMLocalization.Get("STR_NU2080");
        else if (category == (int)ItemCategory.MAO)
            return TMLocalization.Get("STR_MAO2081");
        else if (category == (int)ItemCategory.ZANG)
            return TMLocalization.Get("STR_ZHANG2082");
        else if (category == (int)ItemCategory.DUN)
            return TMLocalization.Get("STR_DUN2083");
        else if (category == (int)ItemCategory.DAO)
            return TMLocalization.Get("STR_DAO2084");
        else if (category == (int)ItemCategory.GUN)
            return TMLocalization.Get("STR_GUN2085");
        else if (category == (int)ItemCategory.SHAN)
            return TMLocalization.Get("STR_SHANZI2086");
        else if (category == (int)ItemCategory.TOUKUI)       // 头盔
            return TMLocalization.Get("STR_TOUKUI2087");
        else if (category == (int)ItemCategory.KAIJIA)       // 铠甲
            return TMLocalization.Get("STR_KAIJIA2088");
        else if (category == (int)ItemCategory.HUSHOU)       // 护手
            return TMLocalization.Get("STR_HUSHOU2089");
        else if (category == (int)ItemCategory.HUTUI)        // 护腿
            return TMLocalization.Get("STR_HUTUI2090");
        else if (category == (int)ItemCategory.XUEZI)        // 靴子
            return TMLocalization.Get("STR_XUEZI76");
        else if (category == (int)ItemCategory.XIANGLIAN)    // 项链
            return TMLocalization.Get("STR_XIANGLIAN2091");
        else if (category == (int)ItemCategory.JIEZHI)       // 戒指
            return TMLocalization.Get("STR_JIEZHI2092");
        else if (category == (int)ItemCategory.Mount || category == (int)ItemCategory.Fashion_Mount)       // 坐骑
            return TMLocalization.Get("STR_Mount");
        else if (category == (int)ItemCategory.Wing || category == (int)ItemCategory.Fashion_Wing)       // 翅膀
            return TMLocalization.Get("STR_Wings");
        else if (category == (int)ItemCategory.SHOUHUCHONGWU)
            return TMLocalization.Get("STR_SHOUHUCHONGWU2093");
        else if (category == (int)ItemCategory.GENSUICHONGWU)
            return TMLocalization.Get("STR_GENSUICHONGWU2094");
        else if (category == (int)ItemCategory.RENWUDAOJU)// 任务道具
            return TMLocalization.Get("STR_GUAJI_RenWuDaoJu");
        else if (category == (int)ItemCategory.QICHONGDAOJU)
            return TMLocalization.Get("STR_QICHONGDAOJU2095");
        else if (category == (int)ItemCategory.SHUJI)// 书籍
            return TMLocalization.Get("STR_SHUJI2096");
        else if (category == (int)ItemCategory.ZAWU)// 杂物
            return TMLocalization.Get("STR_ZAWU2097");
        else if (category == (int)ItemCategory.BAOSHI)// 宝石
            return TMLocalization.Get("STR_BAOSHI1195");
        else if (category == (int)ItemCategory.JUANZHOU)// 卷轴
            return TMLocalization.Get("STR_JUANZHOU2098");
        else if (category == (int)ItemCategory.CAILIAO)// 合成材料
            return TMLocalization.Get("STR_HECHENGCAILIAO2099");
        else if (category == (int)ItemCategory.HAOCAI)// 消耗材料
            return TMLocalization.Get("STR_XIAOHAOCAILIAO2100");
        else if (category == (int)ItemCategory.YAOPING)
            return TMLocalization.Get("STR_GUAJI_YaoPin");
        else if (category == (int)ItemCategory.GUOSHI)// 果实
            return TMLocalization.Get("STR_GUOSHI888");
        else if (category == (int)ItemCategory.ZENGYILEI)// 增益类
            return TMLocalization.Get("STR_ZENGYILEI2101");
        else if (category == (int)ItemCategory.BAOGUO)// 普通包裹
            return TMLocalization.Get("STR_PUTONGBAOGUO2102");
        else if (category == (int)ItemCategory.TICHENGBAOGUO)// 品质包裹
            return TMLocalization.Get("STR_SHENGJIBAOGUO2103");
        else if (category == (int)ItemCategory.JINBIBAO)// 金钱
            return TMLocalization.Get("STR_JINBIBAO2104");
        else if (category == (int)ItemCategory.BAOXIANGBAO)// 宝箱
            return TMLocalization.Get("STR_BAOXIANG2105");
        else if (category == 251)
            return TMLocalization.Get("STR_JINGMAI2106");
        else if (category == 252)
            return TMLocalization.Get("STR_WUXUE2107");
        else if (category == 253)
            return TMLocalization.Get("STR_MainUI_ChengJiu");
        else if (category == (int)ItemCategory.ZHAOCAIFU)
            return TMLocalization.Get("STR_ZHAOCAIFU2108");
        else if (category == (int)ItemCategory.RONGYAOHUTI)
            return TMLocalization.Get("STR_RONGYAOHUTI2109");
        else if (category == (int)ItemCategory.ZHANHUNHUTI)
            return TMLocalization.Get("STR_ZHANHUNHUTI2110");
        else if (category == (int)ItemCategory.ZHANQIHUTI)
            return TMLocalization.Get("STR_ZHANQIHUTI2111");
        else if (category == (int)ItemCategory.SHENGWUSUIPIAN)
            return TMLocalization.Get("STR_SHENGWUSUIPIAN2112");
        else if (IsFashionWeaponZhuShou(category))
            return TMLocalization.Get("STR_DANSHOUWUQI2676");
        else if (IsFashionWeaponShuangShou(category))
            return TMLocalization.Get("STR_SHUANGSHOUWUQI1322");
        else if (IsFashionWeaponFuShou(category))
            return TMLocalization.Get("STR_FUSHOUWUQI2677");
        else if (category == (int)ItemCategory.Fashion_Soul)
            return TMLocalization.Get("STR_HUNQI4935");
        else if (category == (int)ItemCategory.Fashion_Head)
            return TMLocalization.Get("STR_MAOZI4");
        else if (category == (int)ItemCategory.Fashion_Clothes)
            return TMLocalization.Get("STR_YIFU88");
        else if (category == (int)ItemCategory.Fashion_BodyDress)
            return TMLocalization.Get("STR_LIANTIFU90");
        // Any category not matched above gives an empty string, not null.
        return string.Empty;
    }

    /// <summary>
    /// Returns the first item in the given list whose config category equals categoriy and whose
    /// Using equals isusing; items without a config row are skipped, and a null list or no match
    /// gives null.
    /// </summary>
    public static GoodsData GetGoodsDataByCatetoriy(List<GoodsData> goodsDataList, int categoriy, int isusing = 0)
    {
        if (goodsDataList == null)
            return null;
        for (int i = 0; i < goodsDataList.Count; i++)
        {
            if (isusing != goodsDataList[i].Using)
                continue;
            GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsDataList[i].GoodsID);
            if (goodsVo == null) continue;
            int categoriy1 = goodsVo.Categoriy;
            if (categoriy != categoriy1)
                continue;
            return goodsDataList[i];
        }
        return null;
    }

    /// <summary>
    /// Collects, in list order, every item whose Using equals isusing and whose config category
    /// appears in the categoriy array. A null input list returns null, while no match returns an
    /// empty list.
    /// </summary>
    public static List<GoodsData> GetGoodsDataByCatetoriys(List<GoodsData> goodsDataList, int[] categoriy, int isusing = 0)
    {
        List<GoodsData> retList = new List<GoodsData>();
        if (goodsDataList == null)
            return null;
        for (int i = 0; i < goodsDataList.Count; i++)
        {
            if (isusing != goodsDataList[i].Using)
                continue;
            GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsDataList[i].GoodsID);
            if (goodsVo == null) continue;
            int categoriy1 = goodsVo.Categoriy;
            bool isFind = false;
            // The inner loop stops at the first matching category, so isFind is true exactly when
            // the item's category is somewhere in the array.
            for (int j = 0; j < categoriy.Length; j++)
            {
                if (categoriy1 != categoriy[j])
                {
                    isFind = false;
                }
                else
                {
                    isFind = true;
                    break;
                }
            }
            if (isFind)
            {
                retList.Add(goodsDataList[i]);
            }

        }
        return retList;
    }

    /// <summary>
    /// Unknown goods ids give a usage mode of 0, which UsingGoodsByID reads as not usable.
    /// </summary>
    public static int GetGoodsUsingModeByGoodsID(int goodsID)
    {
        int usingMode = 0;
        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (goodsVo == null)
        {
            return usingMode;
        }
        return goodsVo.UsingMode;
    }

    /// <summary>
    /// Equipment categories 0 to 32 and items with a positive GlUI are always directly usable.
    /// Anything else needs a positive UsingMode, and a refusal posts an error box naming the item
    /// only when errHint is set.
    /// </summary>
    public static bool CanDirectUseGoods(int goodsID, bool errHint = true)
    {
        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (goodsVo == null)
        {
            return false;
        }
        int categoriy = goodsVo.Categoriy;
        if (categoriy >= 0 && categoriy < 33)
            return true;
        int glUI = goodsVo.GlUI;
        if (glUI > 0)
            return true;        // 功能配置

        string title = goodsVo.Title;
        int usingMode = goodsVo.UsingMode;
        if (usingMode <= 0)
        {
            if (errHint)
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(TMLocalization.Get("STR_BUNENGBEIZHIJIESHI2113"), title));
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 扩展Item属性的判定，类型：等级、职业、声望、国家、门派、成就、特权等等
    /// </summary>
    public static bool CanUseGoodsByExtraTypeProperty(string toType, string toTypeProperty, bool errHint = true)
    {

        // A type list of "-1" or an empty string means no extra requirement.
        if ("-1" == toType || toType.Length <= 0)
        {
            return true;
        }
        string[] toTypes = toType.Split(',');
        string[] toTypePropertys = toTypeProperty.Split(',');
        // When the two lists have different lengths, the pairs cannot be matched, so the item is
        // treated as allowed.
        if (toTypes.Length != toTypePropertys.Length)
        {
            return true;
        }
        // Each type is paired with the value at the same position, and every pair must pass.
        // Example: types "A,B" with values "10,20" check A against 10 and then B against 20. The
        // first failure returns false, and with errHint set it first posts a message built by
        // GetEquipLimitString.
        for (int i = 0; i < toTypes.Length; i++)
        {
            string type = toTypes[i];
            string gateValue = toTypePropertys[i];

            if (!IsRoleReachLimit(type, gateValue))     // 满足条件, 未满足条件
            {
                if (errHint)
                {
                    GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, string.Format(TMLocalization.Get("STR_XUYAOCAINENGSHIYONG2114"), GetEquipLimitString(type, gateValue)));
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 判断角色是否达到限制条件
    /// </summary>
    public static bool IsRoleReachLimit(string type, string gateValue)
    {
        // The VIP requirement ignores the gate value and passes exactly when the role is VIP.
        if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.VIP))
        {
            return VipManager.IsVip();
        }

        int gateIntValue = Global.SafeConvertToInt32(gateValue);
        // roleValue starts one above the gate, so a type not listed below passes the final check;
        // each listed type replaces it with the role's real value.
        int roleValue = gateIntValue + 1;
        if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.JinMai))
        {
            roleValue = Global.GetRoleCommonUseParamsValue((int)CommonUseParam.JingMaiLv);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.MaxAttack))
        {
            roleValue = Global.GetMaxAttackV();
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.MaxDSAttack))
        {
            roleValue = Global.GetMaxDSAttackV();
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.MaxMAttack))
        {
            roleValue = Global.GetMaxMAttackV();
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.UseYuanBao))
        {
            roleValue = Global.Data.roleData.UserMoney;
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.AddIntoBH))
        {
            roleValue = Global.Data.roleData.Faction;
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.WuXue))
        {
            roleValue = Global.GetRoleCommonUseParamsValue((int)CommonUseParam.WushuLv);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.ChengJiu))
        {
            roleValue = Global.GetRoleCommonUseParamsValue((int)CommonUseParam.ChengjiuLv);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.ZhanHunLevel))
        {
            roleValue = Global.GetRoleCommonUseParamsValue((int)CommonUseParam.ZhanHunLv);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.RongYuLevel))
        {
            roleValue = Global.GetRoleCommonUseParamsValue((int)CommonUseParam.GlobalGrade);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.TaskLevel))
        {
            roleValue = Global.Data.roleData.CompletedMainTaskID;
        }
        // A negative role value counts as meeting the requirement.
        if (roleValue < 0)
        {
            return true;
        }
        // Otherwise the role must reach the gate; example: a gate of 30 with a ZhanHunLv value of
        // 25 fails, and a value of 30 passes.
        return roleValue >= gateIntValue;
    }


    /// <summary>
    /// Builds the localized text naming the requirement for one type and gate value pair, used by
    /// the error message in CanUseGoodsByExtraTypeProperty.
    /// </summary>
    public static string GetEquipLimitString(string type, string gateValue)
    {
        if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.VIP))
        {
            return TMLocalization.Get("STR_GUIZUTEQUAN246");
        }
        // The gate value is parsed once and fed into the template for the matching type; JinMai,
        // WuXue and ChengJiu show a looked-up name for that level instead of the number.
        int gateIntValue = Global.SafeConvertToInt32(gateValue);
        string text = string.Empty;

        if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.JinMai))
        {
            text = StringUtil.substitute(Global.GetLang("{0}"), Global.GetJingMaiNameNew(gateIntValue));
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.MaxAttack))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_ZUIDAWULIGONGJI2115"), gateIntValue);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.MaxDSAttack))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_ZUIDADAOSHUGONGJI2116"), gateIntValue);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.MaxMAttack))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_ZUIDAMOFAGONGJI2117"), gateIntValue);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.UseYuanBao))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_XIAOHAOZUANSHI2118"), gateIntValue);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.AddIntoBH))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_JIARUZHANMENGHOU2119"));
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.WuXue))
        {
            text = StringUtil.substitute(Global.GetLang("{0}"), Global.GetWuXueName(gateIntValue));
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.ChengJiu))
        {
            text = StringUtil.substitute(Global.GetLang("{0}"), Global.GetChengJiuName(gateIntValue));
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.ZhanHunLevel))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_JIZHANHUN2120"), gateIntValue);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.RongYuLevel))
        {
            text = StringUtil.substitute(TMLocalization.Get("STR_JIRONGYAO2121"), gateIntValue);
        }
        else if (StringUtil.isEqualIgnoreCase(type, EquipRequirementTypes.TaskLevel))
        {
            // For TaskLevel, the gate value is a task id; its title is shown only when the task
            // table contains it, and otherwise the text stays empty.
            DictionaryView<int, TaskVO> taskDict = ConfigVO<TaskVO>.Instance.GetData();
            if (taskDict.ContainsKey(gateIntValue))
            {
                text = StringUtil.substitute(TMLocalization.Get("STR_RENWUWANCHENG2122"), taskDict[gateIntValue].Title);
            }
        }
        // Types not matched above return an empty string.
        return text;
    }
}
