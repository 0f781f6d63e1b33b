/*
 * Holds the cost row for one level. CopyFrom copies Level into ID, so GetDataByID(level) returns
 * that level's row, and GetEnumrator walks every row.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

public class OutFitLevelCostVO : TableVO
{
    /// <summary>
    /// 时装等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 消耗金币
    /// </summary>
    public int CostJinBi;
    /// <summary>
    /// 消耗精锻
    /// </summary>
    public int CostJingDuan;


    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("Level", ref Level);
        // ID mirrors Level instead of an ID attribute; base.CopyFrom is not called.
        ID = this.Level;
        xml.ParseInt("CostJinBi", ref CostJinBi);
        xml.ParseInt("CostJingDuan", ref CostJingDuan);

    }
    public static OutFitLevelCostVO GetDataByID(int id)
    {
        return ConfigVO<OutFitLevelCostVO>.Instance.GetData(id);
    }

    public static DictionaryView<int, OutFitLevelCostVO>.Enumerator GetEnumrator()
    {

        return ConfigVO<OutFitLevelCostVO>.Instance.GetData().GetEnumerator();
    }
}
