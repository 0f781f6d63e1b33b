/*
 * Reads one row from XML, keeping Award as raw text and StarRank and EndRank as integers.
 * GetAllData returns every loaded row.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class DuanWeiPaiHangVO : TableVO
{
    public string Award;
    public int EndRank;
    public int StarRank;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Award", ref Award);
        xml.ParseInt("EndRank", ref EndRank);
        xml.ParseInt("StarRank", ref StarRank);
    }

    public static ListView<DuanWeiPaiHangVO> GetAllData()
    {
        return ConfigVO<DuanWeiPaiHangVO>.Instance.GetDataList();
    }
}
