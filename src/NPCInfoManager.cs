using System.Collections.Generic;
using UnityEngine;

public class NPCInfoManager
{

    private static NPCInfoManager m_Instance;

    public static NPCInfoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new NPCInfoManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 显示 NPC 头上的信息
    /// </summary>
    public bool EnableNPCHUD = true;

    /// <summary>
    /// 改了名字的 NPC (NPC ID, 名字)
    /// </summary>
    private Dictionary<int, string> m_NpcNames = new Dictionary<int, string>();

    /// <summary>
    /// NPC npcID 显示的名字改为 name
    /// </summary>
    public void SetNpcName(int npcID, string name)
    {
        m_NpcNames[npcID] = name ?? string.Empty;
    }
}
