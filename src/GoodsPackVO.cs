/*
 * Loads a table row from XML: the base fields first, then the Item string.
 */
using Mellalia.Xml;

public class GoodsPackVO : TableVO
{
    public string Item;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Item", ref Item);
    }
}
