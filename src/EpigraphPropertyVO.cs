/*
 * Parses an inscription property row with its ShuXingID, ZhanLi and per-quality QiangHua string,
 * and looks a row up by ID.
 */
using Mellalia.Xml;

public class EpigraphPropertyVO : TableVO
{
    public int ShuXingID;
    public int ZhanLi;

    /// <summary>
    /// 每强化一级加的值，按物品品质各一个，'|' 分隔
    /// </summary>
    public string QiangHua;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("ShuXingID", ref ShuXingID);
        xml.ParseInt("ZhanLi", ref ZhanLi);
        xml.ParseStr("QiangHua", ref QiangHua);
    }

    /// <summary>
    /// 铭文属性 id 的一行，没有时为 null
    /// </summary>
    public static EpigraphPropertyVO GetKaiFuhuoDongChongJiVo(int id)
    {
        // Null when the table has no row with this ID.
        return ConfigVO<EpigraphPropertyVO>.Instance.GetData(id);
    }
}
