/*
 * Table row that reads a Name column and replaces it with its localized text. GetEnumrator walks
 * all loaded rows.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class MergeActivityTabVO : TableVO
{
    public string Name;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);

        Name = TMLocalization.Get(Name);
    }

    public static DictionaryView<int, MergeActivityTabVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<MergeActivityTabVO>.Instance.GetData().GetEnumerator();
    }
}
