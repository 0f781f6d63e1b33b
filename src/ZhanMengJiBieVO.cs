using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ZhanMengJiBieVO : TableVO
{
    public string DayWeiHu;
    public string FuMengZhuNum;
    public string JiJinShangXian;
    public string NeiZhengGuanNum;
    public string RenShuShangXian;
    public string ShengJiZiJin;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("DayWeiHu", ref DayWeiHu);
        xml.ParseStr("FuMengZhuNum", ref FuMengZhuNum);
        xml.ParseStr("JiJinShangXian", ref JiJinShangXian);
        xml.ParseStr("NeiZhengGuanNum", ref NeiZhengGuanNum);
        xml.ParseStr("RenShuShangXian", ref RenShuShangXian);
        xml.ParseStr("ShengJiZiJin", ref ShengJiZiJin);
    }
}
