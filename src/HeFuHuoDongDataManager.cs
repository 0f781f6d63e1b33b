/*
 * Keeps the merge-activity times the server sends: one shared merge start time and an end time for
 * each activity type, held in a lazily created singleton. RequestHeFuHuodongOpenTime sends
 * "roleID:type" on 3299, and RespondHeFuHuoDongOpenTime stores the reply. GetHeFuActivityEndTime
 * and IsHeFuActivityOpen read the stored times, and Clear resets them.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using System;
using UnityEngine;

public class HeFuHuoDongDataManager
{

    // 合服活动的开放时间 (请求和回应同一命令号)
    private const int CMD_HEFU_HUODONG_OPEN_TIME = 3299;

    private static HeFuHuoDongDataManager m_Instance;

    public static HeFuHuoDongDataManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new HeFuHuoDongDataManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 合服的时间
    /// </summary>
    public DateTime HeFuStartTime = DateTime.MinValue;

    /// <summary>
    /// 各合服活动的结束时间
    /// </summary>
    private Dictionary<HeFuHuoDongType, DateTime> m_EndTimes = new Dictionary<HeFuHuoDongType, DateTime>();

    /// <summary>
    /// 查询合服活动 type 的开放时间
    /// </summary>
    public static void RequestHeFuHuodongOpenTime(HeFuHuoDongType type)
    {
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, (int)type), CMD_HEFU_HUODONG_OPEN_TIME);
    }

    /// <summary>
    /// 开放时间 (3299): "活动类型:合服时间:结束时间"
    /// </summary>
    public static void RespondHeFuHuoDongOpenTime(MUSocketConnectEventArgs e)
    {
        // A reply with fewer than three fields is dropped whole.
        if (e.fields == null || e.fields.Length < 3)
        {
            return;
        }
        HeFuHuoDongType type = (HeFuHuoDongType)Global.SafeConvertToInt32(e.fields[0]);
        DateTime startTime;
        // Each time is stored only if it parses, so a bad field leaves the previous value. The
        // shared start time is overwritten by the reply for every type.
        if (DateTime.TryParse(e.fields[1], out startTime))
        {
            Instance.HeFuStartTime = startTime;
        }
        DateTime endTime;
        if (DateTime.TryParse(e.fields[2], out endTime))
        {
            Instance.m_EndTimes[type] = endTime;
        }
    }

    /// <summary>
    /// 活动 type 的结束时间, 不知道时为合服时间
    /// </summary>
    public DateTime GetHeFuActivityEndTime(HeFuHuoDongType type)
    {
        DateTime endTime;
        // Falls back to HeFuStartTime, which is DateTime.MinValue before any reply arrives.
        return m_EndTimes.TryGetValue(type, out endTime) ? endTime : HeFuStartTime;
    }

    /// <summary>
    /// 活动 type 正在进行 (合服后、结束前)
    /// </summary>
    public bool IsHeFuActivityOpen(HeFuHuoDongType type)
    {
        DateTime endTime;
        if (!m_EndTimes.TryGetValue(type, out endTime))
        {
            // Without an end time for the type, the activity counts as closed even when the start
            // time is known.
            return false;
        }
        DateTime now = Global.GetCorrectDateTime();
        // The window is half-open: the activity is open at exactly the start time and closed at
        // exactly the end time.
        return now >= HeFuStartTime && now < endTime;
    }

    /// <summary>
    /// 退出时清除
    /// </summary>
    public void Clear()
    {
        HeFuStartTime = DateTime.MinValue;
        m_EndTimes.Clear();
    }
}
