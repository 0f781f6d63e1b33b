/*
 * Shows a progress bar that fills over a fixed minimum time and then runs the pending work. Open
 * resets the timer, and Update advances it each frame. When progress reaches 1, FinishWork runs
 * WorkFinished, then the finish callback, then the static anti-addiction action, each once, and
 * closes the window. Callers set WorkFinished, MapCode and LoadType, and may call
 * SetFinishCallBack and SetAntiAddiction, before the load completes.
 */
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 地图加载界面: 打开后显示进度, 到 100% 时调用 WorkFinished (由打开者设置: 换图或进入游戏),
/// 然后调用 SetFinishCallBack 和 SetAntiAddiction 留下的回调并关闭
/// </summary>
public class LoadingMapUILogic : TMUIBase
{
    private const string n_ProgressBar = "ProgressBar";
    private const string n_MapNameLabel = "MapNameLabel";

    /// <summary>
    /// 进度走完的最短时间 (秒)
    /// </summary>
    private const float MIN_LOADING_TIME = 0.5f;

    /// <summary>
    /// 加载后要显示的防沉迷提示 (地图加载中收到时留到加载完)
    /// </summary>
    private static Action m_AntiAddiction;

    /// <summary>
    /// 特殊地图的加载特效
    /// </summary>
    private static List<GameObject> m_SpecialMapEffects = new List<GameObject>();

    private UISlider m_ProgressBar;
    private UILabel m_MapNameLabel;

    /// <summary>
    /// 要加载的地图
    /// </summary>
    public int MapCode = -1;

    /// <summary>
    /// 0 换地图, 2 进入游戏
    /// </summary>
    public int LoadType = 0;

    /// <summary>
    /// 加载完成
    /// </summary>
    public EventHandler WorkFinished;

    private Action m_FinishCallBack;

    private float m_Elapsed = 0f;
    /// <summary>
    /// Starts true, so Update does nothing until Open resets it.
    /// </summary>
    private bool m_Finished = true;

    public LoadingMapUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LoadingMapUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MaxLevel;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        m_Elapsed = 0f;
        // Resetting here lets a reopened window run the full progress again and fire its callbacks
        // once more.
        m_Finished = false;
        LoadUIByPath(UIConst.UI_LOADINGMAP_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_ProgressBar = GetSlider(n_ProgressBar);
        m_MapNameLabel = GetLabel(n_MapNameLabel);
    }

    /// <summary>
    /// 加载完成后再调用一次 callBack (新地图上寻路等)
    /// </summary>
    public void SetFinishCallBack(Action callBack)
    {
        m_FinishCallBack = callBack;
    }

    /// <summary>
    /// 下次加载完成后显示防沉迷提示; null 时取消
    /// </summary>
    public static void SetAntiAddiction(Action show)
    {
        m_AntiAddiction = show;
    }

    /// <summary>
    /// 销毁特殊地图的加载特效
    /// </summary>
    public static void ClearSpeicalMapEffect()
    {
        for (int i = 0; i < m_SpecialMapEffects.Count; i++)
        {
            if (m_SpecialMapEffects[i] != null)
            {
                UnityEngine.Object.Destroy(m_SpecialMapEffects[i]);
            }
        }
        m_SpecialMapEffects.Clear();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_Finished)
        {
            return;
        }
        m_Elapsed += deltaTime;
        // With deltaTime 0.25, progress is 0.5 on the first frame and 1.0 on the second, which
        // triggers FinishWork. Clamp01 caps long frames at 1.
        float progress = Mathf.Clamp01(m_Elapsed / MIN_LOADING_TIME);
        if (m_ProgressBar != null)
        {
            m_ProgressBar.value = progress;
        }
        if (m_MapNameLabel != null && MapCode >= 0)
        {
            // The map name is written every frame while loading and only for a MapCode of 0 or
            // above, so the default -1 leaves the label alone.
            m_MapNameLabel.text = SettingMapVOLogic.GetMapNameByCodeEx(MapCode);
        }
        if (progress >= 1f)
        {
            FinishWork();
        }
    }

    private void FinishWork()
    {
        // The flag is set first so a later Update, or a callback that reaches Update again, cannot
        // finish twice.
        m_Finished = true;
        // Each callback is copied and its field cleared before the call. Every callback runs at
        // most once, and one that registers a new callback for the next load keeps it.
        EventHandler workFinished = WorkFinished;
        WorkFinished = null;
        if (workFinished != null)
        {
            workFinished(this, EventArgs.Empty);
        }
        Action finishCallBack = m_FinishCallBack;
        m_FinishCallBack = null;
        if (finishCallBack != null)
        {
            finishCallBack();
        }
        Action antiAddiction = m_AntiAddiction;
        m_AntiAddiction = null;
        if (antiAddiction != null)
        {
            antiAddiction();
        }
        // Closes only if still open, because a callback may already have closed or replaced the
        // window.
        if (isOpen())
        {
            Close();
        }
    }
}
