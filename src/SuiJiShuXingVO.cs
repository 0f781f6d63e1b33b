/*
 * A table row with a Property string and a Zhanli number read from XML, plus a lookup of a row by
 * ID in the shared config table.
 */
using Mellalia.Xml;

public class SuiJiShuXingVO : TableVO
{
    public string Property;
    public double Zhanli;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        Zhanli = xml.GetAttributeDouble("Zhanli", Zhanli);
        xml.ParseStr("Property", ref Property);

    }

    public static SuiJiShuXingVO GetDataByID(int id)
    {
        return ConfigVO<SuiJiShuXingVO>.Instance.GetData(id);
    }
}
