/*
 * Config row holding a single DisplayID read from XML.
 */
using Mellalia.Xml;

public class BuffEffectVO : TableVO
{
    public int DisplayID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("DisplayID", ref DisplayID);
    }
}
