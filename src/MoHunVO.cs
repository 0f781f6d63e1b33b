using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class MoHunVO : TableVO
{
    public string showShuXing;
    public int shuXingDir;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("showShuXing", ref showShuXing);
        xml.ParseInt("shuXingDir", ref shuXingDir);
    }
}
