/*
 * A central help display with two uses. A shared global instance, created on demand under the
 * special stage, carries hints with no target and countdowns. Help instances show one NewerGuideVO
 * entry and queue further ones in WaittingModes. Each frame, Update checks whether the shown help
 * is still SystemHelpMgr.ActiveHelpID, counts down the hint's remaining time, and counts down the
 * countdown, whose end callback fires once. When nothing is left to show, a help instance loads
 * the next queued help or raises ToClose; the global instance never does this and stays until
 * GClose or Reset.
 */
using AldaRix.GameEngine;
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 屏幕中央的帮助: 一条提示 (帮助的 HintText, 或没有目标的提示文字), 可带倒计时; 同时只显示一个,
/// 后来的帮助排在 WaittingModes
/// </summary>
public class SystemHelpPart : MonoBehaviour
{
    /// <summary>
    /// 显示没有目标的提示和倒计时用的帮助
    /// </summary>
    private static SystemHelpPart m_GInstance;

    public UILabel hintLabel;
    public UILabel countdownLabel;
    public GameObject mask;

    /// <summary>
    /// 提示文字
    /// </summary>
    public string HintText = string.Empty;

    /// <summary>
    /// 等着显示的帮助
    /// </summary>
    public List<int> WaittingModes = new List<int>();

    /// <summary>
    /// 关闭时调用
    /// </summary>
    public EventHandler ToClose;

    private int m_Width;
    private int m_Height;

    /// <summary>
    /// 提示还显示多少秒 (0 为一直显示)
    /// </summary>
    private float m_HintLeftTime = 0f;

    /// <summary>
    /// 倒计时剩余秒数和结束时的回调
    /// </summary>
    private float m_CountdownLeft = 0f;
    private EventHandler m_OnCountdownEnd;

    /// <summary>
    /// 显示着的帮助 (NewerGuideVO 的 ID), 没有时为 0
    /// </summary>
    private int m_HelpID = 0;

    void Awake()
    {
        // 预制体上的面板: 显示时按它排层级
        if (GetComponent<UIPanelContain>() == null)
        {
            gameObject.AddComponent<UIPanelContain>();
        }
        // 没有预制体时 (U3DUtils.NEW 新建的对象) 自己建提示的文字
        if (hintLabel == null && GetComponentInChildren<UILabel>() == null)
        {
            // A label is built only when no UILabel exists anywhere below, so a prefab's label is
            // later picked up by SetHint instead.
            GameObject label = new GameObject("HintLabel");
            label.transform.parent = transform;
            hintLabel = label.AddComponent<UILabel>();
        }
    }

    public static SystemHelpPart GGetInstance()
    {
        return m_GInstance;
    }

    private static SystemHelpPart GetOrCreate()
    {
        if (m_GInstance == null)
        {
            m_GInstance = U3DUtils.NEW<SystemHelpPart>();
            // The new instance is parented under the special stage only when the main game and its
            // stage exist; otherwise no parent is set here.
            if (m_GInstance != null && GameAppRoot.m_MainGame != null && GameAppRoot.m_MainGame.SpecialStage != null)
            {
                U3DUtils.AddChild(GameAppRoot.m_MainGame.SpecialStage.gameObject, m_GInstance.gameObject);
            }
        }
        return m_GInstance;
    }

    /// <summary>
    /// 显示 (show) 或隐藏没有目标的提示 text, seconds 秒后自动隐藏
    /// </summary>
    public static void ShowHintTextNoTarget(bool show, string text, int seconds)
    {
        if (!show)
        {
            // Hiding never creates the global instance; it only clears the hint of one that
            // already exists.
            if (m_GInstance != null)
            {
                m_GInstance.SetHint(string.Empty, 0f);
            }
            return;
        }
        SystemHelpPart part = GetOrCreate();
        if (part != null)
        {
            // A seconds value of 0 keeps the hint up until it is hidden; 3 clears it once about
            // three seconds of frames have passed.
            part.SetHint(text, seconds);
        }
    }

    /// <summary>
    /// 倒计时 seconds 秒, 结束时调用 onEnd; showMask 时挡住操作
    /// </summary>
    public static void Countdown(int seconds, EventHandler onEnd, bool showMask = true)
    {
        SystemHelpPart part = GetOrCreate();
        if (part == null)
        {
            // If no instance can be made, onEnd runs at once with a null sender, so the caller
            // still continues.
            if (onEnd != null)
            {
                onEnd(null, EventArgs.Empty);
            }
            return;
        }
        // Negative seconds are clamped to 0.
        part.m_CountdownLeft = Mathf.Max(0, seconds);
        // A new countdown replaces any pending callback, which then never runs.
        part.m_OnCountdownEnd = onEnd;
        part.gameObject.SetActive(true);
        if (part.mask != null)
        {
            part.mask.SetActive(showMask);
        }
        part.RefreshCountdown();
    }

    /// <summary>
    /// 去掉遮挡
    /// </summary>
    public static void HideMask()
    {
        if (m_GInstance != null && m_GInstance.mask != null)
        {
            m_GInstance.mask.SetActive(false);
        }
    }

