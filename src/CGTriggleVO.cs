/*
 * Loads a row's ID and the CG code from its Client attribute.
 */
using Mellalia.Xml;

public class CGTriggleVO : TableVO
{   
    public string CgCode;

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseStr("Client", ref CgCode);
    }
}
