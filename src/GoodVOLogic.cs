/*
 * Wraps ConfigVO<GoodVO> lookups by goods ID into getters. Each getter fetches the row and returns
 * one field, or a fixed fallback when the row is missing; the string getters also turn a null
 * field into the empty string.
 */
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 按物品 ID 查物品表的常用字段；表里没有这个物品时返回各自的空值
/// </summary>
public static class GoodVOLogic
{
    /// <summary>
    /// 物品分类，没有时为 -1
    /// </summary>
    public static int GetCategoriyByGoodsID(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null ? vo.Categoriy : -1;
    }

    /// <summary>
    /// Returns the same result as GetCategoriyByGoodsID under another name.
    /// </summary>
    public static int GetGoodsCatetoriy(int goodsID)
    {
        return GetCategoriyByGoodsID(goodsID);
    }

    /// <summary>
    /// 3D 模型资源名，没有时为空串
    /// </summary>
    public static string GetGoods3DResNameByID(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null && vo.ResName != null ? vo.ResName : string.Empty;
    }

    /// <summary>
    /// 武器的动作类型，没有时为 -1
    /// </summary>
    public static int GetGoodsActionNameByID(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null ? vo.ActionType : -1;
    }

    /// <summary>
    /// 名字颜色（如 "ffffff"），没有时为空串
    /// </summary>
    public static string GetGoodsColorString(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null && vo.GoodsColor != null ? vo.GoodsColor : string.Empty;
    }

    /// <summary>
    /// 装备基础属性，没有时为 null
    /// </summary>
    public static double[] GetGoodsEquipPropsDoubleList(int goodsID)
    {
        // Returns the row's own array, so changing its elements changes the table data for every
        // reader.
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null ? vo.EquipProps : null;
    }

    /// <summary>
    /// 一格的叠加上限，没有时为 0
    /// </summary>
    public static int GetGoodsGridNumByID(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        // A missing row gives 0 here, while NeedGridCount in GoodsManager uses 1 as the stack
        // limit in that case.
        return vo != null ? vo.GridNum : 0;
    }

    /// <summary>
    /// 当前语言的物品名，没有时为空串；color 时按品质颜色包起来
    /// </summary>
    public static string GetGoodsNameByID(int goodsID, bool color = false)
    {
        // A missing row or a null title gives the empty string, even when color is requested.
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (vo == null || vo.Title == null)
        {
            return string.Empty;
        }
        if (color)
        {
            // Colored names wrap the localized title with the row's GoodsColor through
            // Global.GetColorStringForNGUIText.
            return Global.GetColorStringForNGUIText(vo.GoodsColor, vo.Title);
        }
        return vo.Title;
    }

    /// <summary>
    /// 表里的中文原名，没有时为空串
    /// </summary>
    public static string GetGoodsNameZhByID(int goodsID)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        return vo != null && vo.TitleZh != null ? vo.TitleZh : string.Empty;
    }
}
