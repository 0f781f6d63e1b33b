/*
 * Table row that adds one text column, Property, to the base columns.
 */
using Mellalia.Xml;

public class RandomPropertyVO : TableVO
{
    public string Property;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Property", ref Property);
    }
}
