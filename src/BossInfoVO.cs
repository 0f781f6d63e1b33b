/*
 * Config row with two integers, HongDian and UnionLevel, read from the XML under those names after
 * the base fields.
 */
using Mellalia.Xml;

public class BossInfoVO : TableVO
{
    public int HongDian;

    /// <summary>
    /// 提醒要求的等级
    /// </summary>
    public int UnionLevel;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("HongDian", ref HongDian);
        xml.ParseInt("UnionLevel", ref UnionLevel);
    }
}
