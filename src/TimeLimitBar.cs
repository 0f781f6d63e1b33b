/*
 * Shows a countdown for a timed map. StartTimer sets the map and reads its remaining time, Update
 * counts down every frame, and StopTimer hides the bar. The label is rewritten only when the whole
 * number of seconds shown changes.
 */
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 限时地图(明界、古墓)的剩余时间条：进地图时开始倒数，离开时停止
/// </summary>
public class TimeLimitBar : MonoBehaviour
{
    public UILabel timeLabel;

    /// <summary>
    /// 计时的地图
    /// </summary>
    public int MapCode = -1;

    /// <summary>
    /// 剩余秒数
    /// </summary>
    public float LeftSecs = 0f;

    public bool IsRunning = false;

    /// <summary>
    /// The last whole second written to the label; -1 forces the next refresh to write.
    /// </summary>
    private int m_ShownSecs = -1;

    private void Awake()
    {
        if (timeLabel == null)
        {
            timeLabel = GetComponentInChildren<UILabel>();
        }
    }

    /// <summary>
    /// 按当前地图开始计时
    /// </summary>
    public void StartTimer()
    {
        // Without role data the map code is -1, which makes the remaining time 0.
        int mapCode = (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.MapCode : -1;
        StartTimer(mapCode);
    }

    /// <summary>
    /// 按 mapCode 的剩余时间开始计时
    /// </summary>
    public void StartTimer(int mapCode)
    {
        MapCode = mapCode;
        IsRunning = true;
        gameObject.SetActive(true);
        // Passing -1 makes the remaining time come from the map.
        RefreshLeftSecs(-1);
    }

    /// <summary>
    /// 停止并隐藏
    /// </summary>
    public void StopTimer()
    {
        IsRunning = false;
        LeftSecs = 0f;
        // Resetting this means the next start always writes the label, even if it shows the same
        // seconds.
        m_ShownSecs = -1;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 改剩余秒数；secs 小于 0 时按地图的限时和已用时间重新算
    /// </summary>
    public void RefreshLeftSecs(int secs)
    {
        if (secs < 0)
        {
            // A map code of 0 or below gives no time limit, so the bar shows 0.
            LeftSecs = MapCode > 0 ? Global.GetMapLimitTime(MapCode) : 0;
        }
        else
        {
            LeftSecs = secs;
        }
        RefreshLabel();
    }

    private void Update()
    {
        if (!IsRunning)
        {
            return;
        }
        LeftSecs -= Time.deltaTime;
        // The time is held at 0, but IsRunning stays true; the bar only stops and hides through
        // StopTimer.
        if (LeftSecs <= 0f)
        {
            LeftSecs = 0f;
        }
        RefreshLabel();
    }

    private void RefreshLabel()
    {
        // Rounds up, so 59.4 seconds left shows 60, and any fraction above 0 shows at least 1.
        int secs = Mathf.CeilToInt(LeftSecs);
        if (secs == m_ShownSecs || timeLabel == null)
        {
            return;
        }
        m_ShownSecs = secs;
        timeLabel.text = Global.GetTimeStrBySecEx(secs);
    }
}
