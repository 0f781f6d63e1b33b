/*
 * A config row for a side quest, keyed by task ID. TasDes and TaskName are localized after
 * parsing, while SelfTarget and the integer codes stay as read. GetData is the lookup the
 * side-quest window uses to name each row and to get the NeedValue target for the progress text.
 */
using Mellalia.Xml;

public class ZhiXianVO : TableVO
{
    public int ChengJiuType;
    public int MapCode1;
    public int NeedValue;
    public string SelfTarget;
    public string TasDes;
    public int TaskLink;
    public string TaskName;
    public int TaskType;
    public int ZhiXianType;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("ChengJiuType", ref ChengJiuType);
        xml.ParseInt("MapCode1", ref MapCode1);
        xml.ParseInt("NeedValue", ref NeedValue);
        xml.ParseStr("SelfTarget", ref SelfTarget);
        xml.ParseStr("TasDes", ref TasDes);
        xml.ParseInt("TaskLink", ref TaskLink);
        xml.ParseStr("TaskName", ref TaskName);
        xml.ParseInt("TaskType", ref TaskType);
        xml.ParseInt("ZhiXianType", ref ZhiXianType);

        TasDes = TMLocalization.Get(TasDes);
        TaskName = TMLocalization.Get(TaskName);
    }

    public static ZhiXianVO GetData(int taskID)
    {
        return ConfigVO<ZhiXianVO>.Instance.GetData(taskID);
    }
}
