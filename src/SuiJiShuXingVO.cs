using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class SuiJiShuXingVO : TableVO
{

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

    }

    public static SuiJiShuXingVO GetDataByID(int id)
    {
        return ConfigVO<SuiJiShuXingVO>.Instance.GetData(id);
    }
}
