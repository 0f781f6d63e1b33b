using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class XianHuaVO : TableVO
{
    public string Charm;
    public int Goods;
    public string Name;
    public string Stalls;
    public int ZuanShi;
    public int ZuanShiSwitch;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Charm", ref Charm);
        xml.ParseInt("Goods", ref Goods);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("Stalls", ref Stalls);
        xml.ParseInt("ZuanShi", ref ZuanShi);
        xml.ParseInt("ZuanShiSwitch", ref ZuanShiSwitch);

        Name = TMLocalization.Get(Name);
    }
}
