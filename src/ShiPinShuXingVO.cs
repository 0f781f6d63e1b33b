/*
 * Loads one ornament stat row: the attack, defense and life ranges, the advancement group
 * JinJieID, the power values and two special-property dictionaries. CopyFrom parses the plain
 * numbers, then runs ParsePropertyDict on the SpecialProperty and SpecialPropertyPercentUpParam
 * columns. GetDataByID fetches a row by id; ShiPinZhuangPeiUILogic passes it the goods id of an
 * equipped ornament.
 */
using System.Collections.Generic;
using Mellalia.Xml;

public class ShiPinShuXingVO : TableVO
{
    public int AttackParam;
    public int AttackType;
    public int DefenseType;
    public int DenfenseParam;
    public int JinJieID;
    public int MaxAttack;
    public int MaxDenfense;
    public int MaxLife;
    public int MaxLifeParam;
    public int MinAttack;
    public int MinDefense;
    /// <summary>
    /// 特殊属性：属性名（ExtProp 的名字）→ 1 级的数值，列的格式 "属性名,数值|属性名,数值"
    /// </summary>
    public Dictionary<string, float> SpecialProperty;
    /// <summary>
    /// 特殊属性每升一级的增量，格式同 SpecialProperty
    /// </summary>
    public Dictionary<string, float> SpecialPropertyPercentUpParam;
    public double ZhanLi;
    public double ZhanLiParameter;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        ZhanLiParameter = xml.GetAttributeDouble("ZhanLiParameter", ZhanLiParameter);
        ZhanLi = xml.GetAttributeDouble("ZhanLi", ZhanLi);
        xml.ParseInt("AttackParam", ref AttackParam);
        xml.ParseInt("AttackType", ref AttackType);
        xml.ParseInt("DefenseType", ref DefenseType);
        xml.ParseInt("DenfenseParam", ref DenfenseParam);
        xml.ParseInt("JinJieID", ref JinJieID);
        xml.ParseInt("MaxAttack", ref MaxAttack);
        xml.ParseInt("MaxDenfense", ref MaxDenfense);
        xml.ParseInt("MaxLife", ref MaxLife);
        xml.ParseInt("MaxLifeParam", ref MaxLifeParam);
        xml.ParseInt("MinAttack", ref MinAttack);
        xml.ParseInt("MinDefense", ref MinDefense);
        SpecialProperty = ParsePropertyDict(xml.GetAttributeStr("SpecialProperty"));
        SpecialPropertyPercentUpParam = ParsePropertyDict(xml.GetAttributeStr("SpecialPropertyPercentUpParam"));
    }

    private static Dictionary<string, float> ParsePropertyDict(string str)
    {
        // Always returns a dictionary, which is empty when the column is blank, so callers need
        // not check for null.
        Dictionary<string, float> dict = new Dictionary<string, float>();
        if (string.IsNullOrEmpty(str))
        {
            return dict;
        }

        string[] items = str.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            // "A,10|B,2.5" gives {A:10, B:2.5}. An item without a comma or with a non-numeric
            // value is dropped, and a repeated name keeps the last value. float.TryParse reads the
            // number with the current culture.
            string[] pair = items[i].Split(',');
            float value;
            if (pair.Length >= 2 && float.TryParse(pair[1], out value))
            {
                dict[pair[0]] = value;
            }
        }

        return dict;
    }

    public static ShiPinShuXingVO GetDataByID(int id)
    {
        return ConfigVO<ShiPinShuXingVO>.Instance.GetData(id);
    }
}
