/*
 * Shows localized speech bubbles above sprites' 3D objects through a lazily created singleton. The
 * singleton keeps at most one bubble per RoleID, and a new bubble destroys the previous one.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.GameCore;
using UnityEngine;

/// <summary>
/// 精灵头上的冒泡说话: 文字 (本地化键 STR_MAOPAO_{talkID}) 在精灵的 3D 物体上方显示 BUBBLE_TIME 秒
/// </summary>
public class MaoPaoManager
{
    private const float BUBBLE_TIME = 4f;
    private const float BUBBLE_HEIGHT = 2.5f;

    private static MaoPaoManager m_Instance;

    public static MaoPaoManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MaoPaoManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 每个精灵当前的冒泡 (精灵ID, 冒泡)
    /// </summary>
    private Dictionary<int, GameObject> m_Bubbles = new Dictionary<int, GameObject>();

    /// <summary>
    /// 精灵 sprite 冒泡说 talkID 的话; 同一精灵的旧冒泡被替换
    /// </summary>
    public void CreateMaoPao(int talkID, GSprite sprite)
    {
        if (sprite == null || sprite.The3DGameObject == null)
        {
            return;
        }
        GameObject old;
        // Bubbles already destroyed by their timer compare equal to null and are skipped.
        if (m_Bubbles.TryGetValue(sprite.RoleID, out old) && old != null)
        {
            Object.Destroy(old);
        }
        GameObject bubble = new GameObject("MaoPao" + talkID);
        // As a child, the bubble follows the sprite and is destroyed along with it.
        bubble.transform.parent = sprite.The3DGameObject.transform;
        bubble.transform.localPosition = new Vector3(0f, BUBBLE_HEIGHT, 0f);
        UILabel text = bubble.AddComponent<UILabel>();
        text.text = TMLocalization.Get(string.Format("STR_MAOPAO_{0}", talkID));
        // The timed destroy leaves the dictionary entry to read as null afterwards.
        Object.Destroy(bubble, BUBBLE_TIME);
        m_Bubbles[sprite.RoleID] = bubble;
    }
}
