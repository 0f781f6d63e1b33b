/*
 * Parses one monster config row into its fields and replaces SName with its localized text. It
 * also offers lookup by ID and the attack and select checks built on the parsed flags.
 */
using Mellalia.Xml;

public class MonsterVO : TableVO
{
    public int DieAnimation;
    public int DieSlowAction;
    public string GatherCondition;
    public string HitSound;
    public int MapCode;
    public int MonsterLevel;
    public int PicCode;
    public string ResName;
    public int RobotID;
    public string SName;
    public string SkillIDs;
    public int[] XueTiaoType;
    public int CanAttack;
    public int CanSelect;
    public int Belong;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("HitSound", ref HitSound);
        xml.ParseInt("Belong", ref Belong);
        // Unlike the other columns, these two fall back to 1 when missing, so a monster is
        // selectable and attackable unless its row sets 0.
        CanSelect = xml.GetAttributeInt("CanSelect", 1);
        CanAttack = xml.GetAttributeInt("CanAttack", 1);
        xml.ParseInt("MonsterLevel", ref MonsterLevel);
        xml.ParseIntArray("XueTiaoType", ref XueTiaoType);
        xml.ParseInt("DieAnimation", ref DieAnimation);
        xml.ParseInt("DieSlowAction", ref DieSlowAction);
        xml.ParseStr("GatherCondition", ref GatherCondition);
        xml.ParseInt("MapCode", ref MapCode);
        xml.ParseInt("PicCode", ref PicCode);
        xml.ParseStr("ResName", ref ResName);
        xml.ParseInt("RobotID", ref RobotID);
        xml.ParseStr("SName", ref SName);
        xml.ParseStr("SkillIDs", ref SkillIDs);

        // After this, SName holds display text, not the localization key read from the row.
        SName = TMLocalization.Get(SName);
    }

    public static MonsterVO GetMonsterVOById(int id)
    {
        return ConfigVO<MonsterVO>.Instance.GetData(id);
    }

    /// <summary>
    /// 能被攻击（CanAttack 列，不填为能）
    /// </summary>
    public bool CanBeAttack()
    {
        // Any non-zero value counts as attackable, not only 1.
        return CanAttack != 0;
    }

    /// <summary>
    /// 能被选中（CanSelect 列，不填为能）
    /// </summary>
    public bool CanSelectMosnter()
    {
        return CanSelect != 0;
    }
}
