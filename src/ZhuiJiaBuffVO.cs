/*
 * Loads one bonus row, keyed by the ID attribute, with a max-life percentage, two integer values
 * and a localized display string.
 */
using Mellalia.Xml;


public class ZhuiJiaBuffVO : TableVO
{
    public float MaxLifePercent;

    public int Value_1;

    public int Value_2;

    public string Show_Value = string.Empty;


    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseFloat("MaxLifePercent", ref MaxLifePercent);
        xml.ParseInt("Value_1", ref Value_1);
        xml.ParseInt("Value_2", ref Value_2);
        xml.ParseStr("Show_Value", ref Show_Value);
        Show_Value = TMLocalization.Get(Show_Value);
    }
}
