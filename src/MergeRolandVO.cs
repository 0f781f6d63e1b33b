using AldaRix.Common;
using Mellalia.Xml;

public class MergeRolandVO : TableVO
{

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

    }

    public static DictionaryView<int, MergeRolandVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<MergeRolandVO>.Instance.GetData().GetEnumerator();
    }
}
