/*
 * Holds one row of an XML table: a localized name, required materials, gold and diamond costs, and
 * two kinds of bonus columns. The JinBi and ZuanShi columns are kept as raw text, while the flat
 * bonuses are integers. GetVOAttributeInt reads any integer field by its XML attribute name.
 */
using Mellalia.Xml;

public class CQ_FuMoVO : TableVO {

    public string Name; //名称

    public string NeedGoods; //所需材料

    public int NeedJinBi; //消耗绑定金币

    public int NeedZuanShi; //消耗绑定钻石

    /// <summary>
    /// The JinBi and ZuanShi bonus columns are stored as unparsed strings, and nothing in this
    /// class converts them.
    /// </summary>
    public string JinBiMaxLifeV; //铜币最大生命值

    public string JinBiAddAttackInjure;

    public string JinBiDecreaseInjureValue; //铜币最基础伤害减免值

    public string JinBiAddAttack;     //铜币最基础攻击

	public string JinBiAddDefense;   //铜币最大防御加成

    public string JinBiHitV; //铜币的命中值

    public string JinBiDodge; //铜币的闪避值

    public string JinBiLifeSteal; //铜币的生命偷取夹层

    public string ZuanShiMaxLifeV; //钻石最大生命值

    public string ZuanShiAddAttackInjure;

    public string ZuanShiDecreaseInjureValue; //钻石最基础伤害减免值

    public string ZuanShiAddAttack;     //钻石最基础攻击

    public string ZuanShiAddDefense;   //钻石最大防御加成

    public string ZuanShiHitV; //钻石的命中值

    public string ZuanShiDodge; //钻石的闪避值

    public string ZuanShiLifeSteal; //钻石的生命偷取夹层

    /// <summary>
    /// These integer bonuses are parsed directly as numbers. They are the only bonus fields that
    /// GetVOAttributeInt can return.
    /// </summary>
    public int MaxLifeV; //最大生命值

    public int AddAttackInjure;

    public int DecreaseInjureValue; //最基础伤害减免值

    public int AddAttack; //最基础攻击

    public int AddDefense; //最大防御加成

    public int HitV; //命中值

    public int Dodge; //闪避值

    public int LifeSteal; //生命偷取夹层

   
    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref ID);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("NeedGoods", ref NeedGoods);
        xml.ParseInt("NeedJinBi", ref NeedJinBi);
        xml.ParseInt("NeedZuanShi", ref NeedZuanShi);
        xml.ParseStr("JinBiMaxLifeV", ref JinBiMaxLifeV);
        xml.ParseStr("JinBiAddAttackInjure", ref JinBiAddAttackInjure);
        xml.ParseStr("JinBiDecreaseInjureValue", ref JinBiDecreaseInjureValue);
        xml.ParseStr("JinBiAddAttack", ref JinBiAddAttack);
        xml.ParseStr("JinBiAddDefense", ref JinBiAddDefense);
        xml.ParseStr("JinBiHitV", ref JinBiHitV);
        xml.ParseStr("JinBiDodge", ref JinBiDodge);
        xml.ParseStr("JinBiLifeSteal", ref JinBiLifeSteal);
        xml.ParseStr("ZuanShiMaxLifeV", ref ZuanShiMaxLifeV);
        xml.ParseStr("ZuanShiAddAttackInjure", ref ZuanShiAddAttackInjure);
        xml.ParseStr("ZuanShiDecreaseInjureValue", ref ZuanShiDecreaseInjureValue);
        xml.ParseStr("ZuanShiAddAttack", ref ZuanShiAddAttack);
        xml.ParseStr("ZuanShiAddDefense", ref ZuanShiAddDefense);
        xml.ParseStr("ZuanShiHitV", ref ZuanShiHitV);
        xml.ParseStr("ZuanShiDodge", ref ZuanShiDodge);
        xml.ParseStr("ZuanShiLifeSteal", ref ZuanShiLifeSteal);
        xml.ParseInt("MaxLifeV", ref MaxLifeV);
        xml.ParseInt("AddAttackInjure", ref AddAttackInjure);
        xml.ParseInt("DecreaseInjureValue", ref DecreaseInjureValue);
        xml.ParseInt("AddAttack", ref AddAttack);
        xml.ParseInt("AddDefense", ref AddDefense);
        xml.ParseInt("HitV", ref HitV);
        xml.ParseInt("Dodge", ref Dodge);
        xml.ParseInt("LifeSteal", ref LifeSteal);
        // Name is first parsed as a localization key and is then replaced with its localized text.
        this.Name = TMLocalization.Get(this.Name);
    }

    /// <summary>
    /// Lets callers pick an integer field by the name of its XML attribute; for example "HitV"
    /// returns HitV. Names of string fields such as Name or JinBiHitV fall to the default, as do
    /// unknown names, and all of them return 0, the same as a real zero value. Matching is
    /// case-sensitive.
    /// </summary>
    public int GetVOAttributeInt(string name)
    {
        switch (name)
        {
            case "ID":
                return this.ID;

            case "NeedJinBi":
                return this.NeedJinBi;

            case "NeedZuanShi":
                return this.NeedZuanShi;

            case "MaxLifeV":
                return this.MaxLifeV;

            case "AddAttackInjure":
                return this.AddAttackInjure;

            case "DecreaseInjureValue":
                return this.DecreaseInjureValue;

            case "AddAttack":
                return this.AddAttack;

            case "AddDefense":
                return this.AddDefense;

            case "HitV":
                return this.HitV;

            case "Dodge":
                return this.Dodge;

            case "LifeSteal":
                return this.LifeSteal;

            default:
                return 0;
        }
    }
}
