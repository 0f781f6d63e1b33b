/*
 * Config row carrying ZhanLiLimit as a string, plus an enumerator over every loaded row of this
 * type keyed by int ID.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class BingHuoVO : TableVO
{
    public string ZhanLiLimit;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("ZhanLiLimit", ref ZhanLiLimit);
    }

    public static DictionaryView<int, BingHuoVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<BingHuoVO>.Instance.GetData().GetEnumerator();
    }
}
