/*
 * Reads one table row: the base TableVO fields, then two integer columns from the same XML
 * element.
 */
using Mellalia.Xml;

public class SystemOpenVO : TableVO
{
    public int TimeParameters;
    public int TriggerCondition;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("TimeParameters", ref TimeParameters);
        xml.ParseInt("TriggerCondition", ref TriggerCondition);
    }
}
