using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class KuaFuZhanDuanWeiVO : TableVO
{
    public int Icon;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Icon", ref Icon);
    }

    public static ListView<KuaFuZhanDuanWeiVO> GetAllData()
    {
        return ConfigVO<KuaFuZhanDuanWeiVO>.Instance.GetDataList();
    }
}
