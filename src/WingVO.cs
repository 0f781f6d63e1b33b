using Mellalia.Xml;

public class WingVO : TableVO
{
    public string Name;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        Name = TMLocalization.Get(Name);
    }
}
