/*
 * Replaces per-component Update with one shared pass. Enabling a component registers it in a
 * static list and creates a persistent driver on first use. The driver's Update calls UpdateAll
 * every frame, which runs ManualUpdate on each still-active entry and logs any exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 统一驱动的组件: 激活的组件登记在一起, 由一个驱动对象每帧依次调用它们的 ManualUpdate
/// (代替每个组件自己的 Update).
/// </summary>
public class ManualUpdateBehaviour : MonoBehaviour
{
    private static readonly List<ManualUpdateBehaviour> s_Active = new List<ManualUpdateBehaviour>();
    private static ManualUpdateDriver s_Driver;

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Overrides must call base, or the component is never registered and never updated.
    /// </summary>
    protected virtual void OnEnable()
    {
        // The check keeps a component from being registered, and so updated, twice per frame.
        if (!s_Active.Contains(this))
        {
            s_Active.Add(this);
        }
        if (null == s_Driver)
        {
            GameObject go = new GameObject("ManualUpdateDriver");
            // Keeping the driver across scene loads lets components in later scenes still be
            // updated.
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Driver = go.AddComponent<ManualUpdateDriver>();
        }
    }

    protected virtual void OnDisable()
    {
        s_Active.Remove(this);
    }

    /// <summary>
    /// 每帧调用一次 (激活时)
    /// </summary>
    public virtual void ManualUpdate()
    {
    }

    internal static void UpdateAll()
    {
        // A component may disable itself (or others) during its update, so a copy is walked.
        ManualUpdateBehaviour[] items = s_Active.ToArray();
        for (int i = 0; i < items.Length; i++)
        {
            ManualUpdateBehaviour item = items[i];
            // Skips destroyed entries, which compare equal to null in Unity, and entries disabled
            // earlier in this pass.
            if (null == item || !item.isActiveAndEnabled)
            {
                continue;
            }
            try
            {
                item.ManualUpdate();
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }
    }
}

/// <summary>
/// ManualUpdateBehaviour 的驱动对象
/// </summary>
public class ManualUpdateDriver : MonoBehaviour
{
    void Update()
    {
        ManualUpdateBehaviour.UpdateAll();
    }
}
