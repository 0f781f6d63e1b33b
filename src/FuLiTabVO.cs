/*
 * A row of the FuLiTabVO table for a welfare-panel tab, holding its switch, group, localized name,
 * recommend flag and red-dot index, plus a lookup of a tab's TipIndex by id.
 */
using Mellalia.Xml;

public class FuLiTabVO : TableVO
{
    public int Switch;
    public int group;
    public string name;
    public bool recommand;
    public int TipIndex;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("TipIndex", ref TipIndex);
        xml.ParseInt("Switch", ref Switch);
        xml.ParseInt("group", ref group);
        xml.ParseStr("name", ref name);
        // recommand is true for any nonzero value and false when the attribute is 0 or absent
        // (default 0).
        recommand = xml.GetAttributeInt("recommand", 0) != 0;

        // name holds the localization key only until here; afterwards it holds the localized text.
        name = TMLocalization.Get(name);
    }

    /// <summary>
    /// 页签所属的活动界面
    /// </summary>
    public enum TYPE_FULITAB
    {
        FULI,
        HEFU,
    }

    /// <summary>
    /// 页签 id 的红点（TipIndex 列）
    /// </summary>
    public static int GetAvtivityTipIndex(int id)
    {
        FuLiTabVO vo = ConfigVO<FuLiTabVO>.Instance.GetData(id);
        // An id with no row returns 0.
        return vo != null ? vo.TipIndex : 0;
    }
}
