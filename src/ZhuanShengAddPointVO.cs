using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ZhuanShengAddPointVO : TableVO
{
    public int MaxLevel;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("MaxLevel", ref MaxLevel);
    }

    public static ListView<ZhuanShengAddPointVO> GetAllData()
    {
        return ConfigVO<ZhuanShengAddPointVO>.Instance.GetDataList();
    }
}
