/*
 * Parses one inscription tips row, keeping only its Type column.
 */
using Mellalia.Xml;

public class EpigraphTipsVO : TableVO
{
    public int Type;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Type", ref Type);
    }
}
