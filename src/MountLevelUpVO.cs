using Mellalia.Xml;

/// <summary>
/// 坐骑升阶表 (Config/MountLevelUp.xml)：按坐骑 ID，Rank 为该坐骑的阶数
/// </summary>
public class MountLevelUpVO : TableVO
{
    /// <summary>
    /// 阶数
    /// </summary>
    public int Rank;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Rank", ref Rank);
    }
}
