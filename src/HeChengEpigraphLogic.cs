/*
 * Specializes the equipment advance window for epigraphs. It supplies the window type, the layout
 * path and the advance command, and maps a goods item to its advance row through the epigraph
 * table.
 */
using Server.Data;
using AldaRix.UIEngine;

/// <summary>
/// 铭文进阶: 装备进阶的界面, 列出背包里能进阶的铭文(铭文表 JinJieID 为合成表的进阶行); 进阶按钮发 CMD_EPIGRAPH_ADVANCE (15145)
/// </summary>
public class HeChengEpigraphLogic : HeChengEquipLogic
{
    /// <summary>
    /// 铭文进阶 "角色ID:铭文DbID", 回复"结果(0成功):新铭文DbID"
    /// </summary>
    private const int CMD_EPIGRAPH_ADVANCE = 15145;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph;
    }

    protected override string UIPath()
    {
        return UIConst.UI_HECHENGEPIGRAPH_PATH;
    }

    protected override int JinJieCmd()
    {
        return CMD_EPIGRAPH_ADVANCE;
    }

    protected override int JinJieID(GoodsData goods)
    {
        EpigraphVO vo = EpigraphVO.GetEpigraphVOWithGoodsID(goods.GoodsID);
        // A goods ID with no epigraph row yields 0 instead of failing.
        return null != vo ? vo.JinJieID : 0;
    }

    /// <summary>
    /// 打开铭文合成, 放入 goods
    /// </summary>
    public static new void OpenHeChengEquip(GoodsData goods)
    {
        OpenWith(E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph, goods);
    }
}
