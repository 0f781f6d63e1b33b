/*
 * Parses awakening level rows with their god-level requirement, stat rate and inheritance cost,
 * and reads a row or its rate by level.
 */
using Mellalia.Xml;

public class EquipJueXingVO : TableVO
{
    public int ShenGeLimit;
    public double Rate;
    public string ChuanChengCost;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        // Rate defaults to 1 when the attribute is absent.
        Rate = xml.GetAttributeDouble("Rate", 1);
        xml.ParseInt("ShenGeLimit", ref ShenGeLimit);
        xml.ParseStr("ChuanChengCost", ref ChuanChengCost);
    }

    public static EquipJueXingVO GetDataByID(int id)
    {
        return ConfigVO<EquipJueXingVO>.Instance.GetData(id);
    }

    /// <summary>
    /// 觉醒等级 level 的属性倍率（Rate 列），没有觉醒或没有这一级时为 1
    /// </summary>
    public static double GetRateByLevel(int level)
    {
        EquipJueXingVO vo = ConfigVO<EquipJueXingVO>.Instance.GetData(level);
        // A level with no row gives 1, so multiplying by the result leaves a value unchanged.
        return vo != null ? vo.Rate : 1;
    }
}
