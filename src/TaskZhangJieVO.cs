using Mellalia.Xml;

public class TaskZhangJieVO : TableVO
{
    public int BeginTaskID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("BeginTaskID", ref BeginTaskID);
    }
}
