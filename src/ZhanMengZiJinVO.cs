/*
 * A config row with GoodsID kept as a raw string and an integer NeedZiJin. GetAllData returns
 * every row of the table.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ZhanMengZiJinVO : TableVO
{
    public string GoodsID;
    public int NeedZiJin;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("GoodsID", ref GoodsID);
        xml.ParseInt("NeedZiJin", ref NeedZiJin);
    }

    public static ListView<ZhanMengZiJinVO> GetAllData()
    {
        return ConfigVO<ZhanMengZiJinVO>.Instance.GetDataList();
    }
}
