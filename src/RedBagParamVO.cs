/*
 * Table row that adds one integer column, Params, to the base columns.
 */
using Mellalia.Xml;

public class RedBagParamVO : TableVO
{
    public int Params;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Params", ref Params);
    }
}
