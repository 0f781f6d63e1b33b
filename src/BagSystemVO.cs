/*
 * Config row that holds an Index column for each bag type; the static lookup reads it through the
 * row's ID.
 */
using Mellalia.Xml;

public class BagSystemVO : TableVO
{

    public int Index;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Index", ref Index);

    }

    /// <summary>
    /// 背包类型对应的页签序号（Index 列），没有这个类型时为 0
    /// </summary>
    public static int GetIndexByID(int type)
    {
        BagSystemVO vo = ConfigVO<BagSystemVO>.Instance.GetData(type);
        return vo != null ? vo.Index : 0;
    }
}
