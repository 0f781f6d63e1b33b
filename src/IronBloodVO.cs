/*
 * Table row whose NewPlayerTask flag is true for any nonzero attribute and false when the
 * attribute is missing; ZhanLiLimit stays a raw string.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class IronBloodVO : TableVO
{
    public bool NewPlayerTask;
    public string ZhanLiLimit;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        NewPlayerTask = xml.GetAttributeInt("NewPlayerTask", 0) != 0;
        xml.ParseStr("ZhanLiLimit", ref ZhanLiLimit);
    }

    /// <summary>
    /// Walks every loaded row, keyed by its int id.
    /// </summary>
    public static DictionaryView<int, IronBloodVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<IronBloodVO>.Instance.GetData().GetEnumerator();
    }
}
