using Mellalia.Xml;

public class EpigraphPropertyVO : TableVO
{
    public int ShuXingID;
    public int ZhanLi;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("ShuXingID", ref ShuXingID);
        xml.ParseInt("ZhanLi", ref ZhanLi);
    }

    /// <summary>
    /// 铭文属性 id 的一行，没有时为 null
    /// </summary>
    public static EpigraphPropertyVO GetKaiFuhuoDongChongJiVo(int id)
    {
        return ConfigVO<EpigraphPropertyVO>.Instance.GetData(id);
    }
}
