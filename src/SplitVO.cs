/*
 * A table row that reads its single PieceNum column from XML as a string.
 */
using Mellalia.Xml;

public class SplitVO : TableVO
{
    public string PieceNum;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("PieceNum", ref PieceNum);
    }
}
