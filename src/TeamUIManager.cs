/*
 * Keeps the client's view of the new team system in static state and drives it in both directions.
 * Request methods send colon-joined strings that start with RoleID, or call the game's team
 * commands. Respond methods deserialize server replies, update the current team in Global.Data,
 * CurTeamTarget, MatchState, the apply and invite lists and ConfirmState, and then refresh
 * whichever team windows are open. SetTeamData is the only place the current team is replaced, so
 * leader ordering and the reset of match, apply and confirm state happen together. Query helpers
 * read the current team and the TeamTargetList table for the UI.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using UnityEngine;

/// <summary>
/// 确认消耗道具对话框的结果: 1 有道具并确认, 2 有道具但取消, 3 道具不足仍确认, 4 道具不足并取消
/// </summary>
public delegate void ShowConsumeGoodDialogAction(ActivityAllVO activityAllVo, byte actionEvent);

/// <summary>
/// 新组队系统: 当前队伍 (Global.Data.CurrentCopyTeamData)、组队目标、自动匹配状态、申请与邀请列表,
/// 以及与服务器之间的组队请求和回应
/// </summary>
public class TeamUIManager
{
    /// <summary>
    /// 组队目标 (TeamTargetList.xml 的 type)
    /// </summary>
    public enum TeamTargetType
    {
        None = 0,
        OutSide = 1,
        /// <summary>
        /// XueSeChengBao and BloodCastle share the value 4, so both names are the same target and a
        /// switch on this enum can use only one of them.
        /// </summary>
        XueSeChengBao = 4,
        BloodCastle = 4,
        DevilSquarl = 5,
        /// <summary>
        /// KaLiMaEasy and KaLiMa share 6; GetSpecialTargetType returns the KaLiMa name.
        /// </summary>
        KaLiMaEasy = 6,
        KaLiMa = 6,
        KaLiMaNormal = 7,
        KaLiMaHard = 8,
        KaLiMaAbyss = 9,
        KaLiMaHell = 10,
        KaLiMaEnd = 11,
        KaLiMaMagic = 12,
        KaLiMaDestory = 13,
        KaLiMaChaos = 14,
        KaLiMaHaoJie = 15,
        KaLiMaXuKong = 16,
        GuZhanChang = 18,
        /// <summary>
        /// WolfSoulEasy and WolfSoul share 24, the same kind of alias as the KaLiMa pair.
        /// </summary>
        WolfSoulEasy = 24,
        WolfSoul = 24,
        WolfSoulNormal = 25,
        WolfSoulHard = 26,
        WolfSoulAbyss = 27,
        WolfSoulHell = 28,
        WolfSoulEnd = 29,
        KaLiMaLieXi = 51,
        KaLiMaCiYuan = 52,
        KaLiMaWeiMian = 53,
        KaLiMaYuZhou = 54,
        KaLiMaAnMie = 55,
    }

    /// <summary>
    /// 自动匹配状态
    /// </summary>
    public enum NewTeamAutoMatchState
    {
        /// <summary>
        /// The declaration order fixes the numbers 0, 1 and 2 that ProcessMatchState casts from the
        /// server's state field and that the match requests send as (int)state.
        /// </summary>
        NotMatch,
        Matching,
        Finish,
    }

    /// <summary>
    /// 进入确认 (发给服务器的值)
    /// </summary>
    public enum NewTeamConfirmEnter
    {
        /// <summary>
        /// These values go to the server as-is through RequestConfirmEnter.
        /// </summary>
        No = 0,
        Yes = 1,
    }

    /// <summary>
    /// 队员与自己的距离
    /// </summary>
    public enum TeamDistanceType
    {
        /// <summary>
        /// None is returned for a role that is not in the current team, and GetDisStr turns it into
        /// an empty string.
        /// </summary>
        None,
        OffLine,
        Near,
        FarAway,
    }

    /// <summary>
    /// 组队目标列表的一组: 组名所在的一行和本组已开放的子目标
    /// </summary>
    public class TeamTargetItemGroupData
    {
        /// <summary>
        /// The row whose Group the members share, found by GetParentDataByGroupID, or the row
        /// itself when its Group is not positive.
        /// </summary>
        public TeamTargetListVO GroupVOData;

        /// <summary>
        /// 组的目标 (组名所在行的 type)
        /// </summary>
        public int type;

        /// <summary>
        /// Holds only the sub-rows that pass IsTargetOpen for the player's level; the group row
        /// itself is never added here.
        /// </summary>
        public List<TeamTargetListVO> OpenSubVODatas = new List<TeamTargetListVO>();
    }

    /// <summary>
    /// 队伍人数上限
    /// </summary>
    public const int TEAM_MAX_PLAYER = 4;

    /// <summary>
    /// 附近队员人数 (含自己) 对应的经验加成百分比
    /// </summary>
    private static readonly int[] TEAM_EXP_UP_RATES = new int[] { 0, 0, 10, 20, 30 };

    // 新组队的请求沿用对应回应的命令号
    private const int CMD_NEWTEAM_TEAM_LIST = 1549;
    /// <summary>
    /// Each of these numbers is passed to SendData by one request method below.
    /// </summary>
    private const int CMD_NEWTEAM_ROLE_MATCH_TEAM = 1551;
    private const int CMD_NEWTEAM_APPLY_LIST = 1554;
    private const int CMD_NEWTEAM_CONFIRM = 1572;
    private const int CMD_NEWTEAM_MATCH_ROLE = 1573;
    private const int CMD_NEWTEAM_MODIFY = 1574;
    private const int CMD_LISTROLES = 234;

    /// <summary>
    /// 当前组队目标, -1 表示没有
    /// </summary>
    public static int CurTeamTarget = -1;

    /// <summary>
    /// 当前自动匹配状态
    /// </summary>
    public static NewTeamAutoMatchState MatchState = NewTeamAutoMatchState.NotMatch;

    /// <summary>
    /// 申请加入本队的玩家 (队长可见)
    /// </summary>
    public static List<CopyTeamMemberData> TeamApplyRoleData = new List<CopyTeamMemberData>();

    /// <summary>
    /// 邀请自己入队的队伍
    /// </summary>
    public static List<CopyTeamData> TeamInviteData = new List<CopyTeamData>();

    /// <summary>
    /// 最近一次的进入确认状态
    /// </summary>
    public static NewTeamMemberConfirmState ConfirmState;

    /// <summary>
    /// 是否有队伍
    /// </summary>
    public static bool HasTeam
    {
        // Global.Data is checked first so the property can be read before player data exists;
        // every other team helper builds on this test.
        get { return Global.Data != null && Global.Data.CurrentCopyTeamData != null; }
    }

    /// <summary>
    /// 自己是否队长
    /// </summary>
    public static bool IsMeLeader
    {
        // Compares the team's LeaderRoleID with the player's own RoleID and is false without a
        // team.
        get { return HasTeam && Global.Data.CurrentCopyTeamData.LeaderRoleID == Global.Data.RoleID; }
    }

    /// <summary>
    /// 队长的等级, 没有队伍时为自己的等级
    /// </summary>
    public static int TeamLeaderLv
    {
        get
        {
            // Falls through to the player's own level both when there is no team and when the
            // leader's RoleID is missing from TeamRoles.
            if (HasTeam)
            {
                CopyTeamMemberData leader = GetCopyMemberTeamData(Global.Data.CurrentCopyTeamData.LeaderRoleID);
                if (leader != null)
                {
                    return leader.Level;
                }
            }
            return Global.Data.roleData.Level;
        }
    }

    #region 数据查询

    /// <summary>
    /// 队伍中角色 roleID 的数据, 不在队伍中时为 null
    /// </summary>
    public static CopyTeamMemberData GetCopyMemberTeamData(int roleID)
    {
        // A null TeamRoles is treated like having no team, so callers get null instead of an
        // exception.
        if (!HasTeam || Global.Data.CurrentCopyTeamData.TeamRoles == null)
        {
            return null;
        }
        List<CopyTeamMemberData> roles = Global.Data.CurrentCopyTeamData.TeamRoles;
        for (int i = 0; i < roles.Count; i++)
        {
            // Null slots are skipped, and the first entry with a matching RoleID wins.
            if (roles[i] != null && roles[i].RoleID == roleID)
            {
                return roles[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 角色 roleID 是否在自己的队伍中
    /// </summary>
    public static bool IsPlayerInCopyTeam(int roleID)
    {
        return GetCopyMemberTeamData(roleID) != null;
    }

    /// <summary>
    /// 队员的距离: 离线, 同地图且在视野内为附近, 否则为远离; 不在队伍中为 None
    /// </summary>
    public static TeamDistanceType GetTeamPlayerDistance(int roleID)
    {
        CopyTeamMemberData member = GetCopyMemberTeamData(roleID);
        if (member == null)
        {
            return TeamDistanceType.None;
        }
        // Only OnlineState 1 counts as online; any other value returns OffLine before the self
        // check, so the player's own entry can also show OffLine.
        if (member.OnlineState != 1)
        {
            return TeamDistanceType.OffLine;
        }
        // An online player is always Near to themself, with no map or sprite lookup.
        if (roleID == Global.Data.RoleID)
        {
            return TeamDistanceType.Near;
        }
        // Near needs both the player's MapCode and a non-null result from
        // ObjectsManager.FindSprite; a member on the same map without a found sprite is FarAway.
        if (member.MapCode == Global.Data.roleData.MapCode && ObjectsManager.FindSprite(roleID) != null)
        {
            return TeamDistanceType.Near;
        }
        return TeamDistanceType.FarAway;
    }

    /// <summary>
    /// 距离的显示文字
    /// </summary>
    public static string GetDisStr(TeamDistanceType type)
    {
        // Only OffLine is localized; Near and FarAway return the literal texts written here.
        switch (type)
        {
            case TeamDistanceType.OffLine:
                return TMLocalization.Get("STR_LIXIAN334");
            case TeamDistanceType.Near:
                return "附近";
            case TeamDistanceType.FarAway:
                return "远离";
        }
        // None and any value not listed give an empty string.
        return string.Empty;
    }

    /// <summary>
    /// 附近的队员人数 (含自己)
    /// </summary>
    public static int GetTeamNearMemberCount()
    {
        if (!HasTeam || Global.Data.CurrentCopyTeamData.TeamRoles == null)
        {
            return 0;
        }
        int count = 0;
        List<CopyTeamMemberData> roles = Global.Data.CurrentCopyTeamData.TeamRoles;
        for (int i = 0; i < roles.Count; i++)
        {
            // Each member goes through GetTeamPlayerDistance, which also counts the player: two
            // nearby teammates plus the player give 3.
            if (roles[i] != null && GetTeamPlayerDistance(roles[i].RoleID) == TeamDistanceType.Near)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 附近队员人数对应的经验加成百分比
    /// </summary>
    public static int GetTeamExpUpRate(int nearCount)
    {
        // A count of zero or less gets no bonus.
        if (nearCount <= 0)
        {
            return 0;
        }
        // Counts past the table are capped at its last entry: with five entries, a count of 7
        // returns 30.
        if (nearCount >= TEAM_EXP_UP_RATES.Length)
        {
            return TEAM_EXP_UP_RATES[TEAM_EXP_UP_RATES.Length - 1];
        }
        // Otherwise the count indexes the table directly: 1 gives 0, 2 gives 10, 3 gives 20 and 4
        // gives 30.
        return TEAM_EXP_UP_RATES[nearCount];
    }

    /// <summary>
    /// 副本难度名称
    /// </summary>
    public static string GetFubenLevelStr(int fubenLevel)
    {
        return TeamManager.GetFubenLevelStr(fubenLevel);
    }

    /// <summary>
    /// 活动场景里固定的组队目标; 野外为 OutSide
    /// </summary>
    public static TeamTargetType GetSpecialTargetType(SceneUIClasses sceneType)
    {
        // Scenes with a fixed team target; the temple scene uses the KaLiMa alias of 6 and
        // KFMiJiShouHuFuBen uses the WolfSoul alias of 24.
        switch (sceneType)
        {
            case SceneUIClasses.Demon:
                return TeamTargetType.DevilSquarl;
            case SceneUIClasses.BloodCastle:
                return TeamTargetType.BloodCastle;
            case SceneUIClasses.KaLiMaTemple:
                return TeamTargetType.KaLiMa;
            case SceneUIClasses.KFMiJiShouHuFuBen:
                return TeamTargetType.WolfSoul;
            case SceneUIClasses.GuZhanChang:
                return TeamTargetType.GuZhanChang;
        }
        // Every other scene counts as OutSide.
        return TeamTargetType.OutSide;
    }

    /// <summary>
    /// 副本 fubenID 对应的组队目标 (TeamTargetList 的 Data 列列出副本), 没有时为 0
    /// </summary>
    public static int GetTargetTypeByFuBenID(int fubenID)
    {
        // Rows are scanned in table order, and the first row whose Data lists the dungeon wins, so
        // a dungeon listed twice resolves to the earlier row.
        ListView<TeamTargetListVO> dataList = ConfigVO<TeamTargetListVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // A row with no Data can never match.
            if (string.IsNullOrEmpty(dataList[i].Data))
            {
                continue;
            }
            // Commas and bars are both separators: for Data "101,102|103" the IDs are 101, 102 and
            // 103, and fubenID 103 returns this row's type.
            string[] ids = dataList[i].Data.Split(',', '|');
            for (int j = 0; j < ids.Length; j++)
            {
                if (Global.SafeConvertToInt32(ids[j]) == fubenID)
                {
                    return dataList[i].type;
                }
            }
        }
        // Both ByFuBenID handlers treat this 0 as not found.
        return 0;
    }

    /// <summary>
    /// 组队目标列表: 按组 (组名所在行的 ID) 排列, 每组带已开放的子目标
    /// </summary>
    public static Dictionary<int, TeamTargetItemGroupData> GetShowTeamGroupData()
    {
        // The dictionary is keyed by the parent row's ID, so all rows that share a Group collapse
        // into one entry.
        Dictionary<int, TeamTargetItemGroupData> dic = new Dictionary<int, TeamTargetItemGroupData>();
        ListView<TeamTargetListVO> dataList = ConfigVO<TeamTargetListVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            TeamTargetListVO vo = dataList[i];
            // A row with a positive Group uses the first table row of that Group as its parent,
            // and a row with Group 0 or less is its own parent. Example: rows A (Group 3), B
            // (Group 3) and C (Group 0) give two entries, A with sub B and C with no subs.
            TeamTargetListVO parent = vo.Group > 0 ? TeamTargetListVO.GetParentDataByGroupID(vo.Group) : vo;
            if (parent == null)
            {
                parent = vo;
            }
            TeamTargetItemGroupData group;
            // The entry is created by whichever row reaches its parent first, and it carries the
            // parent's row and type.
            if (!dic.TryGetValue(parent.ID, out group))
            {
                group = new TeamTargetItemGroupData();
                group.GroupVOData = parent;
                group.type = parent.type;
                dic.Add(parent.ID, group);
            }
            // The parent row is never listed as its own sub-target; subs locked for the player's
            // level are left out, but their group still appears.
            if (vo != parent && IsTargetOpen(vo))
            {
                group.OpenSubVODatas.Add(vo);
            }
        }
        return dic;
    }

    /// <summary>
    /// 子目标是否已开放: Level 列 "min,max|min,max" 中最低的 min 不高于自己的等级
    /// </summary>
    private static bool IsTargetOpen(TeamTargetListVO vo)
    {
        // A row with no Level value is always open.
        if (string.IsNullOrEmpty(vo.Level))
        {
            return true;
        }
        int roleLv = Global.Data.roleData.Level;
        // Only lower bounds are tested. For "10,50|80,100", a level-30 player passes on the first
        // range because 10 <= 30, and a level-5 player fails both ranges and gets false.
        string[] ranges = vo.Level.Split('|');
        for (int i = 0; i < ranges.Length; i++)
        {
            string[] lvs = ranges[i].Split(',');
            // A piece without exactly two comma-separated parts is skipped, not counted as open.
            if (lvs.Length == 2 && Global.SafeConvertToInt32(lvs[0]) <= roleLv)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 组队操作

    /// <summary>
    /// 组队进入: 没有队伍时以 target 为目标创建队伍; 队长切换目标并发起进入确认; 队员不能发起
    /// </summary>
    public static void TeamEnterHandler(int target, int subID = -1)
    {
        // Non-positive targets, such as the 0 from GetTargetTypeByFuBenID, are ignored.
        if (target <= 0)
        {
            return;
        }
        // Without a team the call only creates one with -1 levels and this target; no enter
        // confirmation is sent in that case.
        if (!HasTeam)
        {
            RequestCreateTeam(-1, -1, target);
            return;
        }
        // A member who is not the leader only gets the hint, and nothing is sent.
        if (!IsMeLeader)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGCAIYOU5465"));
            return;
        }
        // The modify request goes first and keeps the team's current level range, so the server
        // switches the target before the confirmation that follows; both are sent without waiting
        // for a reply.
        if (CurTeamTarget != target)
        {
            CopyTeamData team = Global.Data.CurrentCopyTeamData;
            RequestModifyTeam(team.MinLevel, team.MaxLvl, target);
        }
        // Yes starts the enter confirmation that RespondTeamConfirmState later shows.
        RequestConfirmEnter(NewTeamConfirmEnter.Yes);
    }

    /// <summary>
    /// Turns a dungeon ID into its team target and enters with it, logging an error when
    /// TeamTargetList has no row for that dungeon.
    /// </summary>
    public static void TeamEnterHandlerByFubenID(int fubenID)
    {
        int target = GetTargetTypeByFuBenID(fubenID);
        if (target <= 0)
        {
            Debug.LogError("TeamTargetList 中没有副本 " + fubenID);
            return;
        }
        TeamEnterHandler(target, fubenID);
    }

    /// <summary>
    /// 自动匹配开关: 有队伍时队长为队伍匹配队员, 没有队伍时为自己匹配队伍; 正在匹配同一目标时取消
    /// </summary>
    public static void AutoMatchHandler(int target, int subID = -1)
    {
        if (target <= 0)
        {
            return;
        }
        // The call cancels only when matching is already running on this same target; any other
        // state or target starts matching. Example: with MatchState Matching and CurTeamTarget 6,
        // target 6 gives NotMatch and target 7 gives Matching.
        NewTeamAutoMatchState state = (MatchState == NewTeamAutoMatchState.Matching && CurTeamTarget == target)
            ? NewTeamAutoMatchState.NotMatch : NewTeamAutoMatchState.Matching;
        if (HasTeam)
        {
            if (!IsMeLeader)
            {
                Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGCAIYOU5465"));
                return;
            }
            // A full team, with a TeamRoles count at TEAM_MAX_PLAYER or more, cannot start
            // matching but can still cancel.
            if (state == NewTeamAutoMatchState.Matching && Global.Data.CurrentCopyTeamData.TeamRoles != null
                && Global.Data.CurrentCopyTeamData.TeamRoles.Count >= TEAM_MAX_PLAYER)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANDUIWUYIMAN6826"));
                return;
            }
            // A leader matches members for the team, while a player without a team matches into a
            // team, with subID passed on.
            RequestAutoMatchRole(target, state);
        }
        else
        {
            RequestAutoMatchTeam(target, state, subID);
        }
    }

    /// <summary>
    /// Uses the same lookup and error log as TeamEnterHandlerByFubenID, then toggles auto matching
    /// for that target.
    /// </summary>
    public static void AutoMatchHandlerByFuBenID(int fubenID)
    {
        int target = GetTargetTypeByFuBenID(fubenID);
        if (target <= 0)
        {
            Debug.LogError("TeamTargetList 中没有副本 " + fubenID);
            return;
        }
        AutoMatchHandler(target, fubenID);
    }

    /// <summary>
    /// 队长进入前确认消耗道具 (活动的 NeedGoods "goodsID,count")
    /// </summary>
    public static void ShowConsumeGoodDialog(ActivityTeamType teamType, ShowConsumeGoodDialogAction onAction)
    {
        // The activity row is found by the numeric value of the team type.
        ActivityAllVO vo = ActivityAllVO.GetDataByTeamType((int)teamType);
        int goodsID;
        int goodsNum;
        // With no activity row or no parsable NeedGoods nothing is consumed, and onAction gets 1
        // at once; vo may be null there.
        if (vo == null || !ParseNeedGoods(vo.NeedGoods, out goodsID, out goodsNum))
        {
            if (onAction != null)
            {
                onAction(vo, 1);
            }
            return;
        }
        GoodsData goodsData = new GoodsData();
        goodsData.GoodsID = goodsID;
        goodsData.GCount = goodsNum;
        string text = TMLocalization.Get("STR_JINRUXIAOHAO289") + GoodsManager.GetGoodsNameByID(goodsID) + "x" + goodsNum;
        // The player's total count of the item, compared with the needed number, picks the enough
        // dialog or the lacking dialog; both show goodsData for the item.
        if (GoodsManager.GetTotalGoodsCountByID(goodsID) >= goodsNum)
        {
            DalbeNo.MessageBox(text, delegate
            {
                if (onAction != null)
                {
                    onAction(vo, 1);
                }
            }, delegate
            {
                if (onAction != null)
                {
                    onAction(vo, 2);
                }
            }, string.Empty, string.Empty, true, -1, null, goodsData);
        }
        else
        {
            // The lacking case wraps the same text in a color markup tag and reports 3 or 4
            // instead of 1 or 2.
            DalbeNo.MessageBox("[f94f4f]" + text + "[-]", delegate
            {
                if (onAction != null)
                {
                    onAction(vo, 3);
                }
            }, delegate
            {
                if (onAction != null)
                {
                    onAction(vo, 4);
                }
            }, string.Empty, string.Empty, true, -1, null, goodsData);
        }
    }

    /// <summary>
    /// 活动所需道具是否足够: 足够时调用 onEnough, 不足时提示并调用 onLack
    /// </summary>
    public static void judgmentGoodEnough(ActivityAllVO vo, Action onEnough, Action onLack)
    {
        int goodsID;
        int goodsNum;
        // A missing vo or a NeedGoods that does not parse counts as enough, so onEnough runs
        // without any item check.
        if (vo == null || !ParseNeedGoods(vo.NeedGoods, out goodsID, out goodsNum)
            || GoodsManager.GetTotalGoodsCountByID(goodsID) >= goodsNum)
        {
            if (onEnough != null)
            {
                onEnough();
            }
            return;
        }
        // Lacking items only produce a hint with the item name and count before onLack runs; no
        // dialog opens.
        Super.HintMainText(TMLocalization.Get("STR_JINRUXIAOHAO289") + GoodsManager.GetGoodsNameByID(goodsID) + "x" + goodsNum);
        if (onLack != null)
        {
            onLack();
        }
    }

    /// <summary>
    /// Parses NeedGoods as "goodsID,count": "1001,2" gives 1001, 2 and true, while a string with
    /// one or three parts, or a non-positive ID or count, returns false.
    /// </summary>
    private static bool ParseNeedGoods(string needGoods, out int goodsID, out int goodsNum)
    {
        // Zeroed first so the early false returns leave both outputs at 0.
        goodsID = 0;
        goodsNum = 0;
        if (string.IsNullOrEmpty(needGoods))
        {
            return false;
        }
        string[] goods = needGoods.Split(',');
        if (goods.Length != 2)
        {
            return false;
        }
        goodsID = Global.SafeConvertToInt32(goods[0]);
        goodsNum = Global.SafeConvertToInt32(goods[1]);
        return goodsID > 0 && goodsNum > 0;
    }

    /// <summary>
    /// 关闭所有组队界面
    /// </summary>
    public static void CloseTeamUI()
    {
        // Each window is closed only if it exists and is open.
        CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewShow);
        CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewTargetList);
        CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewModify);
        CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewReady);
        CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewInvite);
        CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewApplyList);
    }

    /// <summary>
    /// 退出登录时清除组队数据
    /// </summary>
    public static void ClearAllData()
    {
        // Resets every static the manager owns, plus the two TeamShowUILogic cooldowns, so a new
        // login starts with no target, no matching and empty lists.
        CurTeamTarget = -1;
        MatchState = NewTeamAutoMatchState.NotMatch;
        // The lists are cleared in place here, while RespondTeamApplyListData and
        // RespondTeamInviteListData replace them with new list objects.
        TeamApplyRoleData.Clear();
        TeamInviteData.Clear();
        ConfirmState = null;
        TeamShowUILogic.HurryUpCD = 0;
        TeamShowUILogic.CallUpCD = 0;
    }

    #endregion

    #region 请求

    /// <summary>
    /// The first field of every formatted request.
    /// </summary>
    private static int RoleID
    {
        get { return Global.Data.RoleID; }
    }

    /// <summary>
    /// Returns 0 without a team, so team commands sent then carry team ID 0.
    /// </summary>
    private static long CurTeamID
    {
        get { return HasTeam ? Global.Data.CurrentCopyTeamData.TeamID : 0; }
    }

    /// <summary>
    /// 创建队伍 (等级 -1 由服务器取默认)
    /// </summary>
    public static void RequestCreateTeam(int minLv, int maxLv, int target)
    {
        // Unlike the formatted requests, creation goes through SpriteCopyTeam with the Create
        // command and the target before the levels.
        GameInstance.Game.SpriteCopyTeam(TeamCmds.Create, target, minLv, maxLv);
    }

    /// <summary>
    /// 修改队伍的目标和等级 (队长)
    /// </summary>
    public static void RequestModifyTeam(int minLv, int maxLv, int target)
    {
        // Fields are joined with colons: RoleID 1000, target 6 and levels 1 to 400 send
        // "1000:6:1:400".
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, target, minLv, maxLv), CMD_NEWTEAM_MODIFY);
    }

    /// <summary>
    /// 查询目标 target (子目标 subID) 的队伍列表
    /// </summary>
    public static void RequestTeamListData(int target, int subID = -1)
    {
        // A subID of -1 is sent as-is when no sub-target is chosen.
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", RoleID, target, subID), CMD_NEWTEAM_TEAM_LIST);
    }

    /// <summary>
    /// 没有队伍时为自己自动匹配队伍 (或取消)
    /// </summary>
    public static void RequestAutoMatchTeam(int target, NewTeamAutoMatchState state, int subID = -1)
    {
        // (int)state sends 1 to start or 0 to cancel, followed by subID.
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}:{3}", RoleID, target, (int)state, subID), CMD_NEWTEAM_ROLE_MATCH_TEAM);
    }

    /// <summary>
    /// 队长为队伍自动匹配队员 (或取消)
    /// </summary>
    public static void RequestAutoMatchRole(int target, NewTeamAutoMatchState state)
    {
        // Unlike the personal match request, this one has no subID field.
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", RoleID, target, (int)state), CMD_NEWTEAM_MATCH_ROLE);
    }

    /// <summary>
    /// 申请加入队伍
    /// </summary>
    public static void RequestJoinTeam(long teamID)
    {
        // Applying goes through SpriteCopyTeam with the Apply command and the chosen team's ID.
        GameInstance.Game.SpriteCopyTeam(TeamCmds.Apply, teamID);
    }

    /// <summary>
    /// 邀请角色入队
    /// </summary>
    public static void RequestInviteRole(int roleID)
    {
        // Roles already in the current team are not invited again.
        if (IsPlayerInCopyTeam(roleID))
        {
            return;
        }
        // The last argument is 1 when the player's TeamFreePick setting is on and 0 otherwise.
        GameInstance.Game.SpriteTeam((int)TeamCmds.Invite, roleID, 0, Global.Data.SysSetting.TeamFreePick ? 1 : 0);
    }

    /// <summary>
    /// 踢出队员 (队长)
    /// </summary>
    public static void RequestKickOutTeam(int roleID)
    {
        // Uses CurTeamID, so the command carries 0 when called without a team.
        GameInstance.Game.SpriteCopyTeam(TeamCmds.GetAway, CurTeamID, roleID);
    }

    /// <summary>
    /// 移交队长
    /// </summary>
    public static void RequestChangeLeader(int roleID)
    {
        GameInstance.Game.SpriteCopyTeam(TeamCmds.AppointLeader, CurTeamID, roleID);
    }

    /// <summary>
    /// 离开队伍; showHint 时提示已离开
    /// </summary>
    public static void RequestLeaveTeam(bool showHint)
    {
        // No request is sent without a team.
        if (!HasTeam)
        {
            return;
        }
        GameInstance.Game.SpriteCopyTeam(TeamCmds.LeaveTeam, CurTeamID);
        // The hint is shown right after sending, before any server reply.
        if (showHint)
        {
            Super.HintMainText(TMLocalization.Get("STR_BUZAIBENDUIWU5481"));
        }
    }

    /// <summary>
    /// 队员催促队长开始
    /// </summary>
    public static void RequestLeaderHurryUp()
    {
        // Sent with the Ready command and the current team ID.
        GameInstance.Game.SpriteCopyTeam(TeamCmds.Ready, CurTeamID);
    }

    /// <summary>
    /// 进入确认: 队长发起, 队员同意或拒绝
    /// </summary>
    public static void RequestConfirmEnter(NewTeamConfirmEnter confirm)
    {
        // The leader and the members share this request; only the confirm value differs.
        GameInstance.Game.SendData(string.Format("{0}:{1}", RoleID, (int)confirm), CMD_NEWTEAM_CONFIRM);
    }

    /// <summary>
    /// 附近的玩家 (SerchType), 回应由 LISTROLES 送到邀请界面
    /// </summary>
    public static void RequestNearRole(int serchType)
    {
        // The search type is passed through unchanged after RoleID.
        GameInstance.Game.SendData(string.Format("{0}:{1}", RoleID, serchType), CMD_LISTROLES);
    }

    /// <summary>
    /// 申请入队的玩家列表 (队长)
    /// </summary>
    public static void RequestApplyListData()
    {
        // The request carries only RoleID.
        GameInstance.Game.SendData(string.Format("{0}", RoleID), CMD_NEWTEAM_APPLY_LIST);
    }

    #endregion

    #region 回应

    /// <summary>
    /// 队伍数据 (1570): 没有队伍时为空或队长为负
    /// </summary>
    public static void RespondNewTeamData(MUSocketConnectEventArgs e)
    {
        // The whole byte buffer is deserialized as one CopyTeamData.
        CopyTeamData data = DataHelperEx.BytesToObject<CopyTeamData>(e.bytesData, 0, e.bytesData.Length);
        // A team with no positive leader or no members is treated as no team; this also makes sure
        // SetTeamData only ever sees a non-empty TeamRoles.
        if (data != null && (data.LeaderRoleID <= 0 || data.TeamRoles == null || data.TeamRoles.Count <= 0))
        {
            data = null;
        }
        // Read before SetTeamData replaces the team, so the code below can tell a newly gained
        // team from an update.
        bool hadTeam = HasTeam;
        SetTeamData(data);

        if (data != null && !hadTeam)
        {
            // 刚创建或加入的队伍: 从目标列表转到队伍界面
            TMUIBase targetList = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewTargetList);
            // Only when the target list is open does it close and open the team window; otherwise
            // the new team only triggers the refresh in SetTeamData.
            if (targetList != null && targetList.isOpen())
            {
                targetList.Close();
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewShow, true, false, true, true);
            }
        }
    }

    /// <summary>
    /// 一个队员的数据变化 (1571)
    /// </summary>
    public static void RespondTeamMemberData(MUSocketConnectEventArgs e)
    {
        // The whole byte buffer is one member record.
        CopyTeamMemberData member = DataHelperEx.BytesToObject<CopyTeamMemberData>(e.bytesData, 0, e.bytesData.Length);
        if (member == null || !HasTeam || Global.Data.CurrentCopyTeamData.TeamRoles == null)
        {
            return;
        }
        // The incoming member replaces the matching entry in place and keeps its slot; a member
        // not already in TeamRoles is ignored, and nothing is refreshed.
        List<CopyTeamMemberData> roles = Global.Data.CurrentCopyTeamData.TeamRoles;
        for (int i = 0; i < roles.Count; i++)
        {
            if (roles[i] != null && roles[i].RoleID == member.RoleID)
            {
                roles[i] = member;
                RefreshTeamUI();
                return;
            }
        }
    }

    /// <summary>
    /// 进入确认状态 (1572): 打开确认界面并刷新
    /// </summary>
    public static void RespondTeamConfirmState(MUSocketConnectEventArgs e)
    {
        NewTeamMemberConfirmState state = DataHelperEx.BytesToObject<NewTeamMemberConfirmState>(e.bytesData, 0, e.bytesData.Length);
        // Stored even without a team, so ConfirmState always holds the last message received.
        ConfirmState = state;
        if (!HasTeam)
        {
            return;
        }
        TeamReadyUILogic readyUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewReady) as TeamReadyUILogic;
        // A null state only closes the ready window if it is open.
        if (state == null)
        {
            if (readyUI != null && readyUI.isOpen())
            {
                readyUI.Close();
            }
            return;
        }
        // After DalbeNo.UI opens the window the instance is fetched again, so SetData reaches the
        // window that was just opened.
        if (readyUI == null || !readyUI.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewReady, true, false, true, true);
            readyUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewReady) as TeamReadyUILogic;
        }
        if (readyUI != null && readyUI.isOpen())
        {
            readyUI.SetData(state);
        }
    }

    /// <summary>
    /// 队长为队伍匹配队员的状态 (1573): "结果:目标:状态"
    /// </summary>
    public static void RespondTeamMatchState(MUSocketConnectEventArgs e)
    {
        // Shares ProcessMatchState with the personal match reply, because both carry result,
        // target and state.
        ProcessMatchState(e);
    }

    /// <summary>
    /// 个人匹配队伍的状态 (1551): "结果:目标:状态"
    /// </summary>
    public static void RespondRoleMatchTeam(MUSocketConnectEventArgs e)
    {
        ProcessMatchState(e);
    }

    /// <summary>
    /// Used for both match replies: an error result goes to the shared error handler, and otherwise
    /// MatchState and CurTeamTarget are updated and the match buttons refresh.
    /// </summary>
    private static void ProcessMatchState(MUSocketConnectEventArgs e)
    {
        // Messages with fewer than three fields are dropped silently.
        if (e.fields == null || e.fields.Length < 3)
        {
            return;
        }
        // A negative result goes to DuoRenFuBenUIlogic.ProcessErrorCode and leaves the match state
        // untouched.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            DuoRenFuBenUIlogic.ProcessErrorCode(e.fields);
            return;
        }
        int target = Global.SafeConvertToInt32(e.fields[1]);
        // The third field is cast straight to the enum: 0 is NotMatch, 1 is Matching and 2 is
        // Finish.
        MatchState = (NewTeamAutoMatchState)Global.SafeConvertToInt32(e.fields[2]);
        // With a team, the target comes from the team data, not from the message's target field.
        if (HasTeam)
        {
            CurTeamTarget = Global.Data.CurrentCopyTeamData.TeamTargetType;
        }
        else
        {
            // Without a team the message's target is kept only while Matching; Finish or NotMatch
            // clears it to -1.
            CurTeamTarget = MatchState == NewTeamAutoMatchState.Matching ? target : -1;
        }
        RefreshMatchStateUI();
    }

    /// <summary>
    /// 队伍目标变化 (1574): "结果:目标:最低等级:最高等级"
    /// </summary>
    public static void RespondTeamTargetChange(MUSocketConnectEventArgs e)
    {
        // The reply needs all four fields: result, target, minimum level and maximum level.
        if (e.fields == null || e.fields.Length < 4)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            DuoRenFuBenUIlogic.ProcessErrorCode(e.fields);
            return;
        }
        // A successful result without a team changes nothing.
        if (!HasTeam)
        {
            return;
        }
        // Writes the new target and level range into the shared team object and copies the target
        // into CurTeamTarget before both refreshes.
        CopyTeamData team = Global.Data.CurrentCopyTeamData;
        team.TeamTargetType = Global.SafeConvertToInt32(e.fields[1]);
        team.MinLevel = Global.SafeConvertToInt32(e.fields[2]);
        team.MaxLvl = Global.SafeConvertToInt32(e.fields[3]);
        CurTeamTarget = team.TeamTargetType;
        RefreshTeamUI();
        RefreshMatchStateUI();
    }

    /// <summary>
    /// 队伍列表 (1549)
    /// </summary>
    public static void RespondTeamListData(MUSocketConnectEventArgs e)
    {
        CopySearchTeamData data = DataHelperEx.BytesToObject<CopySearchTeamData>(e.bytesData, 0, e.bytesData.Length);
        // Stored in TeamManager.CopyTeamSearchData even when the target list window is closed.
        TeamManager.CopyTeamSearchData = data;
        TeamTargetListUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewTargetList) as TeamTargetListUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.RespondTeamListData(data);
        }
    }

    /// <summary>
    /// 申请入队的结果 (1541): "结果:队伍ID"
    /// </summary>
    public static void RespondTeamApplyResult(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        // A negative result goes to the shared error handler; any other result only shows the
        // request-sent hint.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            DuoRenFuBenUIlogic.ProcessErrorCode(e.fields);
            return;
        }
        Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_SHENQINGRUDUIQINGQIU3401")));
    }

    /// <summary>
    /// 同意或拒绝邀请的结果 (1544): "结果:队伍ID"
    /// </summary>
    public static void RespondTeamAgreeRefuseInviteResult(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            DuoRenFuBenUIlogic.ProcessErrorCode(e.fields);
            return;
        }
        // When a team ID is present, every invite from that team is removed, walking backwards so
        // RemoveAt does not skip the next entry.
        if (e.fields.Length > 1)
        {
            long teamID = Global.SafeConvertToInt64(e.fields[1]);
            for (int i = TeamInviteData.Count - 1; i >= 0; i--)
            {
                if (TeamInviteData[i] != null && TeamInviteData[i].TeamID == teamID)
                {
                    TeamInviteData.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 申请入队的玩家列表 (1554)
    /// </summary>
    public static void RespondTeamApplyListData(MUSocketConnectEventArgs e)
    {
        List<CopyTeamMemberData> list = DataHelperEx.BytesToObject<List<CopyTeamMemberData>>(e.bytesData, 0, e.bytesData.Length);
        // A null list becomes an empty one; the field gets a new list object, so earlier
        // references keep the old contents.
        TeamApplyRoleData = list ?? new List<CopyTeamMemberData>();
        // The apply hint goes only to the leader, and only when the list is not empty.
        if (IsMeLeader && TeamApplyRoleData.Count > 0)
        {
            HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (hintQueue != null)
            {
                hintQueue.AddNewHint(HintQueueUILogic.HintTypes.TeamRequest);
            }
        }
        // Only an open team window has its apply button refreshed.
        TeamShowUILogic showUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewShow) as TeamShowUILogic;
        if (showUI != null && showUI.isOpen())
        {
            showUI.RefreshApplyBtn();
        }
    }

    /// <summary>
    /// 邀请自己入队的队伍列表 (1576)
    /// </summary>
    public static void RespondTeamInviteListData(MUSocketConnectEventArgs e)
    {
        List<CopyTeamData> list = DataHelperEx.BytesToObject<List<CopyTeamData>>(e.bytesData, 0, e.bytesData.Length);
        // Uses the same null handling and replacement as the apply list.
        TeamInviteData = list ?? new List<CopyTeamData>();
        // Invite hints are only shown to a player who has no team.
        if (!HasTeam && TeamInviteData.Count > 0)
        {
            HintQueueUILogic hintQueue = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (hintQueue != null)
            {
                hintQueue.AddNewHint(HintQueueUILogic.HintTypes.TeamInvite);
            }
        }
    }

    /// <summary>
    /// 好友的组队邀请 (1304): "队长ID:队长名:副本ID:队伍ID"
    /// </summary>
    public static void RespondTeamNotifyFriend(MUSocketConnectEventArgs e)
    {
        // The message is ignored when it has fewer than four fields or when the player already has
        // a team.
        if (e.fields == null || e.fields.Length < 4 || HasTeam)
        {
            return;
        }
        int leaderRoleID = Global.SafeConvertToInt32(e.fields[0]);
        string leaderName = e.fields[1];
        int fuBenID = Global.SafeConvertToInt32(e.fields[2]);
        long teamID = Global.SafeConvertToInt64(e.fields[3]);
        // An invitation where the player is the leader is not shown.
        if (leaderRoleID == Global.Data.RoleID)
        {
            return;
        }
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null)
        {
            mainUI.ShowYaoQingTip(YaoQingTipType.TeamFubenInvite, leaderRoleID, leaderName, fuBenID, teamID);
        }
    }

    #endregion

    #region 刷新界面

    /// <summary>
    /// 设置当前队伍 (队长排在第一位) 并刷新界面
    /// </summary>
    private static void SetTeamData(CopyTeamData data)
    {
        // Moves the leader to index 0 by swapping with the current first entry, so the other
        // members' order can change: [A, B, L, C] with leader L becomes [L, B, A, C]. If the
        // leader is not found, leaderIndex stays 0 and nothing moves.
        if (data != null)
        {
            int leaderIndex = 0;
            // TeamRoles is read without a null check; RespondNewTeamData has already turned teams
            // with null or empty TeamRoles into null.
            for (int i = 0; i < data.TeamRoles.Count; i++)
            {
                if (data.TeamRoles[i] != null && data.TeamRoles[i].RoleID == data.LeaderRoleID)
                {
                    leaderIndex = i;
                    break;
                }
            }
            if (leaderIndex != 0)
            {
                CopyTeamMemberData temp = data.TeamRoles[0];
                data.TeamRoles[0] = data.TeamRoles[leaderIndex];
                data.TeamRoles[leaderIndex] = temp;
            }
        }

        // The team is replaced as a whole, and nothing from the old team object is carried over.
        Global.Data.CurrentCopyTeamData = data;
        if (data != null)
        {
            CurTeamTarget = data.TeamTargetType;
        }
        else
        {
            // Losing the team resets the target, matching, apply list and confirm state, but
            // TeamInviteData is kept.
            CurTeamTarget = -1;
            MatchState = NewTeamAutoMatchState.NotMatch;
            TeamApplyRoleData.Clear();
            ConfirmState = null;
        }
        // Both refreshes run whether a team was set or cleared.
        RefreshTeamUI();
        RefreshMatchStateUI();
    }

    /// <summary>
    /// Pushes the current team into the open team window, closes the ready, modify and apply
    /// windows once there is no team, and refreshes the mini task box list and the main UI team
    /// chat button.
    /// </summary>
    private static void RefreshTeamUI()
    {
        GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
        TeamShowUILogic showUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewShow) as TeamShowUILogic;
        if (showUI != null && showUI.isOpen())
        {
            showUI.SetTeamData(Global.Data.CurrentCopyTeamData);
        }
        if (Global.Data.CurrentCopyTeamData == null)
        {
            CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewReady);
            CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewModify);
            CloseWindow(E_UIWindows_Type.E_UIWindows_TeamNewApplyList);
        }
        if (frame.m_TaskBoxMiniUILogic != null)
        {
            frame.m_TaskBoxMiniUILogic.RefreshTeamList();
        }
        if (frame.m_MainUILogic != null)
        {
            frame.m_MainUILogic.SetDuiWuChatBtn();
        }
    }

    /// <summary>
    /// 匹配状态变化后刷新带匹配按钮的界面
    /// </summary>
    private static void RefreshMatchStateUI()
    {
        // Every window with a match button is refreshed only if its instance exists and is open.
        GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();

        TeamShowUILogic showUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewShow) as TeamShowUILogic;
        if (showUI != null && showUI.isOpen())
        {
            showUI.SetMatchState(MatchState);
        }
        TeamTargetListUILogic targetUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewTargetList) as TeamTargetListUILogic;
        if (targetUI != null && targetUI.isOpen())
        {
            targetUI.SetMatchState(MatchState);
        }
        ActivityDevilSquareUILogic devilUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoGuangChang) as ActivityDevilSquareUILogic;
        if (devilUI != null && devilUI.isOpen())
        {
            devilUI.RefreshMatchState();
        }
        BloodCastleActivityUILogic bloodUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheZhiLu) as BloodCastleActivityUILogic;
        if (bloodUI != null && bloodUI.isOpen())
        {
            bloodUI.RefreshMatchState();
        }
        ActivityKaLiMaTempleUILogic kalimaUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KaLiMaUILogic) as ActivityKaLiMaTempleUILogic;
        if (kalimaUI != null && kalimaUI.isOpen())
        {
            kalimaUI.RefreshMatchState();
        }
        // The wolf soul window is the same ActivityKaLiMaTempleUILogic class as the temple, under
        // a different window type.
        ActivityKaLiMaTempleUILogic wolfUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic) as ActivityKaLiMaTempleUILogic;
        if (wolfUI != null && wolfUI.isOpen())
        {
            wolfUI.RefreshMatchState();
        }
        // These four window types share ActivityBingHuoUILogic; the array is built again on each
        // call.
        E_UIWindows_Type[] bingHuoTypes = new E_UIWindows_Type[]
        {
            E_UIWindows_Type.E_UIWindows_WangZheXiaGu,
            E_UIWindows_Type.E_UIWindows_TieXueLuJing,
            E_UIWindows_Type.E_UIWindows_DragonBattle,
            E_UIWindows_Type.E_UIWindow_ActivityHYSY,
        };
        for (int i = 0; i < bingHuoTypes.Length; i++)
        {
            ActivityBingHuoUILogic ui = frame.GetUIInstanceByType(bingHuoTypes[i]) as ActivityBingHuoUILogic;
            if (ui != null && ui.isOpen())
            {
                ui.RefreshMatchState();
            }
        }
        FuBenBaseUILogic fubenUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseFuBenUIlogic) as FuBenBaseUILogic;
        if (fubenUI != null && fubenUI.isOpen())
        {
            fubenUI.RefreshMatchState();
        }
        WuZiCaiJiTaskUILogic wuziUI = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WuZiCaiJi) as WuZiCaiJiTaskUILogic;
        if (wuziUI != null && wuziUI.isOpen())
        {
            wuziUI.RefreshMatchState();
        }
        // The mini task box team list is refreshed on match changes as well as on team changes.
        if (frame.m_TaskBoxMiniUILogic != null)
        {
            frame.m_TaskBoxMiniUILogic.RefreshTeamList();
        }
    }

    /// <summary>
    /// Closes a window only if its instance exists and is open; missing or closed windows are left
    /// alone.
    /// </summary>
    private static void CloseWindow(E_UIWindows_Type type)
    {
        TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(type);
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
    }

    #endregion
}
