/*
 * A row of the dungeon map table: experience, gold and other rewards, first-clear rewards, and
 * goods id strings. Each is read from the XML attribute of the same name after the base fields.
 */
using Mellalia.Xml;

public class FubenMapVO : TableVO
{
    public int Experienceaward;
    public int FirstExp;
    public int FirstGold;
    public string FirstGoodsID;
    public string GoodsIDs;
    public int LingLiAward;
    public int Lingwen;
    public int Moneyaward;
    public int ZhanGongaward;

    public override void CopyFrom(XElement xml)
    {
        // base.CopyFrom runs first so the shared table fields are filled before these.
        base.CopyFrom(xml);
        xml.ParseInt("Experienceaward", ref Experienceaward);
        xml.ParseInt("FirstExp", ref FirstExp);
        xml.ParseInt("FirstGold", ref FirstGold);
        xml.ParseStr("FirstGoodsID", ref FirstGoodsID);
        xml.ParseStr("GoodsIDs", ref GoodsIDs);
        xml.ParseInt("LingLiAward", ref LingLiAward);
        xml.ParseInt("Lingwen", ref Lingwen);
        xml.ParseInt("Moneyaward", ref Moneyaward);
        xml.ParseInt("ZhanGongaward", ref ZhanGongaward);
    }
}
