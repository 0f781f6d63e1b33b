/*
 * A config row with five integer columns read straight from XML. GetAllData returns the whole list
 * that ConfigVO holds for this table, unfiltered.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ZhanMengJuanXianVO : TableVO
{
    public int NeedBangJin;
    public int NeedBangZuan;
    public int Times;
    public int ZhanGong;
    public int ZhanMengZiJin;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("NeedBangJin", ref NeedBangJin);
        xml.ParseInt("NeedBangZuan", ref NeedBangZuan);
        xml.ParseInt("Times", ref Times);
        xml.ParseInt("ZhanGong", ref ZhanGong);
        xml.ParseInt("ZhanMengZiJin", ref ZhanMengZiJin);
    }

    public static ListView<ZhanMengJuanXianVO> GetAllData()
    {
        return ConfigVO<ZhanMengJuanXianVO>.Instance.GetDataList();
    }
}
