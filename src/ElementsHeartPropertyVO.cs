using Mellalia.Xml;

public class ElementsHeartPropertyVO : TableVO
{
    public string Property;
    public string PropertyID;
    public int ZhanLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Property", ref Property);
        xml.ParseStr("PropertyID", ref PropertyID);
        xml.ParseInt("ZhanLi", ref ZhanLi);
    }

    public static ElementsHeartPropertyVO GetDataByID(int id)
    {
        return ConfigVO<ElementsHeartPropertyVO>.Instance.GetData(id);
    }
}
