using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ShiPinJinJieVO : TableVO
{
    public float Grow;
    public int JieShu;
    public string JinJieProperty;
    public int JinJiePropertyDic;
    public int JinJieZhanLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseFloat("Grow", ref Grow);
        xml.ParseInt("JieShu", ref JieShu);
        xml.ParseStr("JinJieProperty", ref JinJieProperty);
        xml.ParseInt("JinJiePropertyDic", ref JinJiePropertyDic);
        xml.ParseInt("JinJieZhanLi", ref JinJieZhanLi);
    }

    public static ShiPinJinJieVO GetDataByID(int id)
    {
        return ConfigVO<ShiPinJinJieVO>.Instance.GetData(id);
    }
}
