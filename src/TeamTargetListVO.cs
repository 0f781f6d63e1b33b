/*
 * One team target row read from XML, plus linear lookups by type and by group; TeamUIManager
 * builds its grouped target list from these rows.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class TeamTargetListVO : TableVO
{
    public string Data;
    public int Group;
    public string Level;
    public string Name;
    public string NameStr;
    public string NameWithoutParam;
    public int type;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Data", ref Data);
        xml.ParseInt("Group", ref Group);
        xml.ParseStr("Level", ref Level);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("NameStr", ref NameStr);
        xml.ParseStr("NameWithoutParam", ref NameWithoutParam);
        xml.ParseInt("type", ref type);

        // Name, NameStr and NameWithoutParam become localized text, while Data and Level stay raw
        // so they can be split into dungeon IDs and level ranges elsewhere.
        Name = TMLocalization.Get(Name);
        NameStr = TMLocalization.Get(NameStr);
        NameWithoutParam = TMLocalization.Get(NameWithoutParam);
    }

    /// <summary>
    /// 组队目标 type 的一行，没有时为 null
    /// </summary>
    public static TeamTargetListVO GetDataByType(int targetType)
    {
        ListView<TeamTargetListVO> dataList = ConfigVO<TeamTargetListVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Returns the first row with this type in table order; later rows with the same type
            // are never returned.
            if (dataList[i].type == targetType)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 目标组 group 的第一行（组名所在的一行），没有时为 null
    /// </summary>
    public static TeamTargetListVO GetParentDataByGroupID(int group)
    {
        // The group head is simply the first row in table order with this Group value, so the
        // table must list it before the group's other rows.
        ListView<TeamTargetListVO> dataList = ConfigVO<TeamTargetListVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].Group == group)
            {
                return dataList[i];
            }
        }

        return null;
    }
}
