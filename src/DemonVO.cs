/*
 * Reads one row of a config table from XML and replaces Text and StartText with their localized
 * strings. GetAllData returns all loaded rows.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class DemonVO : TableVO
{
    public string Award;
    public string BeginTime;
    public int MaxEnter;
    public int MaxLevel;
    public int MinLevel;
    public string MonsterID;
    public string PrepareTime;
    public string Text;
    public string StartText;
    public int ZhanLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Text", ref Text);
        // Localized straight after parsing, so the field holds the display string and not the key.
        Text = TMLocalization.Get(Text);
        xml.ParseStr("StartText", ref StartText);
        StartText = TMLocalization.Get(StartText);
        xml.ParseStr("Award", ref Award);
        xml.ParseStr("BeginTime", ref BeginTime);
        xml.ParseInt("MaxEnter", ref MaxEnter);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MinLevel", ref MinLevel);
        xml.ParseStr("MonsterID", ref MonsterID);
        xml.ParseStr("PrepareTime", ref PrepareTime);
        xml.ParseInt("ZhanLi", ref ZhanLi);
    }

    public static ListView<DemonVO> GetAllData()
    {
        // Reads the list held by the ConfigVO singleton for this type.
        return ConfigVO<DemonVO>.Instance.GetDataList();
    }
}
