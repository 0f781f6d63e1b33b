/*
 * Static helpers for the King of Battle event. They send the page-info, sign-up and enter
 * requests, each carrying only the role ID, and they handle the sign-up and enter replies. A
 * successful sign-up reply triggers a new page-info request, so the stored page data can reflect
 * the sign-up. Failures show the localized failure text followed by the negative code. The sign-up
 * cost is read from a system parameter and indexed by guild level.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using UnityEngine;

public class FightTeamFightManager
{

    /// <summary>
    /// 王者战场对战的一方
    /// </summary>
    public enum FightTeamPKSide
    {
        Red,
        Blue,
    }

    // 王者战场: 活动页信息 (回应 1194)、报名 (1819)、进入 (1820)
    private const int CMD_KINGOFBATTLE_GET_PAGE_INFOR = 1194;
    private const int CMD_KINGOFBATTLE_JOIN = 1819;
    private const int CMD_KINGOFBATTLE_ENTER = 1820;

    /// <summary>
    /// 最近一次的王者战场活动页信息
    /// </summary>
    public static KingOfBattlePageInfo FightTeamFightData;

    /// <summary>
    /// 战盟等级 zhanMengLevel 报名要花的战盟资金 (系统参数 KingOfBattleSignUpCost "等级1花费|等级2花费…", 超出时取最后一项)
    /// </summary>
    public static int GetSignUpCostJiJin(int zhanMengLevel)
    {
        string costStr = ConfigSystemParam.GetSystemParamByName("KingOfBattleSignUpCost", true);
        if (string.IsNullOrEmpty(costStr))
        {
            return 0;
        }
        string[] costs = costStr.Split('|');
        // Levels map to list positions starting from one and are clamped. With "100|200|300",
        // level 1 gives 100, level 0 or below also gives 100, and level 7 gives 300.
        int index = zhanMengLevel - 1;
        if (index < 0)
        {
            index = 0;
        }
        if (index >= costs.Length)
        {
            index = costs.Length - 1;
        }
        return Global.SafeConvertToInt32(costs[index]);
    }

    public static void RequestKingOfBattlePageInfo()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_KINGOFBATTLE_GET_PAGE_INFOR);
    }

    public static void RequestJoinKingOfBattle()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_KINGOFBATTLE_JOIN);
    }

    public static void RequestEnterKingOfBattle()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_KINGOFBATTLE_ENTER);
    }

    /// <summary>
    /// 报名结果 (1819): "结果"; 成功后重新取活动页
    /// </summary>
    public static void RespondJoinKingOfBattle(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Any negative result counts as a failure; zero and positive results count as success.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_YIBAOMINGQINGNAIXIN5237"));
        RequestKingOfBattlePageInfo();
    }

    /// <summary>
    /// 进入结果 (1820): "结果"; 失败时提示
    /// </summary>
    public static void RespondEnterKingOfBattle(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A successful enter shows nothing here.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
        }
    }
}
