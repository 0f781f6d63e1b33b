/*
 * A lazily created singleton that maps float keys to callbacks. RegisterAnim stores a callback,
 * FinishAnim runs it and removes it, and UnRegisterAnim removes it without running it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 界面动画(开关界面时的缓动)的登记：按 key 登记结束时要做的事，界面关闭时注销
/// </summary>
public class UIAnimController
{
    private static UIAnimController m_Instance;

    public static UIAnimController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new UIAnimController();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Keyed by float, so a caller must pass exactly the same value to finish or remove an entry.
    /// </summary>
    private Dictionary<float, Action> m_Anims = new Dictionary<float, Action>();

    /// <summary>
    /// 登记一个动画
    /// </summary>
    public void RegisterAnim(float key, Action onFinish)
    {
        // Registering an existing key replaces its callback, and the old callback never runs.
        m_Anims[key] = onFinish;
    }

    /// <summary>
    /// 动画播完：做登记的事并注销
    /// </summary>
    public void FinishAnim(float key)
    {
        Action onFinish = null;
        if (m_Anims.TryGetValue(key, out onFinish))
        {
            // The entry is removed before the callback is invoked, so a callback that registers
            // the same key again keeps its new entry.
            m_Anims.Remove(key);
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }

    /// <summary>
    /// 注销(不执行)
    /// </summary>
    public void UnRegisterAnim(float key)
    {
        m_Anims.Remove(key);
    }

    public bool IsRegistered(float key)
    {
        return m_Anims.ContainsKey(key);
    }
}
