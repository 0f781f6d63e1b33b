/*
 * Reads the XiShu float from each row's XML, and GetAllData returns every row loaded into the
 * ConfigVO table.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class RongLianVO : TableVO
{
    public float XiShu;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseFloat("XiShu", ref XiShu);
    }

    public static ListView<RongLianVO> GetAllData()
    {
        return ConfigVO<RongLianVO>.Instance.GetDataList();
    }
}
