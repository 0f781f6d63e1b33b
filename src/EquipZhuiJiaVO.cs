/*
 * One row of the equipment append table. It keeps the inheritance cost as the raw attribute
 * string, and rows are fetched with the append level as the table key.
 */
using Mellalia.Xml;

public class EquipZhuiJiaVO : TableVO
{
    public string InheritanceCost;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("InheritanceCost", ref InheritanceCost);
    }

    /// <summary>
    /// 追加等级 level 的一行，没有时为 null
    /// </summary>
    public static EquipZhuiJiaVO GetEquipZhuiJiaVO(int level)
    {
        return ConfigVO<EquipZhuiJiaVO>.Instance.GetData(level);
    }
}
