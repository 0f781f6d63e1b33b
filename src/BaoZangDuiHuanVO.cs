/*
 * Treasure exchange config row. After the base fields it parses the '|'-separated LimitTime and
 * NeedJiFen columns into int arrays, reads the type, item and title, and replaces TypeTitle with
 * its localized text. The getters read one position of those arrays.
 */
using Mellalia.Xml;

public class BaoZangDuiHuanVO : TableVO
{
    public int BaoZangType;
    public string DuiHuanItem;
    public string TypeTitle;
    /// <summary>
    /// These arrays start empty, so the getters return 0 before CopyFrom has run.
    /// </summary>
    public int[] NeedJiFen = new int[0];
    public int[] LimitTime = new int[0];

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        LimitTime = XElementExtend.SplitToInts(xml.GetAttributeStr("LimitTime"), '|');
        NeedJiFen = XElementExtend.SplitToInts(xml.GetAttributeStr("NeedJiFen"), '|');
        xml.ParseInt("BaoZangType", ref BaoZangType);
        xml.ParseStr("DuiHuanItem", ref DuiHuanItem);
        xml.ParseStr("TypeTitle", ref TypeTitle);

        // From here on the field holds display text, not the localization key.
        TypeTitle = TMLocalization.Get(TypeTitle);
    }

    /// <summary>
    /// 第 tag 个兑换物品要的积分（NeedJiFen 列，与 DuiHuanItem 的顺序对应），没有时为 0
    /// </summary>
    public int GetJiFenByTag(int tag)
    {
        // With NeedJiFen "100|200", tag 1 gives 200, while tag 2 or -1 gives 0.
        return tag >= 0 && tag < NeedJiFen.Length ? NeedJiFen[tag] : 0;
    }

    /// <summary>
    /// 第 tag 个兑换物品的兑换次数上限（LimitTime 列），没有时为 0
    /// </summary>
    public int GetLimitTimeByTag(int tag)
    {
        return tag >= 0 && tag < LimitTime.Length ? LimitTime[tag] : 0;
    }
}
