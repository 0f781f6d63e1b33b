/*
 * Holds one tab-item row. CopyFrom reads plain ints and strings, turns ShowGongGaoTab into a bool,
 * and converts the OpenTime and EndTime date strings into DateTime ticks.
 */
using System;
using AldaRix.Common;
using Mellalia.Xml;


//平台公告页签内容
public class PLGonggaoTabItemVO : TableVO
{
    /// <summary>
    /// 公告添加表ID
    /// </summary>
    public int GongGaoAddID;
    public int Type;
    public int TabID;
    public string Name;
    public string Pic;
    public int EffectId;
    public bool ShowGongGaoTab;
    public long StartTime;
    public long EndTime;
    public string URL;

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseInt("GongGaoAddID", ref GongGaoAddID);
        xml.ParseInt("Type", ref Type);
        xml.ParseInt("TabID", ref TabID);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("Pic", ref Pic);
        xml.ParseInt("EffectId", ref EffectId);
        xml.ParseStr("URL", ref URL);
        int showGongGapTab = 0;
        xml.ParseInt("ShowGongGaoTab", ref showGongGapTab);
        // Only the value 1 gives true; 0, a missing attribute or any other number gives false.
        this.ShowGongGaoTab = showGongGapTab == 1;
        string s = string.Empty;
        xml.ParseStr("OpenTime", ref s);
        string ends = string.Empty;
        xml.ParseStr("EndTime", ref ends);
        // Both conversions share one try block. If OpenTime fails, for example because an empty
        // string throws FormatException, EndTime is not converted either and both keep their
        // previous values. If only EndTime fails, StartTime is set. In both cases the two raw
        // strings are logged.
        try
        {
            this.StartTime = Convert.ToDateTime(s).Ticks;
            this.EndTime = Convert.ToDateTime(ends).Ticks;

        }
        catch (Exception)
        {
            MUDebug.LogError("Start:" + s + ",End:" + ends);
        }
    }
}
