/*
 * Lazily created singleton holding the name plates of items on the ground, keyed by item id;
 * ReleaseAllInfo destroys them all and empties the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfoManager
{

    private static ItemInfoManager m_Instance;

    public static ItemInfoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ItemInfoManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 地上物品的名字牌 (物品ID, 名字牌)
    /// </summary>
    private Dictionary<int, GameObject> m_Infos = new Dictionary<int, GameObject>();

    /// <summary>
    /// 换图前销毁所有物品的名字牌
    /// </summary>
    public void ReleaseAllInfo()
    {
        foreach (KeyValuePair<int, GameObject> kv in m_Infos)
        {
            // Unity's null check also skips plates already destroyed elsewhere, so each plate is
            // destroyed at most once.
            if (kv.Value != null)
            {
                Object.Destroy(kv.Value);
            }
        }
        m_Infos.Clear();
    }
}
