/*
 * Reads one row of a config table from XML. Description and Name are stored as localized text;
 * Icon and RoleProperty are kept as raw strings.
 */
using Mellalia.Xml;

public class DivinityVO : TableVO
{
    public string Icon;
    public string Name;
    public string RoleProperty;
    public string Description;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Description", ref Description);
        Description = TMLocalization.Get(Description);
        xml.ParseStr("Icon", ref Icon);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("RoleProperty", ref RoleProperty);

        Name = TMLocalization.Get(Name);
    }
}
