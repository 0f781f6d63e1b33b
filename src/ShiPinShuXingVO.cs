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
    public int SpecialProperty;
    public int SpecialPropertyPercentUpParam;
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
        xml.ParseInt("SpecialProperty", ref SpecialProperty);
        xml.ParseInt("SpecialPropertyPercentUpParam", ref SpecialPropertyPercentUpParam);
    }

    public static ShiPinShuXingVO GetDataByID(int id)
    {
        return ConfigVO<ShiPinShuXingVO>.Instance.GetData(id);
    }
}
