/*
 * A config row with three string columns, copied from XML without localization. GetDataByID looks
 * up a row by ID in the loaded table.
 */
using Mellalia.Xml;

public class ZMQuestionVO : TableVO
{
    public string DaAn;
    public string TiGan;
    public string XuanXiang;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("DaAn", ref DaAn);
        xml.ParseStr("TiGan", ref TiGan);
        xml.ParseStr("XuanXiang", ref XuanXiang);
    }

    public static ZMQuestionVO GetDataByID(int id)
    {
        return ConfigVO<ZMQuestionVO>.Instance.GetData(id);
    }
}
