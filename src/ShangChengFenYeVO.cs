/*
 * Table row for one mall page (FenYeID, a localized Name and TabID) parsed from XML. Its static
 * helpers read the list loaded into ConfigVO<ShangChengFenYeVO>.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ShangChengFenYeVO : TableVO
{
    public int FenYeID;
    public string Name;
    public int TabID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("FenYeID", ref FenYeID);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("TabID", ref TabID);

        // Runs after parsing, so Name ends up holding TMLocalization's result rather than the raw
        // attribute.
        Name = TMLocalization.Get(Name);
    }

    /// <summary>
    /// 商城的全部分页，按表里的顺序
    /// </summary>
    public static ListView<ShangChengFenYeVO> GetAllFenYeData()
    {
        return ConfigVO<ShangChengFenYeVO>.Instance.GetDataList();
    }

    /// <summary>
    /// 分页号为 value 的一行，没有时为 null（value 是页签号而不是分页号时）
    /// </summary>
    public static ShangChengFenYeVO GetFenYeVoByValue(int value)
    {
        ListView<ShangChengFenYeVO> dataList = ConfigVO<ShangChengFenYeVO>.Instance.GetDataList();
        // Linear scan by FenYeID rather than a GetData lookup; it returns the first row, in list
        // order, that matches.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].FenYeID == value)
            {
                return dataList[i];
            }
        }

        return null;
    }
}
