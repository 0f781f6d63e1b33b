/*
 * Config row with a TaskNum column.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class AnnouncedVO : TableVO
{
    public int TaskNum;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("TaskNum", ref TaskNum);
    }

    public static List<AnnouncedVO> GetAllData()
    {
        // GetAllData copies every loaded row into a new List, so callers can add or remove entries
        // without changing the config's ListView.
        List<AnnouncedVO> list = new List<AnnouncedVO>();
        ListView<AnnouncedVO> dataList = ConfigVO<AnnouncedVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            list.Add(dataList[i]);
        }

        return list;
    }
}
