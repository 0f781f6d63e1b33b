/*
 * Keeps in one static field the single activity the player is signed up for or matching in, and
 * every caller shares it. Each CheckJoin method passes its own activity to SetJoin, which updates
 * the field and pushes it to the main UI so the queue button follows. CanEnterFuBen reads the same
 * field to refuse entering another instance while a different activity is queued. A separate
 * static keeps the accepted reward task id.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 正在报名或匹配中的活动 (同时只能有一个): 主界面显示它的排队按钮, 进其它副本前检查冲突
/// </summary>
public class JoiningDataManager
{
    /// <summary>
    /// 当前报名或匹配中的活动, 没有时为 None
    /// </summary>
    public static JoinItemType CurRankingType = JoinItemType.None;

    /// <summary>
    /// 已接取的悬赏任务, 没有时为 -1
    /// </summary>
    public static int RewardTaskID = -1;

    /// <summary>
    /// 能否进入 type 的副本: 正在别的活动排队时不能, conflict 为那个活动; hint 时提示
    /// </summary>
    public static bool CanEnterFuBen(JoinItemType type, out JoinItemType conflict, bool hint)
    {
        // Set first so the out value is None on every success path; callers only need it after
        // false.
        conflict = JoinItemType.None;
        // Example: with BingHuo queued, asking for BingHuo passes, while asking for DragonBattle
        // fails with conflict BingHuo.
        if (CurRankingType == JoinItemType.None || CurRankingType == type)
        {
            return true;
        }
        conflict = CurRankingType;
        if (hint)
        {
            Super.HintMainText(TMLocalization.Get("STR_PIPEIZHONG5257"));
        }
        return false;
    }

    /// <summary>
    /// 报名或取消 type: 报名时成为当前活动, 取消时 (是当前活动才) 清除
    /// </summary>
    private static void SetJoin(JoinItemType type, bool isJoin)
    {
        // Joining replaces whatever was current without any check. Cancelling clears only when
        // type is the current activity, so cancelling some other activity leaves the queue alone.
        if (isJoin)
        {
            CurRankingType = type;
        }
        else if (CurRankingType == type)
        {
            CurRankingType = JoinItemType.None;
        }
        // If the main UI does not exist, only the static field changes.
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null)
        {
            mainUI.SetCurRankingType(CurRankingType);
        }
    }

    public static void CheckJoinBHZG(bool isJoin)
    {
        SetJoin(JoinItemType.BingHuo, isJoin);
    }

    public static void CheckJoinTXLJ(bool isJoin)
    {
        SetJoin(JoinItemType.TieXueLuJing, isJoin);
    }

    public static void CheckJoinDragonBattle(bool isJoin)
    {
        SetJoin(JoinItemType.DragonBattle, isJoin);
    }

    public static void CheckJionFightArena(bool isJoin)
    {
        SetJoin(JoinItemType.FightTeamArena, isJoin);
    }

    public static void CheckJoinHYSY(bool isJoin)
    {
        SetJoin(JoinItemType.HuanYingSiYuan, isJoin);
    }

    /// <summary>
    /// 接取了悬赏任务 id
    /// </summary>
    public static void RefreshRewardTaskStat(int id)
    {
        RewardTaskID = id;
    }
}
