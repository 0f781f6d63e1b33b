/*
 * Holds one bounty-task row read from XML, localizing only the description, with a lookup by task
 * ID through the config cache.
 */
using Mellalia.Xml;

public class XuanShangTaskVO : TableVO
{
    public string HelpTarget;
    public string SelfTarget;
    public string TaskDis;
    public int XuanShangType;
    public int TaskQuality;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("TaskQuality", ref TaskQuality);
        xml.ParseStr("TaskDis", ref TaskDis);
        // HelpTarget and SelfTarget keep their raw text, unlike TaskDis.
        TaskDis = TMLocalization.Get(TaskDis);
        xml.ParseStr("HelpTarget", ref HelpTarget);
        xml.ParseStr("SelfTarget", ref SelfTarget);
        xml.ParseInt("XuanShangType", ref XuanShangType);

    }

    public static XuanShangTaskVO GetXSTaskVO(int taskID)
    {
        return ConfigVO<XuanShangTaskVO>.Instance.GetData(taskID);
    }
}