    /// <summary>
    /// 关闭提示和倒计时
    /// </summary>
    public static void GClose()
    {
        if (m_GInstance == null)
        {
            return;
        }
        // Destroy clears m_GInstance itself; the assignment below repeats that.
        m_GInstance.Destroy();
        m_GInstance = null;
    }

    /// <summary>
    /// 换图或重新开始时清掉提示和倒计时 (不调用倒计时的回调)
    /// </summary>
    public static void Reset()
    {
        if (m_GInstance == null)
        {
            return;
        }
        // The callback is dropped before the time is zeroed, so the pending end never fires.
        m_GInstance.m_OnCountdownEnd = null;
        m_GInstance.m_CountdownLeft = 0f;
        m_GInstance.SetHint(string.Empty, 0f);
        HideMask();
    }

    /// <summary>
    /// 帮助显示区的大小
    /// </summary>
    public void InitPartSize(int width, int height)
    {
        m_Width = width;
        m_Height = height;
        if (hintLabel != null)
        {
            hintLabel.width = width;
        }
    }

    /// <summary>
    /// 显示帮助 helpID (NewerGuideVO) 的提示; 没有这条帮助时为 false
    /// </summary>
    public bool InitPartData(int helpID)
    {
        NewerGuideVO vo = ConfigVO<NewerGuideVO>.Instance.GetData(helpID);
        if (vo == null)
        {
            return false;
        }
        // HintText set before this call wins over the table's GuideText; CloseIfIdle clears
        // HintText before loading a queued help, so that help uses its own text.
        if (string.IsNullOrEmpty(HintText))
        {
            HintText = vo.GuideText;
        }
        m_HelpID = helpID;
        // TimeDelay becomes the hint's lifetime; 0 keeps the hint up until the help stops being
        // active.
        SetHint(HintText, vo.TimeDelay);
        return true;
    }

    /// <summary>
    /// 销毁这个帮助
    /// </summary>
    public void Destroy()
    {
        // Clearing the static means the next global call builds a fresh instance instead of
        // reusing a destroyed one.
        if (this == m_GInstance)
        {
            m_GInstance = null;
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    private void SetHint(string text, float seconds)
    {
        HintText = text ?? string.Empty;
        m_HintLeftTime = seconds;
        if (hintLabel == null)
        {
            hintLabel = GetComponentInChildren<UILabel>();
        }
        if (hintLabel != null)
        {
            hintLabel.text = HintText;
        }
        // Non-empty text reactivates the object; empty text only blanks the label and does not
        // hide the object.
        if (!string.IsNullOrEmpty(HintText))
        {
            gameObject.SetActive(true);
        }
    }

    private void RefreshCountdown()
    {
        if (countdownLabel != null)
        {
            // The value is rounded up, so 2.1 seconds left reads 3, and the label is cleared once
            // the time reaches 0.
            countdownLabel.text = m_CountdownLeft > 0f ? Mathf.CeilToInt(m_CountdownLeft).ToString() : string.Empty;
        }
    }

    void Update()
    {
        float dt = Time.deltaTime;
        // 帮助已结束 (玩家按提示操作了, 或超时): 不再显示
        if (m_HelpID > 0 && m_HelpID != SystemHelpMgr.ActiveHelpID)
        {
            m_HelpID = 0;
            m_HintLeftTime = 0f;
            SetHint(string.Empty, 0f);
            CloseIfIdle();
        }
        // Only a positive time counts down; 0 means the hint stays until something clears it.
        if (m_HintLeftTime > 0f)
        {
            m_HintLeftTime -= dt;
            if (m_HintLeftTime <= 0f)
            {
                SetHint(string.Empty, 0f);
                CloseIfIdle();
            }
        }
        if (m_CountdownLeft > 0f)
        {
            m_CountdownLeft -= dt;
            RefreshCountdown();
            if (m_CountdownLeft <= 0f)
            {
                // The callback is taken and cleared before it runs, so it fires only once, and a
                // new countdown started from inside it keeps its own callback.
                EventHandler onEnd = m_OnCountdownEnd;
                m_OnCountdownEnd = null;
                if (mask != null)
                {
                    // The mask is hidden before the callback runs.
                    mask.SetActive(false);
                }
                if (onEnd != null)
                {
                    onEnd(this, EventArgs.Empty);
                }
                CloseIfIdle();
            }
        }
    }

    /// <summary>
    /// 帮助窗口 (不是全局的提示) 显示完后通知关闭; 有排队的帮助时显示下一个
    /// </summary>
    private void CloseIfIdle()
    {
        // The global instance stays put, and so does any instance still counting down or still
        // showing a timed hint.
        if (this == m_GInstance || m_CountdownLeft > 0f || m_HintLeftTime > 0f)
        {
            return;
        }
        if (WaittingModes.Count > 0)
        {
            int next = WaittingModes[0];
            WaittingModes.RemoveAt(0);
            HintText = string.Empty;
            // A queued ID with no table row is dropped and the close path below runs, even if more
            // IDs are still queued.
            if (InitPartData(next))
            {
                return;
            }
        }
        if (ToClose != null)
        {
            // The owner receives ToClose; this object does not destroy itself here.
            ToClose(this, EventArgs.Empty);
        }
    }
}
