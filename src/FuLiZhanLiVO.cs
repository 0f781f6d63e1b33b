using Mellalia.Xml;

public class FuLiZhanLiVO : TableVO
{
    public int needZhanli;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("needZhanli", ref needZhanli);
    }
}
