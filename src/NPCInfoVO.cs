/*
 * Holds one NPC config row read from XML; Function and SName are turned into localized text as
 * they are read.
 */
using Mellalia.Xml;

public class NPCInfoVO : TableVO
{
    public string Function;
    /// <summary>
    /// NPC 的功能(对话里 IDType 2 的项): "功能ID,名字|功能ID,名字"
    /// </summary>
    public string Operations;
    public string GatherCondition;
    public bool IsGatherNPC;
    public int MapCode;
    public int ObstacleX;
    public int ObstacleY;
    public string ResName;
    public string SName;
    public float Scale;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseFloat("Scale", ref Scale);
        xml.ParseStr("Function", ref Function);
        xml.ParseStr("Operations", ref Operations);
        xml.ParseStr("GatherCondition", ref GatherCondition);
        // Any nonzero value marks a gathering NPC; a missing attribute reads as 0, which gives
        // false.
        IsGatherNPC = xml.GetAttributeInt("IsGatherNPC", 0) != 0;
        xml.ParseInt("MapCode", ref MapCode);
        xml.ParseInt("ObstacleX", ref ObstacleX);
        xml.ParseInt("ObstacleY", ref ObstacleY);
        xml.ParseStr("ResName", ref ResName);
        xml.ParseStr("SName", ref SName);

        // Localized after parsing, so callers such as the dialog's talk label get display text
        // directly.
        Function = TMLocalization.Get(Function);
        SName = TMLocalization.Get(SName);
    }
}
