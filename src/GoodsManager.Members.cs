/*
 * Keeps the player's goods bookkeeping on the shared Global.Data role data. It covers lookups by
 * database ID or goods ID, counts, bag and sprite-warehouse space, adding goods, the
 * worn-equipment dictionaries, use and equip requests, and the inherit prompt on equipment swaps.
 * Items with Using above zero are worn and are left out of bag lookups and stacking. The worn
 * dictionaries live in Super.GData; the Get…List methods rebuild them, and
 * UpdateRoleUsingGoodsDataList patches them one item at a time, which AddGoodsData calls for worn
 * items. Equipping flows from ToUseGoods1 through HandleEquip, and SetChuanCheng's dialog also
 * ends in HandleEquip or HandleMountEquip when cancelled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// 物品管理: 背包查找与计数, 穿戴列表, 传承等
/// </summary>
public partial class GoodsManager
{
    /// <summary>
    /// 永久物品的开始/结束时间
    /// </summary>
    public const string ConstGoodsEndTime = "1900-01-01 12:00:00";

    /// <summary>
    /// 物品被移除时通知(背包提示等)
    /// </summary>
    public static event Action<GoodsData> OnGoodsRemove;

    /// <summary>
    /// 物品进入冷却时通知
    /// </summary>
    public static EventHandler NotifyGoodsAddCoolDown;

    // 物品的冷却
    private static Dictionary<int, CoolDownItem> GoodsCoolDownDict = new Dictionary<int, CoolDownItem>();

    // 战力系数(按职业), 第一次用时读取
    private static Dictionary<int, double> CombatForceInfoArr = null;

    // 系统参数里的特殊物品ID, 第一次用时读取
    private static int[] ShengyoufuGoodsIDs = null;
    private static int[] LuckyGoodsIDs = null;
    private static int[] ForgeGoodsIDs = null;

    // 有红点的经验券(存在本地)
    private static List<long> expList = new List<long>();

    // 身上外观效果失效的装备
    private static List<GoodsData> outEffectEquip = new List<GoodsData>();

    // 正在询问是否传承的消息框
    private static MsgBoxUILogic msgLogicParent = null;

    #region 查找 计数

    /// <summary>
    /// 在主角的物品里按DbID找
    /// </summary>
    public static GoodsData GetGoodsDataByDbID(long dbID)
    {
        return GetGoodsDataByDbID(dbID, null);
    }

    /// <summary>
    /// 在给定的物品列表里按DbID找, 列表为null时找主角的物品
    /// </summary>
    public static GoodsData GetGoodsDataByDbID(long dbID, List<GoodsData> goodsList)
    {
        // A null list means the player's own goods. If the role data is missing too, the lookup
        // returns null.
        if (null == goodsList)
        {
            goodsList = null != Global.Data.roleData ? Global.Data.roleData.GoodsDataList : null;
        }
        if (null == goodsList)
        {
            return null;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (null != goodsList[i] && goodsList[i].Id == dbID)
            {
                return goodsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 背包里(没有穿戴的)第一个这种物品
    /// </summary>
    public static GoodsData GetGoodsDataByID(int goodsID)
    {
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (null == goodsList)
        {
            return null;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            // Using above zero means the item is worn, so worn pieces of the same goods ID are
            // never returned here.
            if (null != goodsList[i] && goodsList[i].GoodsID == goodsID && goodsList[i].Using <= 0)
            {
                return goodsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 背包里(没有穿戴的)所有这种物品
    /// </summary>
    public static List<GoodsData> GetGoodsDataListByID(int goodsID)
    {
        // Always returns a list, empty when nothing matches, so callers can loop over it without a
        // null check.
        List<GoodsData> result = new List<GoodsData>();
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (null == goodsList)
        {
            return result;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (null != goodsList[i] && goodsList[i].GoodsID == goodsID && goodsList[i].Using <= 0)
            {
                result.Add(goodsList[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// 奖励物品的文字: "名字x数量", 空格分隔; 没有时为空串
    /// </summary>
    public static string GetGoodsListText(List<GoodsData> goodsList)
    {
        StringBuilder text = new StringBuilder();
        // A null list yields an empty string. Example: goods A with GCount 3, then B with GCount
        // 1, give "Ax3 Bx1", with names from GetGoodsNameByID.
        for (int i = 0; goodsList != null && i < goodsList.Count; i++)
        {
            if (goodsList[i] != null)
            {
                text.Append(text.Length > 0 ? " " : string.Empty).Append(GetGoodsNameByID(goodsList[i].GoodsID)).Append("x").Append(goodsList[i].GCount);
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// 背包里这种物品的数量(不算已经过期的)
    /// </summary>
    public static int GetTotalGoodsCountByID(int goodsID)
    {
        int count = 0;
        List<GoodsData> list = GetGoodsDataListByID(goodsID);
        for (int i = 0; i < list.Count; i++)
        {
            // Expired stacks are skipped through IsGoodsTimeOver; the IngnoreTime variant below
            // adds every stack.
            if (!IsGoodsTimeOver(list[i]))
            {
                count += list[i].GCount;
            }
        }
        return count;
    }

    /// <summary>
    /// 背包里这种物品的数量(过期的也算)
    /// </summary>
    public static int GetTotalGoodsCountByIDIngnoreTime(int goodsID)
    {
        int count = 0;
        List<GoodsData> list = GetGoodsDataListByID(goodsID);
        for (int i = 0; i < list.Count; i++)
        {
            count += list[i].GCount;
        }
        return count;
    }

    /// <summary>
    /// 物品的ID, 找不到时-1
    /// </summary>
    public static int GetGoodsIdByDbID(long dbID)
    {
        GoodsData goodsData = GetGoodsDataByDbID(dbID);
        return null != goodsData ? goodsData.GoodsID : -1;
    }

    /// <summary>
    /// 背包里第一个这种物品的DbID, 没有时-1
    /// </summary>
    public static long GetGoodsID(int goodsID)
    {
        GoodsData goodsData = GetGoodsDataByID(goodsID);
        return null != goodsData ? goodsData.Id : -1;
    }

    /// <summary>
    /// 背包里某类物品
    /// </summary>
    public static List<GoodsData> GetGoodsListByCategory(ItemCategories category)
    {
        List<GoodsData> result = new List<GoodsData>();
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (null == goodsList)
        {
            return result;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            // Worn items are skipped before the table lookup. Items whose ID has no table row
            // never match any category.
            if (null == goodsList[i] || goodsList[i].Using > 0)
            {
                continue;
            }
            GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsList[i].GoodsID);
            if (null != goodVO && goodVO.Categoriy == (int)category)
            {
                result.Add(goodsList[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// 背包里某类物品的数量
    /// </summary>
    public static int GetGoodsCountByCategory(ItemCategories category)
    {
        int count = 0;
        List<GoodsData> list = GetGoodsListByCategory(category);
        for (int i = 0; i < list.Count; i++)
        {
            count += list[i].GCount;
        }
        return count;
    }

    /// <summary>
    /// 装备的孔: 孔位到孔的值 (Jewellist是"值|值|...", 小于10为空孔的颜色, 否则为镶着的宝石的DbID)
    /// </summary>
    public static Dictionary<int, long> GetBaoShiInfo(GoodsData goodsData)
    {
        Dictionary<int, long> result = new Dictionary<int, long>();
        if (null == goodsData || string.IsNullOrEmpty(goodsData.Jewellist))
        {
            return result;
        }
        // Keys are positions in the split string, so an entry that fails to parse is dropped and
        // leaves a gap. Example: "3|x|10023" gives {0: 3, 2: 10023}.
        string[] items = goodsData.Jewellist.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            long value;
            if (long.TryParse(items[i], out value))
            {
                result[i] = value;
            }
        }
        return result;
    }

    #endregion

    #region 背包格子

    /// <summary>
    /// 背包的总格子数(已开的)
    /// </summary>
    public static int GetTotalMaxBagGridCount()
    {
        return null != Global.Data.roleData ? Global.Data.roleData.BagNum : 0;
    }

    /// <summary>
    /// 背包剩余的格子
    /// </summary>
    public static int LastBagCount()
    {
        // GetGoodsUsedGrid is subtracted from the opened grid count and the result is clamped at
        // 0, so an overfull bag reads as 0 free grids, never a negative number.
        return Math.Max(0, GetTotalMaxBagGridCount() - GetGoodsUsedGrid());
    }

    public static int GetBaoGuoSpaceCount()
    {
        return LastBagCount();
    }

    public static bool IsBagFull()
    {
        // Full means no free grid, whether or not new goods could still stack onto existing ones;
        // CanAddGoods handles stacking.
        return LastBagCount() <= 0;
    }

    /// <summary>
    /// 精灵仓库还能不能放下count个
    /// </summary>
    public static bool IsJingLingCangKuAvailable(int count)
    {
        // A null list counts as 0 used grids, and each list entry counts as one used grid.
        int used = null != Global.Data.JingLingGoodsDataList ? Global.Data.JingLingGoodsDataList.Count : 0;
        return used + count <= Global.MaxJingLingGridNum;
    }

    /// <summary>
    /// 能否放进这些物品: 能叠加到背包里同样物品上的不占新格子
    /// </summary>
    public static bool CanAddGoods(int goodsID, int count, int binding, string endTime)
    {
        // Example: 5 free grids and a NeedGridCount of 3 allow the add. The stacking check uses
        // the binding and end time the new goods will have.
        return NeedGridCount(goodsID, count, binding, endTime, Global.Data.roleData.GoodsDataList) <= LastBagCount();
    }

    /// <summary>
    /// 宠物之心放在精灵仓库里
    /// </summary>
    public static bool CanAddGoodsPetHeart(int goodsID, int count, int binding, string endTime)
    {
        // Uses the same stacking rule, but counts against the sprite warehouse list and its limit
        // instead of the bag.
        int needGrid = NeedGridCount(goodsID, count, binding, endTime, Global.Data.JingLingGoodsDataList);
        return IsJingLingCangKuAvailable(needGrid);
    }

    /// <summary>
    /// 一组物品放进背包要的格子是否够, addGrid是额外空出来的格子
    /// </summary>
    static bool CanAddGoodsList(List<GoodsData> goodsList, bool petHeart, int addGrid)
    {
        if (null == goodsList)
        {
            return true;
        }
        int needGrid = 0;
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (null != goodsList[i])
            {
                // Each entry is measured on its own against the current list, and the grid counts
                // are summed.
                needGrid += NeedGridCount(goodsList[i].GoodsID, goodsList[i].GCount, goodsList[i].Binding, goodsList[i].Endtime, petHeart ? Global.Data.JingLingGoodsDataList : Global.Data.roleData.GoodsDataList);
            }
        }
        if (petHeart)
        {
            // addGrid is subtracted from the need here and added to the free count below; both are
            // forms of the same allowance.
            return IsJingLingCangKuAvailable(needGrid - addGrid);
        }
        return needGrid <= LastBagCount() + addGrid;
    }

    /// <summary>
    /// 放进count个物品要的新格子: 先叠到同样(同ID, 同绑定, 同到期)的物品上
    /// </summary>
    private static int NeedGridCount(int goodsID, int count, int binding, string endTime, List<GoodsData> goodsList)
    {
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        // A missing row, or a GridNum of 0 or 1, means one item per grid.
        int gridNum = (null != goodVO && goodVO.GridNum > 1) ? goodVO.GridNum : 1;
        if (gridNum > 1 && null != goodsList)
        {
            for (int i = 0; i < goodsList.Count && count > 0; i++)
            {
                GoodsData gd = goodsList[i];
                // Only unworn stacks with the same ID, binding and end time, and with room left,
                // absorb items. End times are compared as exact strings.
                if (null != gd && gd.Using <= 0 && gd.GoodsID == goodsID && gd.Binding == binding && gd.Endtime == endTime && gd.GCount < gridNum)
                {
                    // count can go negative when the room exceeds the need, and that reads as 0
                    // grids below.
                    count -= gridNum - gd.GCount;
                }
            }
        }
        if (count <= 0)
        {
            return 0;
        }
        // Ceiling division of what is left. Example: GridNum 99, one stack holding 90 and count
        // 20: room 9 leaves 11, and (11 + 98) / 99 = 1 grid. Count 250 with no stacks gives 348 /
        // 99 = 3 grids.
        return (count + gridNum - 1) / gridNum;
    }

    #endregion

    #region 增加 穿戴

    /// <summary>
    /// 加一个物品到主角的物品里; notify时是新得到的物品, 刷新背包的提示
    /// </summary>
    public static void AddGoodsData(GoodsData goodsData, bool notify = true)
    {
        if (null == goodsData)
        {
            return;
        }
        // The list is created on demand, so the first goods can be added to a role that had none.
        if (null == Global.Data.roleData.GoodsDataList)
        {
            Global.Data.roleData.GoodsDataList = new List<GoodsData>();
        }
        Global.Data.roleData.GoodsDataList.Add(goodsData);
        // Worn goods also go straight into the matching worn dictionary, so it stays in step with
        // the list without a full rebuild.
        if (goodsData.Using > 0)
        {
            UpdateRoleUsingGoodsDataList(goodsData);
        }
        // The hint queue check runs only for notify calls, and only when that window logic exists.
        if (notify)
        {
            HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (null != hintQueue)
            {
                hintQueue.CheckBagItemChange();
            }
        }
    }

    /// <summary>
    /// 主角身上穿戴的装备(不含坐骑装备), 重新从物品里整理
    /// </summary>
    public static Dictionary<long, GoodsData> GetUsingGoodsDataList()
    {
        // The shared dictionary is cleared and refilled in place, so references to it held
        // elsewhere see the new content. Duplicate Ids keep the last entry.
        Dictionary<long, GoodsData> dict = Super.GData.RoleUsingGoodsDataList;
        dict.Clear();
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (null != goodsList)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (null != goodsList[i] && goodsList[i].Using > 0 && !EquipManager.IsMountEquip(goodsList[i]))
                {
                    dict[goodsList[i].Id] = goodsList[i];
                }
            }
        }
        return dict;
    }

    /// <summary>
    /// 主角身上的坐骑装备, 重新从物品里整理
    /// </summary>
    public static Dictionary<long, GoodsData> GetMountUsingGoodsDataList()
    {
        // Same rebuild as above, restricted to mount equipment and written into its own shared
        // dictionary.
        Dictionary<long, GoodsData> dict = Super.GData.MountUsingGoodsDataList;
        dict.Clear();
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (null != goodsList)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (null != goodsList[i] && goodsList[i].Using > 0 && EquipManager.IsMountEquip(goodsList[i]))
                {
                    dict[goodsList[i].Id] = goodsList[i];
                }
            }
        }
        return dict;
    }

    /// <summary>
    /// 正在查看的其他角色身上穿戴的装备
    /// </summary>
    public static Dictionary<long, GoodsData> GetOtherUsingGoodsDataList()
    {
        // Built fresh on each call, unlike the player's dictionaries. It includes mount equipment,
        // since no mount filter is applied.
        Dictionary<long, GoodsData> dict = new Dictionary<long, GoodsData>();
        RoleData other = Global.Data.OtherRoleData;
        if (null == other || null == other.GoodsDataList)
        {
            return dict;
        }
        for (int i = 0; i < other.GoodsDataList.Count; i++)
        {
            if (null != other.GoodsDataList[i] && other.GoodsDataList[i].Using > 0)
            {
                dict[other.GoodsDataList[i].Id] = other.GoodsDataList[i];
            }
        }
        return dict;
    }

    /// <summary>
    /// 一件装备穿上或脱下后更新穿戴列表
    /// </summary>
    public static void UpdateRoleUsingGoodsDataList(GoodsData goodsData)
    {
        if (null == goodsData)
        {
            return;
        }
        // The dictionary is chosen by EquipManager.IsMountEquip, so this path never puts an item
        // into both the worn and the mount dictionaries.
        Dictionary<long, GoodsData> dict = EquipManager.IsMountEquip(goodsData) ? Super.GData.MountUsingGoodsDataList : Super.GData.RoleUsingGoodsDataList;
        // Using above zero adds or replaces the entry under its Id. Otherwise the entry is
        // removed, and Remove does nothing when the Id is absent.
        if (goodsData.Using > 0)
        {
            dict[goodsData.Id] = goodsData;
        }
        else
        {
            dict.Remove(goodsData.Id);
        }
    }

    public static void UpdateMountUsingGoodsDataList(GoodsData goodsData)
    {
        UpdateRoleUsingGoodsDataList(goodsData);
    }

    /// <summary>
    /// 按DbID使用一个物品
    /// </summary>
    public static void ToUseGoodsDBId(long dbID, bool needCheck)
    {
        GoodsData goodsData = GetGoodsDataByDbID(dbID);
        if (null != goodsData)
        {
            ToUseGoods(goodsData, needCheck, false, null);
        }
    }

    /// <summary>
    /// 真正使用物品: 装备穿上; 其他物品检查冷却和互斥效果后发给服务器
    /// </summary>
    static void ToUseGoods1(GoodsData goodsData, bool needCheck, bool isBatchUse, Action<bool> action)
    {
        // 装备: 职业, 等级等不够时提示; 够时换下同一部位(武器按手)身上的再穿上
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        // Equipment returns inside this branch, so the cooldown and buffer checks below apply only
        // to non-equipment goods.
        if (IsEquip(goodVO))
        {
            if (!CanUseGoods(goodsData.GoodsID))
            {
                if (null != action)
                {
                    action(false);
                }
                return;
            }
            // Categoriy 11 to 24 selects the weapon search by category, action type and hand type.
            // Any other equipment category searches by category alone.
            List<GoodsData> unloadList = goodVO.Categoriy >= 11 && goodVO.Categoriy <= 24 ? Super.FindWuQi(goodVO.Categoriy, goodVO.ActionType, goodVO.HandType) : Super.FindEquip(goodVO.Categoriy);
            HandleEquip(goodsData, unloadList);
            if (null != action)
            {
                action(true);
            }
            return;
        }
        // With needCheck false, both the cooldown check and the buffer check are skipped.
        if (needCheck && GoodsCoolDown(goodsData.GoodsID))
        {
            if (null != action)
            {
                action(false);
            }
            return;
        }
        if (needCheck && !CheckBuffer(goodsData))
        {
            if (null != action)
            {
                action(false);
            }
            return;
        }
        // A batch use of a stack sends its whole GCount in one request. Otherwise one item of this
        // stack is used by its DbID.
        if (isBatchUse && goodsData.GCount > 1)
        {
            GameInstance.Game.SpriteUseMultiGoods(goodsData.GoodsID, goodsData.GCount);
        }
        else
        {
            GameInstance.Game.SpriteUseGoods(goodsData.Id, goodsData.GoodsID, 1);
        }
        // The cooldown starts as soon as the request is sent, before any server reply.
        // action(true) reports only that the request went out.
        AddGoodsCoolDown(goodsData.GoodsID);
        if (null != action)
        {
            action(true);
        }
    }

    /// <summary>
    /// 脱下身上的装备, 放回背包(格子由服务器选)
    /// </summary>
    public static void ToUnloadEquip(GoodsData goodsData)
    {
        // Unworn goods and goods without a table row are ignored. -1 is passed as the target grid,
        // where HandleEquip passes the incoming piece's BagIndex.
        GoodVO goodVO = null != goodsData ? ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID) : null;
        if (null != goodVO && goodsData.Using > 0)
        {
            UnloadEquip(goodsData, -1, goodVO.Categoriy);
        }
    }

    /// <summary>
    /// 穿上装备: 先脱下要替换的, 再穿上
    /// </summary>
    static void HandleEquip(GoodsData loadData, List<GoodsData> unloadList)
    {
        if (null == loadData)
        {
            return;
        }
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(loadData.GoodsID);
        if (null == goodVO)
        {
            return;
        }
        if (null != unloadList)
        {
            // All replaced pieces are unloaded before LoadEquip, each given the bag index of the
            // incoming piece. Pieces no longer worn are skipped.
            for (int i = 0; i < unloadList.Count; i++)
            {
                if (null != unloadList[i] && unloadList[i].Using > 0)
                {
                    UnloadEquip(unloadList[i], loadData.BagIndex, goodVO.Categoriy);
                }
            }
        }
        LoadEquip(loadData, goodVO.Categoriy, goodVO.HandType);
    }

    #endregion

    #region 传承

    /// <summary>
    /// 换装备时可以传承的内容
    /// </summary>
    static Inherit_Type GetInheritType(bool canLevelUp, bool canAppendPropertyLevelUp, bool hasJingLianPro, bool hasBaoShi, bool hasJueXing)
    {
        // Each true flag ORs its Inherit_Type value into one combined mask. With no flags the
        // result is 0 cast to Inherit_Type.
        int type = 0;
        if (canLevelUp)
        {
            type |= (int)Inherit_Type.QiangHua;
        }
        if (canAppendPropertyLevelUp)
        {
            type |= (int)Inherit_Type.ZhuiJia;
        }
        if (hasJingLianPro)
        {
            type |= (int)Inherit_Type.JingLian;
        }
        if (hasBaoShi)
        {
            type |= (int)Inherit_Type.Gem;
        }
        if (hasJueXing)
        {
            type |= (int)Inherit_Type.JueXing;
        }
        return (Inherit_Type)type;
    }

    /// <summary>
    /// 询问是否传承的文字: 列出可以传承的内容
    /// </summary>
    static string ChuanChengHintStr(bool canLevelUp, bool canAppendPropertyLevelUp, bool hasJingLianPro, bool hasBaoShi, bool hasJueXing)
    {
        // Parts are added in the same order as the flags. The localized prefix is followed by the
        // parts joined with commas, so no flags give the prefix alone.
        List<string> parts = new List<string>();
        if (canLevelUp)
        {
            parts.Add(TMLocalization.Get("STR_ZHUANGBEIQIANGHUADENGJI6301"));
        }
        if (canAppendPropertyLevelUp)
        {
            parts.Add(TMLocalization.Get("STR_ZHUANGBEIZHUIJIADENGJI6303"));
        }
        if (hasJingLianPro)
        {
            parts.Add(TMLocalization.Get("STR_JINGLIAN526"));
        }
        if (hasBaoShi)
        {
            parts.Add(TMLocalization.Get("STR_BAOSHI1195"));
        }
        if (hasJueXing)
        {
            parts.Add(TMLocalization.Get("STR_JUEXING555"));
        }
        StringBuilder builder = new StringBuilder(TMLocalization.Get("STR_SHIFOUCHUANCHENGZHUANGBEI6307"));
        builder.Append(string.Join(",", parts.ToArray()));
        return builder.ToString();
    }

    /// <summary>
    /// 弹出是否传承的消息框: 确定时传承再穿上(HandleChuanChen), 取消时直接穿上
    /// </summary>
    static void SetChuanCheng(GoodsData loadData, GoodsData curData, List<GoodsData> unloadList, string hintStr, Inherit_Type inherit, bool isMount)
    {
        // OK hands control to HandleChuanChen with no arguments. Cancel equips without inheriting,
        // through HandleMountEquip for mounts and HandleEquip otherwise.
        MsgBoxUILogic msgBox = DalbeNo.MessageBox(hintStr,
            delegate(GameObject ok)
            {
                HandleChuanChen();
            },
            delegate(GameObject cancel)
            {
                if (isMount)
                {
                    HandleMountEquip(loadData, curData);
                }
                else
                {
                    HandleEquip(loadData, unloadList);
                }
            });
        // Without a box nothing is stored, and msgLogicParent keeps its previous value.
        if (null == msgBox)
        {
            return;
        }
        // The swap data and inherit type are stored on the box itself, and the box is kept in
        // msgLogicParent; RadioIndex starts at 0.
        msgBox.gd = curData;
        msgBox.loadGd = loadData;
        msgBox.curUnloadDataList = unloadList;
        msgBox.chuanChenType = inherit;
        msgBox.isMountChuanCheng = isMount;
        msgBox.RadioIndex = 0;
        msgLogicParent = msgBox;
    }

    #endregion
}
