using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class XuanShangTaskVO : TableVO
{
    public string HelpTarget;
    public string SelfTarget;
    public string TaskDis;
    public int XuanShangType;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("HelpTarget", ref HelpTarget);
        xml.ParseStr("SelfTarget", ref SelfTarget);
        xml.ParseStr("TaskDis", ref TaskDis);
        xml.ParseInt("XuanShangType", ref XuanShangType);

        HelpTarget = TMLocalization.Get(HelpTarget);
    }
}
