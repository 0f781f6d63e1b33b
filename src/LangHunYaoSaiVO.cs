using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class LangHunYaoSaiVO : TableVO
{
    public int DropId;
    public int Intro;
    public int LingJingAward;
    public int MonstersID;
    public string NextTime;
    public int Site;
    public int YuanSuFenMo;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("DropId", ref DropId);
        xml.ParseInt("Intro", ref Intro);
        xml.ParseInt("LingJingAward", ref LingJingAward);
        xml.ParseInt("MonstersID", ref MonstersID);
        xml.ParseStr("NextTime", ref NextTime);
        xml.ParseInt("Site", ref Site);
        xml.ParseInt("YuanSuFenMo", ref YuanSuFenMo);
    }
}
