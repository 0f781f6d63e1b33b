/*
 * Config row for arena fire: a Hurt value, a Safety string, and a warning text with two integer
 * timings. GetAllData returns the config's loaded list.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ArenaBattleFireVO : TableVO
{
    public float Hurt;
    public string Safety;
    public string YuJingStr;
    public int YuJingTime;
    public int YuJingTimePre;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("YuJingStr", ref YuJingStr);
        // YuJingStr is parsed as a localization key and then replaced by its text, so this line
        // must follow the parse.
        YuJingStr = TMLocalization.Get(YuJingStr);
        xml.ParseFloat("Hurt", ref Hurt);
        xml.ParseStr("Safety", ref Safety);
        xml.ParseInt("YuJingTime", ref YuJingTime);
        xml.ParseInt("YuJingTimePre", ref YuJingTimePre);
    }

    public static ListView<ArenaBattleFireVO> GetAllData()
    {
        return ConfigVO<ArenaBattleFireVO>.Instance.GetDataList();
    }
}
