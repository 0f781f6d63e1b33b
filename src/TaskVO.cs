/*
 * Holds one task config row read from XML. It has up to two target slots, each with its own map,
 * NPC, position, type, count and prop name. It also holds its class, NPC links, time and level
 * limits, and follow-up task. CopyFrom reads the base fields first, then each column by name.
 * Title is translated at load time.
 */
using Mellalia.Xml;

public class TaskVO : TableVO
{
    public int DestNPC;
    public int FinishCG;
    public int LimitLevel;
    public int NextTask;
    public string PropsName1;
    public string PubEndTime;
    public string PubStartTime;
    public int SourceNPC;
    public int StartCG;
    public int Taketime;
    public int TargetMapCode1;
    public int TargetNPC1;
    public string TargetPos1;
    public int TargetType1;
    public int TargetNum1;
    public string PropsName2;
    public int TargetMapCode2;
    public int TargetNPC2;
    public string TargetPos2;
    public int TargetType2;
    public int TargetNum2;
    public int TaskClass;
    public int Teleports;
    public string Title;
    public int CDTime;

    /// <summary>
    /// Columns are matched by attribute name, so the order of these parse calls does not matter.
    /// </summary>
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("CDTime", ref CDTime);
        xml.ParseInt("LimitLevel", ref LimitLevel);
        xml.ParseInt("DestNPC", ref DestNPC);
        xml.ParseInt("FinishCG", ref FinishCG);
        xml.ParseInt("NextTask", ref NextTask);
        xml.ParseStr("PropsName1", ref PropsName1);
        xml.ParseStr("PubEndTime", ref PubEndTime);
        xml.ParseStr("PubStartTime", ref PubStartTime);
        xml.ParseInt("SourceNPC", ref SourceNPC);
        xml.ParseInt("StartCG", ref StartCG);
        xml.ParseInt("Taketime", ref Taketime);
        xml.ParseInt("TargetMapCode1", ref TargetMapCode1);
        xml.ParseInt("TargetNPC1", ref TargetNPC1);
        xml.ParseStr("TargetPos1", ref TargetPos1);
        xml.ParseInt("TargetType1", ref TargetType1);
        xml.ParseInt("TargetNum1", ref TargetNum1);
        xml.ParseStr("PropsName2", ref PropsName2);
        xml.ParseInt("TargetMapCode2", ref TargetMapCode2);
        xml.ParseInt("TargetNPC2", ref TargetNPC2);
        xml.ParseStr("TargetPos2", ref TargetPos2);
        xml.ParseInt("TargetType2", ref TargetType2);
        xml.ParseInt("TargetNum2", ref TargetNum2);
        xml.ParseInt("TaskClass", ref TaskClass);
        xml.ParseInt("Teleports", ref Teleports);
        xml.ParseStr("Title", ref Title);

        // TMLocalization.Get loads the string table on first use, so parsing tasks can trigger
        // that load. A title with no translation keeps its raw key, and an empty title stays
        // unchanged.
        Title = TMLocalization.Get(Title);
    }
}
