/*
 * Keeps one shared, lazily created instance. It holds switches for the overhead info of monsters,
 * the leader's pet and other pets, and a map from monster ID to overhead game object that
 * ClearHUDInfo empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterInfoManager
{

    private static MonsterInfoManager m_Instance;

    public static MonsterInfoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MonsterInfoManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 显示怪物、自己的精灵、别人的精灵头上的信息
    /// </summary>
    public bool EnableMonsterHUD = true;
    public bool EnableLeaderPetHUD = true;
    public bool EnableOtherPetHUD = true;

    /// <summary>
    /// 换图前清掉怪物头上的信息
    /// </summary>
    public void ClearHUDInfo()
    {
        foreach (KeyValuePair<int, GameObject> kv in m_HUDInfos)
        {
            if (kv.Value != null)
            {
                // Entries whose object is already gone are skipped. The map is emptied either way,
                // so no stale ID survives a map change.
                Object.Destroy(kv.Value);
            }
        }
        m_HUDInfos.Clear();
    }

    /// <summary>
    /// 怪物头上的信息 (怪物ID, 信息)
    /// </summary>
    private Dictionary<int, GameObject> m_HUDInfos = new Dictionary<int, GameObject>();
}
