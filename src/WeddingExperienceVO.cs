/*
 * Configuration row read from XML, holding exp, a level range from minlvl to maxlvl, and a type.
 * GetEnumrator walks every loaded row through the shared ConfigVO instance.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class WeddingExperienceVO : TableVO
{
    public int exp;
    public int maxlvl;
    public int minlvl;
    public int type;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("exp", ref exp);
        xml.ParseInt("maxlvl", ref maxlvl);
        xml.ParseInt("minlvl", ref minlvl);
        xml.ParseInt("type", ref type);
    }

    public static DictionaryView<int, WeddingExperienceVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<WeddingExperienceVO>.Instance.GetData().GetEnumerator();
    }
}
