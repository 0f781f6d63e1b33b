/*
 * Table of role attribute rows. Each row has a name, a description, a numeric or ratio Type, a
 * field name ZiDuan and an optional ParentID. Rows are looked up by ID or by a linear scan of the
 * table, and range attributes find their child rows through ParentID.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class RoleTipVO : TableVO
{
    public int IsShowTips;
    public string Name;
    public string NameDdes;
    public int Show;
    public int Type;
    public string ZiDuan;
    public int ParentID;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("NameDdes", ref NameDdes);
        // A row without a ParentID attribute gets -1, so it matches only a lookup for parent -1.
        ParentID = xml.GetAttributeInt("ParentID", -1);
        xml.ParseInt("IsShowTips", ref IsShowTips);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("Show", ref Show);
        xml.ParseInt("Type", ref Type);
        xml.ParseStr("ZiDuan", ref ZiDuan);

        // Both names are replaced by their localized text, so every lookup below returns localized
        // names.
        Name = TMLocalization.Get(Name);
        NameDdes = TMLocalization.Get(NameDdes);
    }

    /// <summary>
    /// 属性名，没有这个属性时为空串
    /// </summary>
    public static string GetNameByID(int id)
    {
        RoleTipVO vo = ConfigVO<RoleTipVO>.Instance.GetData(id);
        return vo != null && vo.Name != null ? vo.Name : string.Empty;
    }

    /// <summary>
    /// 按属性字段名（ZiDuan 列）查一行，没有时为 null
    /// </summary>
    public static RoleTipVO GetVoByZiDuan(string ziDuan)
    {
        ListView<RoleTipVO> dataList = ConfigVO<RoleTipVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // The first row in table order with this field name wins.
            if (dataList[i].ZiDuan == ziDuan)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 按属性字段名查属性名，没有时为空串
    /// </summary>
    public static string GetNameByZiDuan(string ziDuan)
    {
        RoleTipVO vo = GetVoByZiDuan(ziDuan);
        return vo != null && vo.Name != null ? vo.Name : string.Empty;
    }

    /// <summary>
    /// 数值型（Type 为 1）的属性；比例型（Type 为 0，按百分比显示）为 false
    /// </summary>
    public static bool IsInt(int id)
    {
        RoleTipVO vo = ConfigVO<RoleTipVO>.Instance.GetData(id);
        return vo != null && vo.Type == 1;
    }

    /// <summary>
    /// 区间属性（如攻击）的子属性：first 为 true 时是第一个（下限），否则是第二个（上限）；
    /// 没有子属性时为 -1
    /// </summary>
    public static int GetChildIdByParent(int parentID, bool first = true)
    {
        int found = 0;
        ListView<RoleTipVO> dataList = ConfigVO<RoleTipVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].ParentID != parentID)
            {
                continue;
            }

            // With rows 11 and 12 under parent 10, first returns 11. Otherwise the first match is
            // only counted and the second, 12, is returned. A single child gives -1 when first is
            // false.
            if (first || found == 1)
            {
                return dataList[i].ID;
            }

            found++;
        }

        return -1;
    }

    /// <summary>
    /// 数值型（Type 为 1）的属性
    /// </summary>
    public static bool IsInt(RoleTipVO vo)
    {
        return vo != null && vo.Type == 1;
    }
}
