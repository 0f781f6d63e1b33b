/*
 * A config row with MaxLevel and four stat columns, each read from XML as an integer. GetAllData
 * returns the table's full row list for callers to scan.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ZhuanShengAddPointVO : TableVO
{
    public int MaxLevel;
    public int Strength;
    public int Dexterity;
    public int Intelligence;
    public int Constitution;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Constitution", ref Constitution);
        xml.ParseInt("Intelligence", ref Intelligence);
        xml.ParseInt("Dexterity", ref Dexterity);
        xml.ParseInt("Strength", ref Strength);
        xml.ParseInt("MaxLevel", ref MaxLevel);
    }

    public static ListView<ZhuanShengAddPointVO> GetAllData()
    {
        return ConfigVO<ZhuanShengAddPointVO>.Instance.GetDataList();
    }
}
