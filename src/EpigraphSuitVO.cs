/*
 * Parses inscription suit rows, each one piece-count tier of a suit giving one property, and
 * collects every tier of a given suit.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class EpigraphSuitVO : TableVO
{
    public string SuitName;
    public int SuitId;
    public int NeedNum;
    public int PropType;
    public int PropID;
    public double PropValue;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("SuitId", ref SuitId);
        xml.ParseStr("SuitName", ref SuitName);
        xml.ParseInt("NeedNum", ref NeedNum);
        xml.ParseInt("PropType", ref PropType);
        xml.ParseInt("PropID", ref PropID);
        // PropValue keeps its current value, 0 on a new row, when the attribute is absent.
        PropValue = xml.GetAttributeDouble("PropValue", PropValue);

        // SuitName holds localized display text from here on.
        SuitName = TMLocalization.Get(SuitName);
    }

    /// <summary>
    /// 铭文套装 suitID 的各行（按件数分档），按表里的顺序
    /// </summary>
    public static ListView<EpigraphSuitVO> GetEpigraphSuitVOWithSuitID(int suitID)
    {
        // A new list is built on each call, empty when no row has this suit ID.
        ListView<EpigraphSuitVO> list = new ListView<EpigraphSuitVO>();
        ListView<EpigraphSuitVO> dataList = ConfigVO<EpigraphSuitVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].SuitId == suitID)
            {
                list.Add(dataList[i]);
            }
        }

        return list;
    }
}
