/*
 * Handles the server reply to equipment awakening, and decides whether an item's awakening can be
 * passed on and at what cost. The reply updates the awaken level of the matching bag item. The
 * inheritance checks read the item's EquipAwakeLevel, the EquipJueXingLimit system parameter and
 * the EquipJueXingVO row for that level.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// 装备觉醒：觉醒结果的处理与觉醒传承的判断
/// </summary>
public static class EquipAwakenData
{
    /// <summary>
    /// 觉醒结果 (15168): 结果:物品DbID:觉醒等级
    /// </summary>
    public static void CMD_EQUIPAWAKE_Respond(MUSocketConnectEventArgs e)
    {
        if (null == e.fields || e.fields.Length < 1)
        {
            return;
        }

        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Negative results are failures, shown with their code; 0 and above count as success.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI4589") + "(" + result + ")", 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        // A success reply with fewer than three fields changes nothing.
        if (e.fields.Length >= 3)
        {
            long dbId = Global.SafeConvertToInt64(e.fields[1]);
            int awakeLevel = Global.SafeConvertToInt32(e.fields[2]);
            GoodsManager.SetGoodsDataAwakenLevelInBag(dbId, awakeLevel);
        }
    }

    /// <summary>
    /// 装备有觉醒等级、且品阶不低于系统参数 EquipJueXingLimit 的第一个值时，觉醒可以传承
    /// </summary>
    public static bool IsCanChuanCheng(GoodsData gd)
    {
        if (null == gd || gd.EquipAwakeLevel <= 0)
        {
            return false;
        }

        int[] limit = ConfigSystemParam.GetSystemParamIntArrayByName("EquipJueXingLimit");
        // The quality check runs only when the parameter has at least two values. Otherwise, and
        // when the GoodVO row is missing, any awakened item qualifies.
        if (null != limit && limit.Length > 1)
        {
            GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            if (null != goodsVO && goodsVO.SuitID < limit[0])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 觉醒传承的花费（"货币类型,数量" 或 "数量"），取装备当前觉醒等级那一行的 ChuanChengCost 列
    /// </summary>
    public static string GetChuanChengCost(GoodsData gd)
    {
        if (null == gd)
        {
            return null;
        }

        EquipJueXingVO vo = EquipJueXingVO.GetDataByID(gd.EquipAwakeLevel);
        return null != vo ? vo.ChuanChengCost : null;
    }
}
