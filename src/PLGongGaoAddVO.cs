/*
 * Holds one row read by ID: PingTai and Add are kept as raw strings, and Name is replaced by its
 * localized text.
 */
using AldaRix.Common;
using Mellalia.Xml;



//平台公告逻辑表
class PLGongGaoAddVO : TableVO
{
    public string PingTai;
    public string Name;
    public string Add;

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseStr("PingTai", ref PingTai);
        xml.ParseStr("Name", ref Name);
        Name = TMLocalization.Get(Name);
        xml.ParseStr("Add", ref Add);
    }
}
