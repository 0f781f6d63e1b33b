/*
 * One row of the equipment suit table, read from XML attributes, plus a lookup that gathers every
 * row belonging to one suit group.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class EquipSuitVO : TableVO
{
    public int Count;
    public string Name;
    public string Property;
    public int SuitNameType;
    public int SuitGroup;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("SuitGroup", ref SuitGroup);
        xml.ParseInt("Count", ref Count);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("Property", ref Property);
        xml.ParseInt("SuitNameType", ref SuitNameType);

        // Name is replaced by its localized text, so the key read from the table is not kept on
        // the row.
        Name = TMLocalization.Get(Name);
    }

    /// <summary>
    /// 套装组 suitGroup 的各档（按件数从少到多，即表里的顺序）
    /// </summary>
    public static ListView<EquipSuitVO> GetEquipSuitList(int suitGroup)
    {
        ListView<EquipSuitVO> list = new ListView<EquipSuitVO>();
        ListView<EquipSuitVO> dataList = ConfigVO<EquipSuitVO>.Instance.GetDataList();
        // Scans the whole table on every call and returns a new list. An unknown group yields an
        // empty list, and matching rows keep the table's order.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].SuitGroup == suitGroup)
            {
                list.Add(dataList[i]);
            }
        }

        return list;
    }
}
