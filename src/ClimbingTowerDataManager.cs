/*
 * Static store of climbing-tower progress, keyed by tower type. UpdateClimbingTowerDataByType
 * writes it and GetClimbingTowerDataByType reads it. The class also offers helpers over the tower
 * config: they map a tower type to its activity and work out which floor a dungeon ID is. There is
 * no instance state; the dictionary is shared by the whole process.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using UnityEngine;

public class ClimbingTowerDataManager
{

    /// <summary>
    /// 各爬塔 (TowerTypes) 的进度
    /// </summary>
    private static Dictionary<int, ClimbingTowerData> m_Datas = new Dictionary<int, ClimbingTowerData>();

    public static ClimbingTowerData GetClimbingTowerDataByType(int type)
    {
        ClimbingTowerData data;
        // An unknown type returns null rather than throwing.
        return m_Datas.TryGetValue(type, out data) ? data : null;
    }

    public static void UpdateClimbingTowerDataByType(int type, ClimbingTowerData data)
    {
        // The indexer overwrites any existing entry, so each update replaces that tower's
        // progress.
        m_Datas[type] = data;
    }

    /// <summary>
    /// 爬塔的配置
    /// </summary>
    public static ClimbingTowerVO GetClimbingTowerVOByType(int type)
    {
        return ClimbingTowerVO.GetDataByType(type);
    }

    /// <summary>
    /// 爬塔对应的活动
    /// </summary>
    public static ActivityTeamType GetActivityTeamTypeByType(int type)
    {
        // Only the two towers listed here map to an activity. Every other type returns None.
        switch ((TowerTypes)type)
        {
            case TowerTypes.ShengTianTa:
                return ActivityTeamType.ShengTianTa;
            case TowerTypes.ZhuShenShengLian:
                return ActivityTeamType.ZhuShenShengLian;
        }
        return ActivityTeamType.None;
    }

    /// <summary>
    /// 副本 fubenID 是塔的第几层 (从 1 起), 不在任何塔里时为 0
    /// </summary>
    public static int GetStepByID(int fubenID)
    {
        // The range is inclusive and the first tower in enum order wins. With FuBenIDMin 5000, a
        // fubenID of 5003 gives floor 4.
        foreach (TowerTypes type in System.Enum.GetValues(typeof(TowerTypes)))
        {
            ClimbingTowerVO vo = ClimbingTowerVO.GetDataByType((int)type);
            if (vo != null && fubenID >= vo.FuBenIDMin && fubenID <= vo.FuBenIDMax)
            {
                return fubenID - vo.FuBenIDMin + 1;
            }
        }
        return 0;
    }
}
