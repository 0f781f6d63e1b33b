/*
 * Battle activity config row: after the base fields it reads the award text, map code, level and
 * rebirth minimums, preparation and waiting seconds and time points. GetAllData returns the whole
 * table.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class BattleVO : TableVO
{
    public string Award;
    public int MapCode;
    public int MinLevel;
    public int MinZhuanSheng;
    public int PrepareSecs;
    public string TimePoints;
    public int WaitingEnterSecs;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("Award", ref Award);
        xml.ParseInt("MapCode", ref MapCode);
        xml.ParseInt("MinLevel", ref MinLevel);
        xml.ParseInt("MinZhuanSheng", ref MinZhuanSheng);
        xml.ParseInt("PrepareSecs", ref PrepareSecs);
        xml.ParseStr("TimePoints", ref TimePoints);
        xml.ParseInt("WaitingEnterSecs", ref WaitingEnterSecs);
    }

    public static ListView<BattleVO> GetAllData()
    {
        return ConfigVO<BattleVO>.Instance.GetDataList();
    }
}
