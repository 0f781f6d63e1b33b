/*
 * Holds one table row read from XML, keyed by the "LeVel" attribute, with six slots that each pair
 * a key (Sx1–Sx6) with a base value and an extra "reach" value. CopyFrom fills every field from
 * the element's attributes. GetAddValue finds the slot whose key matches and returns that slot's
 * base value. It also adds the slot's reach value once exp + 1 has reached MaxValue.
 */
using Mellalia.Xml;

public class NewZhuLingVO : TableVO
{
    public int MaxValue;
    public int Sx1;
    public int Sx2;
    public int Sx3;
    public int Sx4;
    public int Sx5;
    public int Sx6;
    public float Sx1Value;
    public float Sx2Value;
    public float Sx3Value;
    public float Sx4Value;
    public float Sx5Value;
    public float Sx6Value;
    public int ValueZhanLi;
    public float Sx1Reach;
    public float Sx2Reach;
    public float Sx3Reach;
    public float Sx4Reach;
    public float Sx5Reach;
    public float Sx6Reach;
    public int ReachZhanLi;
    public string Goods;
    public int ZuanShi;
    public int JinBi;
    public int OffX;
    public int OffY;
    public string LineEffect;

    public override void CopyFrom(XElement xml)
    {
        // ID comes from the "LeVel" attribute rather than "ID", and base.CopyFrom is not called,
        // so rows are indexed by that value.
        xml.ParseInt("LeVel", ref ID);
        xml.ParseInt("MaxValue", ref MaxValue);
        xml.ParseInt("Sx1", ref Sx1);
        xml.ParseInt("Sx2", ref Sx2);
        xml.ParseInt("Sx3", ref Sx3);
        xml.ParseInt("Sx4", ref Sx4);
        xml.ParseInt("Sx5", ref Sx5);
        xml.ParseInt("Sx6", ref Sx6);
        Sx1Value = xml.GetAttributeFloat("Sx1Value");
        Sx2Value = xml.GetAttributeFloat("Sx2Value");
        Sx3Value = xml.GetAttributeFloat("Sx3Value");
        Sx4Value = xml.GetAttributeFloat("Sx4Value");
        Sx5Value = xml.GetAttributeFloat("Sx5Value");
        Sx6Value = xml.GetAttributeFloat("Sx6Value");
        Sx1Reach = xml.GetAttributeFloat("Sx1Reach");
        Sx2Reach = xml.GetAttributeFloat("Sx2Reach");
        Sx3Reach = xml.GetAttributeFloat("Sx3Reach");
        Sx4Reach = xml.GetAttributeFloat("Sx4Reach");
        Sx5Reach = xml.GetAttributeFloat("Sx5Reach");
        Sx6Reach = xml.GetAttributeFloat("Sx6Reach");
        xml.ParseInt("ValueZhanLi", ref ValueZhanLi);
        xml.ParseInt("ReachZhanLi", ref ReachZhanLi);
        xml.ParseStr("Goods", ref Goods);
        xml.ParseInt("ZuanShi", ref ZuanShi);
        xml.ParseInt("JinBi", ref JinBi);
        xml.ParseInt("OffX", ref OffX);
        xml.ParseInt("OffY", ref OffY);
        xml.ParseStr("LineEffect", ref LineEffect);
    }

    /// <summary>
    /// Slots are tested in order Sx1 to Sx6 and the first match wins, so if two slots share a key
    /// only the earlier one counts. A key matching no slot returns 0.
    /// </summary>
    public float GetAddValue(int key, int exp)
    {
        float value = 0.0f;
        // With MaxValue 10: exp 9 gives 10 >= 10, so reach is true and the result is SxNValue +
        // SxNReach. Exp 8 gives 9 < 10, so only SxNValue is returned.
        bool reach = (exp + 1) >= MaxValue;
        if(key == Sx1)
        {
            value = Sx1Value + (reach ? Sx1Reach : 0);
        }
        else if (key == Sx2)
        {
            value = Sx2Value + (reach ? Sx2Reach : 0);
        }
        else if (key == Sx3)
        {
            value = Sx3Value + (reach ? Sx3Reach : 0);
        }
        else if (key == Sx4)
        {
            value = Sx4Value + (reach ? Sx4Reach : 0);
        }
        else if (key == Sx5)
        {
            value = Sx5Value + (reach ? Sx5Reach : 0);
        }
        else if (key == Sx6)
        {
            value = Sx6Value + (reach ? Sx6Reach : 0);
        }

        return value;
    }
}
