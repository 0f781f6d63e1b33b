using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ShiPinLevelVO : TableVO
{

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

    }

    public static ShiPinLevelVO GetDataByID(int id)
    {
        return ConfigVO<ShiPinLevelVO>.Instance.GetData(id);
    }
}
