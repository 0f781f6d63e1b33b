/*
 * Collects combat statistics in static fields: counters and totals for thorn damage, dodges, fatal
 * hits and damage reduction; buff durations summed in three string-keyed dictionaries; and the set
 * of buff effect indices attached to each sprite. Record methods only add to this state, and
 * ClearTimeDict resets all of it, so each value covers every call since the last clear.
 */
using System.Collections.Generic;

/// <summary>
/// 技能和Buff的战斗统计 (本轮): 反弹伤害、闪避、卓越一击、减伤的次数, 主角和其他角色的Buff时长,
/// Buff提前结束, Buff特效的挂上和去掉. ClearTimeDict 在一轮结束(日志发出)后清空.
/// </summary>
public static class SkillBuffLog
{
    /// <summary>
    /// One aggregate per key: TotalMs sums every recorded duration, and Times counts the records.
    /// </summary>
    public class BuffTimeInfo
    {
        public int BuffID;
        public int BuffLevel;
        public int RoleID;

        /// <summary>
        /// 累计的时长(毫秒)
        /// </summary>
        public long TotalMs;
        public int Times;
    }

    public static long DamageThornTotal;
    public static int DamageThornTimes;
    public static int ShowDogeTimes;
    public static long FatalAttackTotal;
    public static int FatalAttackTimes;
    public static int DecreaseInjurePercentTimes;

    /// <summary>
    /// 主角的Buff: "BuffID_等级" → 时长
    /// </summary>
    public static Dictionary<string, BuffTimeInfo> BuffTimeDict = new Dictionary<string, BuffTimeInfo>();

    /// <summary>
    /// 其他角色的Buff: "角色ID_BuffID_等级" → 时长
    /// </summary>
    public static Dictionary<string, BuffTimeInfo> OtherBuffTimeDict = new Dictionary<string, BuffTimeInfo>();

    /// <summary>
    /// 提前结束的Buff: "BuffID_等级" → 实际持续的时长
    /// </summary>
    public static Dictionary<string, BuffTimeInfo> RealTimeDict = new Dictionary<string, BuffTimeInfo>();

    /// <summary>
    /// 精灵的Buff特效: 精灵ID → 挂着的特效序号
    /// </summary>
    public static Dictionary<int, List<int>> BuffEffectDict = new Dictionary<int, List<int>>();
    public static int BuffEffectAddTimes;
    public static int BuffEffectRemoveTimes;

    public static void RecordDamageThornNum(long num)
    {
        DamageThornTotal += num;
        DamageThornTimes++;
    }

    public static void AddShowDogeTimes()
    {
        ShowDogeTimes++;
    }

    public static void AddFatalAttackTimes(long num)
    {
        FatalAttackTotal += num;
        FatalAttackTimes++;
    }

    public static void AddDecreaseInjurePercentTimes()
    {
        DecreaseInjurePercentTimes++;
    }

    /// <summary>
    /// 主角的Buff加上或延长了 remainMs 毫秒
    /// </summary>
    public static void RecordBuffInfo(int buffID, int buffLevel, int remainMs)
    {
        // Calling RecordBuffInfo(101, 2, 3000) twice leaves key "101_2" with TotalMs 6000 and
        // Times 2.
        Add(BuffTimeDict, buffID + "_" + buffLevel, buffID, buffLevel, 0, remainMs);
    }

    /// <summary>
    /// 其他角色的Buff还剩 remainMs 毫秒
    /// </summary>
    public static void RecordOtherBuffInfo(int buffID, int buffLevel, int roleID, int remainMs)
    {
        // The role id leads the key, so the same buff on two roles gives two entries. Only this
        // dictionary stores a real RoleID; the other two store 0.
        Add(OtherBuffTimeDict, roleID + "_" + buffID + "_" + buffLevel, buffID, buffLevel, roleID, remainMs);
    }

    /// <summary>
    /// Buff提前结束: 实际持续了 realDuration 毫秒, 还剩 deltaTime 毫秒没用
    /// </summary>
    public static void CalcRealTime(BuffInfoVO buffInfo, int realDuration, int deltaTime)
    {
        if (null == buffInfo)
        {
            return;
        }
        // The key has the same format as BuffTimeDict's, so actual and recorded durations can be
        // compared per buff.
        Add(RealTimeDict, buffInfo.BuffID + "_" + buffInfo.BuffLevel, buffInfo.BuffID, buffInfo.BuffLevel, 0, realDuration);
    }

    public static void AddBuffEffectLog(int spriteID, int idx)
    {
        List<int> list;
        if (!BuffEffectDict.TryGetValue(spriteID, out list))
        {
            list = new List<int>();
            BuffEffectDict.Add(spriteID, list);
        }
        // An index is listed once per sprite, yet BuffEffectAddTimes counts every call, duplicates
        // included.
        if (!list.Contains(idx))
        {
            list.Add(idx);
        }
        BuffEffectAddTimes++;
    }

    public static void RecordBuffEffectLog(int spriteID, int idx)
    {
        List<int> list;
        if (BuffEffectDict.TryGetValue(spriteID, out list))
        {
            // Removing an unknown index or sprite changes nothing, but BuffEffectRemoveTimes still
            // counts the call. A sprite's entry is dropped once its list is empty, so
            // BuffEffectDict holds only sprites that still have effects.
            list.Remove(idx);
            if (list.Count == 0)
            {
                BuffEffectDict.Remove(spriteID);
            }
        }
        BuffEffectRemoveTimes++;
    }

    /// <summary>
    /// 一轮结束: 清空本轮的统计
    /// </summary>
    public static void ClearTimeDict()
    {
        BuffTimeDict.Clear();
        OtherBuffTimeDict.Clear();
        RealTimeDict.Clear();
        BuffEffectDict.Clear();
        BuffEffectAddTimes = 0;
        BuffEffectRemoveTimes = 0;
        DamageThornTotal = 0;
        DamageThornTimes = 0;
        ShowDogeTimes = 0;
        FatalAttackTotal = 0;
        FatalAttackTimes = 0;
        DecreaseInjurePercentTimes = 0;
    }

    /// <summary>
    /// Creates the entry on first use with the given ids, then accumulates. The int durations
    /// passed by callers are widened to long here, so large sums do not overflow int.
    /// </summary>
    private static void Add(Dictionary<string, BuffTimeInfo> dict, string key, int buffID, int buffLevel, int roleID, long ms)
    {
        BuffTimeInfo info;
        if (!dict.TryGetValue(key, out info))
        {
            info = new BuffTimeInfo();
            info.BuffID = buffID;
            info.BuffLevel = buffLevel;
            info.RoleID = roleID;
            dict.Add(key, info);
        }
        info.TotalMs += ms;
        info.Times++;
    }
}
