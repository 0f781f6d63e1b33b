/*
 * A config row read from XML. All text columns are kept as raw strings except Intro, and the two
 * int columns are parsed as numbers.
 */
using Mellalia.Xml;

public class LangHunYaoSaiVO : TableVO
{
    public string DropId;
    public string Intro;
    public int LingJingAward;
    public string MonstersID;
    public string NextTime;
    public string Site;
    public int YuanSuFenMo;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("DropId", ref DropId);
        xml.ParseStr("Intro", ref Intro);
        // Intro is read as a localization key and replaced by its translated text straight away,
        // so the field holds display text, not the key.
        Intro = TMLocalization.Get(Intro);
        xml.ParseStr("Site", ref Site);
        xml.ParseStr("MonstersID", ref MonstersID);
        xml.ParseInt("LingJingAward", ref LingJingAward);
        xml.ParseStr("NextTime", ref NextTime);
        xml.ParseInt("YuanSuFenMo", ref YuanSuFenMo);
    }
}
