/*
 * Fills in the shared HeChengEquipLogic window for this upgrade: the window type, the UI path, the
 * command number for the upgrade request and, for each item, the JinJie value from the goods
 * table. HandJinJie takes the server's result code. It either reloads the placed item by its DbID
 * or shows a failure hint with the code, and then it redraws the window.
 */
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 大天使合成: 装备进阶的界面, 列出背包里能进阶成大天使装备的(物品表 JinJie 为合成表的进阶行); 进阶按钮发 MUEQUIPUPGRADE (608),
/// 装备就地换成进阶成的
/// </summary>
public class DaTianShiLogic : HeChengEquipLogic
{
    /// <summary>
    /// 大天使进阶 "角色ID:装备DbID", 回复"结果(>=0成功):类型:装备DbID"
    /// </summary>
    private const int CMD_SPR_MUEQUIPUPGRADE = 608;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DaTianShi;
    }

    protected override string UIPath()
    {
        return UIConst.UI_DATIANSHI_PATH;
    }

    protected override int JinJieCmd()
    {
        return CMD_SPR_MUEQUIPUPGRADE;
    }

    protected override int JinJieID(GoodsData goods)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID);
        // Goods that are missing from the table yield 0.
        return null != vo ? vo.JinJie : 0;
    }

    /// <summary>
    /// 打开大天使进阶界面, 放入装备 equip
    /// </summary>
    public static void OpenDatianShi(GoodsData equip)
    {
        OpenWith(E_UIWindows_Type.E_UIWindows_DaTianShi, equip);
    }

    /// <summary>
    /// 进阶结果: 成功 (>= 0) 时放入的是进阶后的装备(同一DbID, 新数据已随背包发来), 失败时提示错误码
    /// </summary>
    public void HandJinJie(int ret)
    {
        if (ret >= 0)
        {
            // The item is looked up again by Id because the upgraded equipment keeps its DbID; if
            // it is not found, the slot becomes empty.
            m_CurGoods = m_CurGoods != null ? GoodsManager.GetGoodsDataByDbID(m_CurGoods.Id) : null;
        }
        else
        {
            // The code is appended to the text as it is; a result of -3 shows the localized
            // failure text followed by -3.
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + ret);
        }
        RefreshUI();
    }
}
