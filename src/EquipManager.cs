/*
 * Static helpers that compute equipment values from GoodsData items and the GoodVO, QiangHuaVO,
 * EquipZhuiJiaVO and EquipJueXingVO tables. They test mount equipment by category and turn
 * excellence attributes and rebirth count into stat rates. They also price sales as a per-item
 * value times count, read system parameters and scan worn equipment from Global.Data for
 * durability. None of them keeps state; the worn list is rebuilt from the role's goods list on
 * every use.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Server.Data;

/// <summary>
/// 装备的计算: 坐骑装备的判断, 强化 / 转生 / 卓越属性的加成, 卖给商店的价格, 追加等级上限, 损坏的装备
/// </summary>
public class EquipManager
{
    /// <summary>
    /// 特殊物品的编号
    /// </summary>
    public enum GodEquipType
    {
        /// <summary>
        /// Members take values from 0 in the order listed, so inserting one shifts every later
        /// value.
        /// </summary>
        CanZhizhuang,
        GuiHuo,
        JianMang,
        MiQiu,
        Exp_1Year,
        Exp_3Year,
        Exp_5Year,
        Exp_8Year,
        Exp_12Year,
        Exp_15Year,
    }

    /// <summary>
    /// 坐骑装备的物品类别范围
    /// </summary>
    private const int MOUNT_EQUIP_CATEGORY_MIN = 60;
    /// <summary>
    /// Categories 60 through 65, inclusive, count as mount equipment.
    /// </summary>
    private const int MOUNT_EQUIP_CATEGORY_MAX = 65;

    /// <summary>
    /// 每条卓越属性给基础属性的加成
    /// </summary>
    private const double ZHUOYUE_ADD_RATE = 0.02;

    /// <summary>
    /// 每转生一次给攻击 / 防御的加成
    /// </summary>
    private const double ZHUANSHENG_ATTACK_RATE = 0.05;
    private const double ZHUANSHENG_DEFENSE_RATE = 0.05;

    /// <summary>
    /// 装备耐久的上限
    /// </summary>
    private const int MAX_STRONG = 100;

    #region 坐骑装备

    public static bool IsMountEquip(int categoriy)
    {
        return categoriy >= MOUNT_EQUIP_CATEGORY_MIN && categoriy <= MOUNT_EQUIP_CATEGORY_MAX;
    }

    public static bool IsMountEquip(GoodVO vo)
    {
        return vo != null && IsMountEquip(vo.Categoriy);
    }

    public static bool IsMountEquip(GoodsData goods)
    {
        // Null goods and a goods ID with no GoodVO row both give false.
        return goods != null && IsMountEquip(ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID));
    }

    #endregion

    #region 属性加成

    /// <summary>
    /// 卓越属性的条数
    /// </summary>
    /// <summary>
    /// 卓越属性表里的属性个数
    /// </summary>
    public static int GetZhuoyueAttributeCount(Dictionary<long, double> excellenceDic)
    {
        return excellenceDic != null ? excellenceDic.Count : 0;
    }

    public static int GetZhuoyueAttributeCount(GoodsData goods)
    {
        if (goods == null)
        {
            return 0;
        }
        // A non-empty ExcellenceDic gives the count directly; otherwise the set bits of
        // ExcellenceInfo are counted.
        if (goods.ExcellenceDic != null && goods.ExcellenceDic.Count > 0)
        {
            return goods.ExcellenceDic.Count;
        }
        int count = 0;
        int bits = goods.ExcellenceInfo;
        while (bits != 0)
        {
            count += bits & 1;
            // Shifting as unsigned pulls in zeros, so a negative mask still reaches 0 and its sign
            // bit is counted. For example, 0b1011 gives 3.
            bits = (int)((uint)bits >> 1);
        }
        return count;
    }

    /// <summary>
    /// 卓越属性给基础属性的加成比例
    /// </summary>
    public static double GetZhuoYueAddRates(GoodsData goods)
    {
        // Three excellence attributes give 3 × 0.02 = 0.06.
        return GetZhuoyueAttributeCount(goods) * ZHUOYUE_ADD_RATE;
    }

    /// <summary>
    /// 转生给攻击的加成比例
    /// </summary>
    public static double GetZhuoYueAddAttackRates(GoodsData goods)
    {
        // Linear in ChangeLifeLevForEquip: a value of 3 gives 0.15.
        return goods != null ? goods.ChangeLifeLevForEquip * ZHUANSHENG_ATTACK_RATE : 0;
    }

    /// <summary>
    /// 转生给防御的加成比例
    /// </summary>
    public static double GetZhuoYueAddDefenseRates(GoodsData goods)
    {
        return goods != null ? goods.ChangeLifeLevForEquip * ZHUANSHENG_DEFENSE_RATE : 0;
    }

    /// <summary>
    /// 转生给属性 propIndex 加的基础值
    /// </summary>
    public static double GetEquipZhuanshengAddBaseValue(GoodsData goods, int propIndex)
    {
        if (goods == null)
        {
            return 0;
        }
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID);
        if (vo == null || vo.EquipProps == null || propIndex < 0 || propIndex >= vo.EquipProps.Length)
        {
            return 0;
        }
        // Indices 4 and 6 take the defense rate and every other index takes the attack rate. With
        // ChangeLifeLevForEquip 2 and EquipProps[1] 300, index 1 gives 300 × 0.10 = 30.
        double rate = (propIndex == 4 || propIndex == 6) ? GetZhuoYueAddDefenseRates(goods) : GetZhuoYueAddAttackRates(goods);
        return vo.EquipProps[propIndex] * rate;
    }

    /// <summary>
    /// 强化给属性的加成比例 (QiangHuaVO 的 ID 为强化等级, QiangHua 为比例); 看别人的装备时强化等级不超过 maxForgeLevel
    /// </summary>
    public static double GetEquipForgeAddBaseValue(GoodsData goods, int propIndex, bool isSelf, int maxForgeLevel)
    {
        if (goods == null || goods.Forge_level <= 0)
        {
            return 0;
        }
        // Another player's item is capped at maxForgeLevel, so Forge_level 12 with a cap of 10
        // reads the row for 10.
        int level = isSelf ? goods.Forge_level : System.Math.Min(goods.Forge_level, maxForgeLevel);
        QiangHuaVO vo = ConfigVO<QiangHuaVO>.Instance.GetData(level);
        if (vo == null || string.IsNullOrEmpty(vo.QiangHua))
        {
            return 0;
        }
        // The string is split on ',' and '|', and only the first number is used; text that doesn't
        // parse gives 0.
        string[] values = vo.QiangHua.Split(',', '|');
        double rate;
        return double.TryParse(values[0], out rate) ? rate : 0;
    }

    #endregion

    #region 价格

    /// <summary>
    /// 卖给商店的金币
    /// </summary>
    public static int GetGoodsSaleToNpcPrice(GoodsData goods)
    {
        GoodVO vo = goods != null ? ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID) : null;
        // A count of 0 or less is priced as one item: PriceTwo 50 gives 200 with GCount 4 and 50
        // with GCount 0.
        return vo != null ? vo.PriceTwo * System.Math.Max(1, goods.GCount) : 0;
    }

    /// <summary>
    /// 卖给商店得的积分 (猎杀积分)
    /// </summary>
    public static int GetGoodsSaleToNpJiFen(GoodsData goods)
    {
        GoodVO vo = goods != null ? ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID) : null;
        // Same count rule as the coin price, applied to LieShaPrice.
        return vo != null ? vo.LieShaPrice * System.Math.Max(1, goods.GCount) : 0;
    }

    /// <summary>
    /// 卖给商店得的再造点 (战功兑换)
    /// </summary>
    public static int GetGoodsSaleToNpcZaizao(GoodsData goods)
    {
        GoodVO vo = goods != null ? ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID) : null;
        // Same count rule, applied to ZhanGongDuiHuan.
        return vo != null ? vo.ZhanGongDuiHuan * System.Math.Max(1, goods.GCount) : 0;
    }

    #endregion

    /// <summary>
    /// 追加等级的上限 (EquipZhuiJiaVO 的最大等级)
    /// </summary>
    public static int GetMaxZhuijiaLevelByGoodsData(GoodsData goods)
    {
        int maxLevel = 0;
        ListView<EquipZhuiJiaVO> list = ConfigVO<EquipZhuiJiaVO>.Instance.GetDataList();
        // Finds the largest row ID in EquipZhuiJiaVO by scanning every row; 0 when the table is
        // empty.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ID > maxLevel)
            {
                maxLevel = list[i].ID;
            }
        }
        return maxLevel;
    }

    /// <summary>
    /// Buff 物品: 种类 kind (PropBufferKindTypes) 第 index 级的物品编号 (系统参数 BufferGoodsIDs{kind} "编号,编号,…"), 没有时为 -1
    /// </summary>
    public static int GetBufferGoodsID(int kind, int index)
    {
        // The parameter name is the prefix followed by the kind, so kind 2 reads BufferGoodsIDs2.
        // A missing value, a negative index or an index past the end of the list gives -1.
        string ids = ConfigSystemParam.GetSystemParamByName("BufferGoodsIDs" + kind, true);
        if (string.IsNullOrEmpty(ids) || index < 0)
        {
            return -1;
        }
        string[] list = ids.Split(',');
        return index < list.Length ? Global.SafeConvertToInt32(list[index]) : -1;
    }

    /// <summary>
    /// 装备的觉醒条件: 觉醒等级要求的神格等级已达到
    /// </summary>
    public static bool IsCanUseJueXing(GoodsData goods)
    {
        if (goods == null || goods.EquipAwakeLevel <= 0)
        {
            // Items with no awakening pass, and so do levels with no EquipJueXingVO row.
            return true;
        }
        EquipJueXingVO vo = EquipJueXingVO.GetDataByID(goods.EquipAwakeLevel);
        return vo == null || Global.Data.roleData.GodHeadLevel >= vo.ShenGeLimit;
    }

    /// <summary>
    /// 身上耐久为 0 的装备, 没有时为 null
    /// </summary>
    public static GoodsData GetAnyBrokenEquip()
    {
        List<GoodsData> list = UsingEquips;
        for (int i = 0; i < list.Count; i++)
        {
            // Returns the first worn item, in goods-list order, whose Strong is 0 or below.
            if (list[i].Strong <= 0)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 身上有耐久不满的装备
    /// </summary>
    public static bool IsAnyEquipNeedMend()
    {
        List<GoodsData> list = UsingEquips;
        for (int i = 0; i < list.Count; i++)
        {
            // Any worn item below the cap of 100 counts, broken ones included.
            if (list[i].Strong < MAX_STRONG)
            {
                return true;
            }
        }
        return false;
    }

    private static List<GoodsData> UsingEquips
    {
        get
        {
            // A new list is built on each access, empty when the role data or its goods list is
            // missing.
            List<GoodsData> result = new List<GoodsData>();
            if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.GoodsDataList == null)
            {
                return result;
            }
            List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
            for (int i = 0; i < goodsList.Count; i++)
            {
                // An item counts as worn when Using is above 0 and GoodsManager.IsEquip accepts
                // its goods ID.
                if (goodsList[i].Using > 0 && GoodsManager.IsEquip(goodsList[i].GoodsID))
                {
                    result.Add(goodsList[i]);
                }
            }
            return result;
        }
    }
}
