/*
 * A table row with a quality number, PinZhi, and a Name that is stored already localized.
 */
using Mellalia.Xml;

public class GeRenYunShiVO : TableVO
{
    public string Name;
    public int PinZhi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("PinZhi", ref PinZhi);
        xml.ParseStr("Name", ref Name);

        Name = TMLocalization.Get(Name);
    }
}
