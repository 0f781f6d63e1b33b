/*
 * Config rows of Name and Value read from XML, with a static lookup by name.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class KFTaskConfigsVO : TableVO
{
    public string Name;
    public string Value;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Value", ref Value);
        xml.ParseStr("Name", ref Name);

    }

    /// <summary>
    /// 跨服任务参数（Name、Value 两列）的值，没有时为 "0"
    /// </summary>
    public static string GetParamsByName(string name)
    {
        // Scans in list order and returns the first match, so with duplicate names the earlier row
        // wins. An unknown name gives the string "0", not null.
        ListView<KFTaskConfigsVO> dataList = ConfigVO<KFTaskConfigsVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].Name == name)
            {
                return dataList[i].Value;
            }
        }

        return "0";
    }
}
