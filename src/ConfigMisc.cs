/*
 * Holds three small pieces of client data: combat-power coefficients from
 * Config/CombatForceInfo.xml, the rows of the warning table, and the set of boss reminders the
 * player has ticked. The ticked set lives in m_SelectedBoss. Any of its three accessors loads it
 * from PlayerPrefs on first use, under a key built from the current role ID. Each newly added ID
 * causes the whole set to be written back as a comma-separated string.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;
using UnityEngine;

/// <summary>
/// 零散的几张小表：战力系数、违规警告，以及玩家勾选提醒的世界 BOSS（存在本地）
/// </summary>
public static class ConfigMisc
{
    /// <summary>
    /// Filled only by a call with a negative occupation; per-occupation results are built from the
    /// file again on every call and never cached.
    /// </summary>
    private static Dictionary<int, double> m_CombatForceInfo;

    /// <summary>
    /// 玩家勾选了提醒的 BOSS（按红点 ID）
    /// </summary>
    private static HashSet<int> m_SelectedBoss;

    /// <summary>
    /// 战力系数（Config/CombatForceInfo.xml：ID 为属性索引，Value 为系数），属性索引 → 系数
    /// </summary>
    public static Dictionary<int, double> GetCombatForceInfo(int occupation = -1)
    {
        // Example: rows (ID 1, Occupation -1, Value 0.5) then (ID 1, Occupation 2, Value 0.8).
        // Occupation -1 keeps only the shared row and gives {1: 0.5}. Occupation 2 keeps both, and
        // the later row overwrites the earlier one, giving {1: 0.8}.
        if (m_CombatForceInfo != null && occupation < 0)
        {
            return m_CombatForceInfo;
        }

        Dictionary<int, double> dict = new Dictionary<int, double>();
        XElement xml = XmlManager.GetGameResXml("Config/CombatForceInfo.xml");
        if (xml != null)
        {
            List<XElement> rows = xml.Elements();
            for (int i = 0; i < rows.Count; i++)
            {
                // Occupation 列为 -1 的行对所有职业有效
                int occ = rows[i].GetAttributeInt("Occupation", -1);
                if (occ >= 0 && occ != occupation)
                {
                    continue;
                }

                dict[rows[i].GetAttributeInt("ID")] = rows[i].GetAttributeDouble("Value");
            }
        }

        if (occupation < 0)
        {
            m_CombatForceInfo = dict;
        }

        return dict;
    }

    /// <summary>
    /// 违规警告（Config/JingGao.xml：ID、Description、Operate、Time）的各行
    /// </summary>
    public static List<XElement> GetJingGao()
    {
        XElement xml = XmlManager.GetGameResXml("Config/JingGao.xml");
        if (xml == null)
        {
            return new List<XElement>();
        }

        return xml.Elements();
    }

    /// <summary>
    /// BOSS 提醒要求的等级（BOSS 表的 UnionLevel 列），表里没有这个 BOSS 时为 defaultLevel
    /// </summary>
    public static int GetBossUnionLevel(int bossID, int defaultLevel)
    {
        BossInfoVO vo = ConfigVO<BossInfoVO>.Instance.GetData(bossID);
        return vo != null ? vo.UnionLevel : defaultLevel;
    }

    private static string SelectedBossKey
    {
        get
        {
            // Without loaded role data the key uses role 0, so selections read or saved before a
            // role exists all share one key.
            long roleID = Global.Data != null && Global.Data.roleData != null ? Global.Data.roleData.RoleID : 0;
            return "BossSelected_" + roleID;
        }
    }

    /// <summary>
    /// 从本地读出玩家勾选的 BOSS
    /// </summary>
    public static void LoadActivityTipCfg()
    {
        // Builds a new set from scratch, so calling it again after switching roles picks up that
        // role's saved list instead of keeping the old one.
        m_SelectedBoss = new HashSet<int>();
        int[] ids = XElementExtend.SplitToInts(PlayerPrefs.GetString(SelectedBossKey, string.Empty), ',');
        for (int i = 0; i < ids.Length; i++)
        {
            m_SelectedBoss.Add(ids[i]);
        }
    }

    public static void AddBossSelected(int hongDian)
    {
        if (m_SelectedBoss == null)
        {
            LoadActivityTipCfg();
        }

        // HashSet.Add returns false for an ID already present, so ticking the same boss twice
        // skips the PlayerPrefs write.
        if (m_SelectedBoss.Add(hongDian))
        {
            int[] ids = new int[m_SelectedBoss.Count];
            m_SelectedBoss.CopyTo(ids);
            // The whole set is rewritten on every addition; HashSet order is unspecified, so the
            // stored order need not match the order of ticking.
            PlayerPrefs.SetString(SelectedBossKey, string.Join(",", ids));
            PlayerPrefs.Save();
        }
    }

    public static bool IsBossSelected(int hongDian)
    {
        if (m_SelectedBoss == null)
        {
            LoadActivityTipCfg();
        }

        return m_SelectedBoss.Contains(hongDian);
    }

    /// <summary>
    /// 勾选了任何一个 BOSS 提醒
    /// </summary>
    public static bool IsBossHongDian()
    {
        if (m_SelectedBoss == null)
        {
            LoadActivityTipCfg();
        }

        return m_SelectedBoss.Count > 0;
    }
}
