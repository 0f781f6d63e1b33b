/*
 * Config row that keeps a pet group's required pet ids as a raw string.
 */
using Mellalia.Xml;

public class PetGroupPropertyVO : TableVO
{
    public string NeedPetID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("NeedPetID", ref NeedPetID);
    }
}
