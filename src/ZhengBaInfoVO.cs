/*
 * A config row with five integer settings read from XML. GetFirstVO picks a row by its position in
 * the loaded list, not by its ID.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ZhengBaInfoVO : TableVO
{
    public int Max_people;
    public int Mount_id;
    public int Target_time;
    public int TitleIdBaZhu;
    public int TitleIdGuiZu;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Max_people", ref Max_people);
        xml.ParseInt("Mount_id", ref Mount_id);
        xml.ParseInt("Target_time", ref Target_time);
        xml.ParseInt("TitleIdBaZhu", ref TitleIdBaZhu);
        xml.ParseInt("TitleIdGuiZu", ref TitleIdGuiZu);
    }

    /// <summary>
    /// 表里的第一行，表为空时为 null
    /// </summary>
    public static ZhengBaInfoVO GetFirstVO()
    {
        ListView<ZhengBaInfoVO> dataList = ConfigVO<ZhengBaInfoVO>.Instance.GetDataList();
        return dataList.Count > 0 ? dataList[0] : null;
    }
}
