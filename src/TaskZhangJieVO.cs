/*
 * Reads one table row from XML: base fields first, then BeginTaskID and Name, which is kept
 * unlocalized.
 */
using Mellalia.Xml;

public class TaskZhangJieVO : TableVO
{
    public int BeginTaskID;

    /// <summary>
    /// 完成的章节的名字
    /// </summary>
    public string Name;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BeginTaskID", ref BeginTaskID);
        xml.ParseStr("Name", ref Name);
    }
}
