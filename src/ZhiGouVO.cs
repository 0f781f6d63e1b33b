using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class ZhiGouVO : TableVO
{
    public int AllItemVO;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("AllItemVO", ref AllItemVO);
    }
}
