using Mellalia.Xml;

/// <summary>
/// 战盟技能: 名字; 学到第n级花 ZhanGong*n 战功
/// </summary>
public class ZhanMengJiNengVO : TableVO
{
    public string Name = string.Empty;
    public int ZhanGong;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("ZhanGong", ref ZhanGong);
    }
}
