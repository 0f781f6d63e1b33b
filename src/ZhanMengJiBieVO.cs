/*
 * A config row for each alliance level (the ID is the level), holding six integer limits and costs
 * and the list of permission IDs that level unlocks. HaveZhanMengQuanXian checks the list of a
 * single level. GetOpenLevel scans every level for the lowest one that lists a given permission.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class ZhanMengJiBieVO : TableVO
{
    public int DayWeiHu;
    public int FuMengZhuNum;
    public int JiJinShangXian;
    public int NeiZhengGuanNum;
    public int RenShuShangXian;
    public int ShengJiZiJin;
    public int[] QuanXian = new int[0];

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseIntArray("QuanXian", ref QuanXian);
        xml.ParseInt("ShengJiZiJin", ref ShengJiZiJin);
        xml.ParseInt("RenShuShangXian", ref RenShuShangXian);
        xml.ParseInt("NeiZhengGuanNum", ref NeiZhengGuanNum);
        xml.ParseInt("JiJinShangXian", ref JiJinShangXian);
        xml.ParseInt("FuMengZhuNum", ref FuMengZhuNum);
        xml.ParseInt("DayWeiHu", ref DayWeiHu);
    }

    /// <summary>
    /// 战盟等级 level 开放了权限 quanXianID（QuanXian 列 "权限,权限"）
    /// </summary>
    public static bool HaveZhanMengQuanXian(int level, int quanXianID)
    {
        ZhanMengJiBieVO vo = ConfigVO<ZhanMengJiBieVO>.Instance.GetData(level);
        // A level that has no row counts as not having the permission.
        return vo != null && System.Array.IndexOf(vo.QuanXian, quanXianID) >= 0;
    }

    /// <summary>
    /// 开放权限 quanXianID 的最低战盟等级，没有一级开放时为 -1
    /// </summary>
    public static int GetOpenLevel(int quanXianID)
    {
        int level = -1;
        ListView<ZhanMengJiBieVO> dataList = ConfigVO<ZhanMengJiBieVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Keeps the smallest ID that lists the permission, whatever the table order. For
            // example, if levels 5 and 3 both list it, 3 is returned.
            if (System.Array.IndexOf(dataList[i].QuanXian, quanXianID) >= 0 && (level < 0 || dataList[i].ID < level))
            {
                level = dataList[i].ID;
            }
        }

        return level;
    }
}
