/*
 * A territory config row read from XML, holding texture names, map level and a UI position.
 * NameTextShow is replaced by its localized text right after parsing. Static helpers look up this
 * table, and also the separate ZhengBaInfoVO table keyed by the same territory ID.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ShenYuanZhengBaVO : TableVO
{
    public string BgTextureName;
    public int MapLevel;
    public string NameBgTextureName;
    public string NameTextShow;
    public string NameTextureName;
    public int UiX;
    public int UiY;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("BgTextureName", ref BgTextureName);
        xml.ParseInt("MapLevel", ref MapLevel);
        xml.ParseStr("NameBgTextureName", ref NameBgTextureName);
        xml.ParseStr("NameTextShow", ref NameTextShow);
        xml.ParseStr("NameTextureName", ref NameTextureName);
        xml.ParseInt("UiX", ref UiX);
        xml.ParseInt("UiY", ref UiY);

        // Localized once at load, so after CopyFrom NameTextShow holds display text rather than a
        // key.
        NameTextShow = TMLocalization.Get(NameTextShow);
    }

    public static ShenYuanZhengBaVO GetDataByID(int id)
    {
        return ConfigVO<ShenYuanZhengBaVO>.Instance.GetData(id);
    }

    public static DictionaryView<int, ShenYuanZhengBaVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<ShenYuanZhengBaVO>.Instance.GetData().GetEnumerator();
    }

    /// <summary>
    /// 领地 lingDiID 的争霸设置（ZhengBaInfoVO，按领地 ID），没有时为 null
    /// </summary>
    public static ZhengBaInfoVO GetZhengBaInfoVOByID(int lingDiID)
    {
        return ConfigVO<ZhengBaInfoVO>.Instance.GetData(lingDiID);
    }
}
