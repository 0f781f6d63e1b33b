/*
 * Handles server replies for banquet, battle, arena, ranking, territory and flag events on the
 * PlayZone partial class, each reading either the string array e.fields or the serialized
 * e.bytesData of a MUSocketConnectEventArgs. Field-based handlers mostly check the exact field
 * count with AssertNetworkException first and return early when it fails, while byte-based
 * handlers deserialize with DataHelperEx.BytesToObject. Results go to UI windows fetched from
 * GameUIFrameLogic by E_UIWindows_Type, used only when the instance exists and isOpen, or to Super
 * hint text, the scene object, or Global state. When their target window is not open, the arena
 * handlers store their values in Global instead of dropping them. ProcessBattleCmds and
 * ProcessArenaBattleCmds are public, take raw field arrays, and log any parse exception instead of
 * letting it escape.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using Server.Data;
using UnityEngine;
using Server;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using System.Net.Sockets;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region private function

    // 交给这一次羅蘭晚宴
    private void JOIN_QINGGONGYANRespond(MUSocketConnectEventArgs e)
    {
        // GetYanHuiInfo is called before the error code is read, so it runs for every reply,
        // whether the code is handled, unhandled or a success.
        GameInstance.Game.GetYanHuiInfo();
        // No length check comes before this read, so fields[0] must be present.
        int errCode = Convert.ToInt32(e.fields[0]);
        // Code 9 opens a guide window instead of hint text. Codes with no case, such as 0, 1 and
        // 3, produce no message and fall through the default.
        switch (errCode)
        {
            case 9:
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                break;
            case 7:
                Super.HintMainText(TMLocalization.Get("STR_JINRISHIYONGCISHU4128"));
                break;
            case 8:
                Super.HintMainText(TMLocalization.Get("STR_ZONGSHIYONGCISHUBU4129"));
                break;
            case 5:
                Super.HintMainText(TMLocalization.Get("STR_YANHUIHUANWEIKAISHI4130"));
                break;
            case 6:
                Super.HintMainText(TMLocalization.Get("STR_ZHONGFUSHENQING4121"));
                break;
            case 10:
                Super.HintMainText(TMLocalization.Get("STR_QINGGONGYANBUCUNZAI4124"));
                break;
            case 11:
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUQINGGONGYANJU4125"));
                break;
            case 12:
                Super.HintMainText(TMLocalization.Get("STR_WANJIAMEIYOUBANGHUI4131"));
                break;
            case 13:
                Super.HintMainText(TMLocalization.Get("STR_BANGHUIDEDENGJIBU4127"));
                break;
            case 4:
                Super.HintMainText(TMLocalization.Get("STR_BUSHIWANGCHENGZHANLING4132"));
                break;
            case 2:
                Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU4133"));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads a mandatory flag plus an optional flag2 and time. It updates Global.HaveYanHui and the
    /// activity window, and may show a prompt that opens the castle war eat UI.
    /// </summary>
    private void IFQINGGONGYANOPENRespond(MUSocketConnectEventArgs e)
    {
        int flag = Convert.ToInt32(e.fields[0]);
        int flag2 = 0;
        int time = 0;
        // Trailing fields are optional. When they are missing, flag2 and time stay 0, so a
        // one-field reply still counts as flag2 == 0 for the prompt check below.
        if (e.fields.Length > 1)
        {
            flag2 = Convert.ToInt32(e.fields[1]);
        }
        if (e.fields.Length > 2)
        {
            time = Convert.ToInt32(e.fields[2]);
        }
        // Any nonzero flag, negative values included, marks the banquet as present.
        if (flag == 0)
        {
            Global.HaveYanHui = false;
        }
        else
        {
            Global.HaveYanHui = true;//youyanhui
        }
        // The activity entry is refreshed only while that window is open. Otherwise only the
        // Global flag changes.
        ActityBaseUILogic activeUI_LuoLanShengYan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if (activeUI_LuoLanShengYan != null && activeUI_LuoLanShengYan.isOpen())
        {

            // The entry text is built from HaveYanHui and time, joined with ':' as the separator.
            string msg = TMTools.GetStringWithSplitStr(":", Global.HaveYanHui, time);

            activeUI_LuoLanShengYan.UpdateTheItem(ActivityTeamType.LuoLanShengYan, msg);
        }
        // The prompt needs all four conditions: no flag2 from the server, a faction id above 0,
        // the ZhanMeng level passing HaveZhanMengQuanXian with argument 6, and
        // GetMapSceneUIClass(-1) returning 0.
        if (flag2 == 0
            && Global.Data.roleData.Faction > 0
            && ZhanMengJiBieVO.HaveZhanMengQuanXian(Global.Data.roleData.ZhanMengLevel, 6)
            && Global.GetMapSceneUIClass(-1) == 0)
        {
            string msg = DalbeNo.GetStringByLocalization("STR_ActivityTips_ShengYan");
            // The callback is created once and kept in bgo, so later prompts reuse the same
            // delegate. Its GameObject argument is ignored.
            if (bgo == null)
            {
                bgo = delegate(GameObject e1)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CastleWarEatUI);
                };
            }
            // Only the first button gets a callback. The second callback is passed as null.
            DalbeNo.MessageBox(msg, bgo, null, TMLocalization.Get("STR_Tips_ChaKan"));
        }
    }

    private void CMD_SPR_LUOLANCHENGZHAN_TIPS_Respond(MUSocketConnectEventArgs e)
    {
        // Exactly one field is required. Any other count is reported through
        // AssertNetworkException, and nothing is shown.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // The raw server text is passed through Global.FormatServerInfoMsg before it is shown with
        // no target, with 5 as the last argument.
        SystemHelpPart.ShowHintTextNoTarget(true, Global.FormatServerInfoMsg(Convert.ToString(e.fields[0])), 5);
    }

    private void SHOWEATTIPSINFORespond(MUSocketConnectEventArgs e)
    {
        // A flag of 0 means success and carries three more values in fields 1 to 3. Any other flag
        // is an error code.
        int flag = Convert.ToInt32(e.fields[0]);
        if (flag == 0)
        {
            int color = Convert.ToInt32(e.fields[1]);
            long time = Convert.ToInt32(e.fields[2]);
            int jinbi = Convert.ToInt32(e.fields[3]);
            // Parsed values reach the tips window only if it is open. Otherwise they are
            // discarded.
            CastleWarTipUILogic castleEatTipsUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarEatTipsUI) as CastleWarTipUILogic;
            if (castleEatTipsUI != null && castleEatTipsUI.isOpen())
            {
                castleEatTipsUI.ShowCastleEatTipsUI(color, jinbi, time);
            }
        }
        else
        {
            // Codes 6, 10, 11 and 13 use the same text keys as JOIN_QINGGONGYANRespond. Code 12
            // uses a different key here, and unlisted codes show nothing.
            switch (flag)
            {
                case 3:
                    Super.HintMainText(TMLocalization.Get("STR_QINGGONGYANZHENGZAIJU4117"));
                    break;
                case 9:
                    Super.HintMainText(TMLocalization.Get("STR_JINQIANBUZU4118"));
                    break;
                case 4:
                    Super.HintMainText(TMLocalization.Get("STR_ZHIYOULUOLANCHENGZHU4119"));
                    break;
                case 5:
                    Super.HintMainText(TMLocalization.Get("STR_BUZAISHENQINGDESHI4120"));
                    break;
                case 6:
                    Super.HintMainText(TMLocalization.Get("STR_ZHONGFUSHENQING4121"));
                    break;
                case 7:
                    Super.HintMainText(TMLocalization.Get("STR_CANJIACISHUBUZU4122"));
                    break;
                case 8:
                    Super.HintMainText(TMLocalization.Get("STR_ZONGCANJIACISHUBU4123"));
                    break;
                case 10:
                    Super.HintMainText(TMLocalization.Get("STR_QINGGONGYANBUCUNZAI4124"));
                    break;
                case 11:
                    Super.HintMainText(TMLocalization.Get("STR_MEIYOUQINGGONGYANJU4125"));
                    break;
                case 12:
                    Super.HintMainText(TMLocalization.Get("STR_MEIYOUBANGHUI4126"));
                    break;
                case 13:
                    Super.HintMainText(TMLocalization.Get("STR_BANGHUIDEDENGJIBU4127"));
                    break;
                default:
                    break;
            }
        }
    }

    private void BATTLE_SCORE_LISTRespond(MUSocketConnectEventArgs e)
    {
        // Deserializes the whole payload as a list of RoleDamage and stores it on GData, even when
        // the result is null.
        List<RoleDamage> roleDamages = DataHelperEx.BytesToObject<List<RoleDamage>>(e.bytesData, 0, e.bytesData.Length);
        Super.GData.BattleScoreList = roleDamages;
        // The stored timestamp records when the list was last replaced, and it is set whether or
        // not the list is null.
        Super.GData.LastUpdateBattleScoreListTicks = Global.GetCorrectLocalTime();

        if (roleDamages != null)
        {
            BingHuoZhanGeInfoLogic battleOnShowScore = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo) as BingHuoZhanGeInfoLogic;
            // When no score window instance exists and the current scene UI class is Battle,
            // ShowBattleScoreBox is called before the data is delivered.
            if (battleOnShowScore == null && Global.GetMapSceneUIClass(-1) == SceneUIClasses.Battle)
            {
                // show battle score box
                ShowBattleScoreBox();
            }

            // The window is looked up again so that an instance the call above may have produced
            // receives the list in this same pass.
            battleOnShowScore = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo) as BingHuoZhanGeInfoLogic;
            if (battleOnShowScore != null && battleOnShowScore.isOpen())
            {
                battleOnShowScore.NotifyDamageValue(roleDamages);
            }
        }
    }

    private void BATTLERespond(MUSocketConnectEventArgs e)
    {
        // Exactly five fields are required before ProcessBattleCmds parses them.
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        ProcessBattleCmds(e.fields);
    }

    public void ProcessBattleCmds(string[] fields)
    {
        // All parsing happens inside the try, so a malformed number is logged through
        // MUDebug.LogException and no message is shown.
        try
        {
            // The field order is flag, time, type, tmp1, tmp2, and the same layout is used by
            // ProcessArenaBattleCmds.
            int flag = Convert.ToInt32(fields[0]);
            int time = Convert.ToInt32(fields[1]);
            int type = Convert.ToInt32(fields[2]);
            int tmp1 = Convert.ToInt32(fields[3]);
            int tmp2 = Convert.ToInt32(fields[4]);
            if (type == 1)//离开
            {
                int nowMapType = (int)ConfigMap.GetMapType(Global.Data.roleData.MapCode);
                if (nowMapType == (int)MapType.YAFU && ConfigSystemParam.GetLaoFangMapCode() != Global.Data.roleData.MapCode)
                {
                }
            }
            else if (type == 4)//报名战
            {
                // For type 4 the specific codes -2, -3 and -10 are tested before the range checks,
                // so they never reach the generic negative branches.
                if (flag == -2)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANSHIJIANDUANBING4134"));
                }
                else if (flag == -3)
                {
                    Super.HintMainText(TMLocalization.Get("STR_CANJIABINGHUOZHANGE4135"));
                }
                else if (flag == -10)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANDEJIBIE4136"));
                }
                else if (flag <= -1000)
                {
                    // A flag at or below -1000 carries a number offset by 1000. For example, -1025
                    // gives Math.Abs 1025, minus 1000, which is 25, formatted into the text, and
                    // exactly -1000 gives 0.
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_SHENGMOZHANCHANGHUODONG4137"), Math.Abs(flag) - 1000));
                }
                else if (flag < 0)//进入战场
                {
                    // The remaining negatives, from -999 to -1 except the codes above, are
                    // formatted with the raw flag, so -5 shows as -5.
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_JINRUSHENGMOZHANCHANG4138"), flag));
                }
                else
                {
                    // A flag of zero or above closes the battle hint window.
                    CloseBattleHintWindow();
                }
            }
            else if (type == 2)
            {
            }
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
        }
    }

    private void ARENABATTLERespond(MUSocketConnectEventArgs e)
    {
        // Exactly five fields are required before ProcessArenaBattleCmds parses them.
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        ProcessArenaBattleCmds(e.fields);
    }

    public void ProcessArenaBattleCmds(string[] fields)
    {
        try
        {
            // The fields are parsed like ProcessBattleCmds, except that type 4 also handles the
            // arena-only code -22.
            int flag = Convert.ToInt32(fields[0]);
            int time = Convert.ToInt32(fields[1]);
            int type = Convert.ToInt32(fields[2]);
            int tmp1 = Convert.ToInt32(fields[3]);
            int tmp2 = Convert.ToInt32(fields[4]);
            if (type == 1)//离开
            {
                int nowMapType = (int)ConfigMap.GetMapType(Global.Data.roleData.MapCode);
                if (nowMapType == (int)MapType.YAFU && ConfigSystemParam.GetLaoFangMapCode() != Global.Data.roleData.MapCode)
                {
                }
            }
            else if (type == 4)//报名战
            {
                if (flag == -2)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANSHIJIANDUANCHI4139"));
                }
                else if (flag == -22)
                {
                    Super.HintMainText(TMLocalization.Get("STR_CHISEYAOSAIZHANDOU4140"));
                }
                else if (flag == -3)
                {
                    Super.HintMainText(TMLocalization.Get("STR_CANJIACHISEYAOSAI4141"));
                }
                else if (flag == -10)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANDEJIBIE4142"));
                }
                else if (flag <= -1000)
                {
                    // The same derived number is inserted twice between three localized pieces.
                    // For example, a flag of -1003 puts 3 in both places.
                    Super.HintMainText(TMLocalization.Get("STR_CHISEYAOSAIHUODONG4143")
                        + (Math.Abs(flag) - 1000).ToString()
                        + TMLocalization.Get("STR_XIANCANJIAQINGQIEHUAN4144")
                        + (Math.Abs(flag) - 1000).ToString() + TMLocalization.Get("STR_XIANHOUZAIJINRUCHI4145"));
                }
                else if (flag < 0)//进入战场
                {
                    // Other negative flags are appended raw to the localized text, without a
                    // format call.
                    Super.HintMainText(TMLocalization.Get("STR_JINRUCHISEYAOSAI147") + flag);
                }
                else
                {
                    CloseArenaBattleHintWindow();
                }
            }
            else if (type == 2)
            {
            }

            // Whatever the type and flag, tmp1 and tmp2 are delivered on every parse that
            // succeeds: to the task window if it is open, or else stored in Global. A parse error
            // above skips this step.
            ChiSeYaoSaiTaskUILogic chiseye = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic) as ChiSeYaoSaiTaskUILogic;
            if (chiseye != null && chiseye.isOpen())
            {
                chiseye.NotifySceneMsg(tmp1, tmp2);
            }
            else
            {
                Global.TmpPKKingTime1 = tmp1;
                Global.TmpPKKingTime2 = tmp2;
            }
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
        }
    }

    private void BATTLEKILLEDNUMRespond(MUSocketConnectEventArgs e)
    {
        // Five fields are required. Index 3 and index 4 are read out of order below, so index 4
        // feeds curKillNum and index 3 feeds tangKillNum.
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleId = Convert.ToInt32(e.fields[0]);
        int killedNum = Convert.ToInt32(e.fields[1]);
        int topScore = Convert.ToInt32(e.fields[2]);
        int curKillNum = Convert.ToInt32(e.fields[4]);
        int tangKillNum = Convert.ToInt32(e.fields[3]);

        BingHuoZhanGeInfoLogic battle = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo) as BingHuoZhanGeInfoLogic;
        if (battle != null && battle.isOpen())
        {
            // The personal kill count is updated only when the message's role id matches the local
            // role. The shared totals are updated for any role.
            if (Global.Data.roleData.RoleID == roleId)
            {
                battle.KillEnemiesNum = killedNum;
            }
            battle.TopScore = topScore;
            battle.SuiEnemiesNum = curKillNum;
            battle.TangEnemiesNum = tangKillNum;
            // The refresh runs after all four properties are set, so the window redraws once with
            // a consistent set of values.
            battle.RefreshSceneScoreInfo();
        }
    }

    private void ARENABATTLEKILLEDNUMRespond(MUSocketConnectEventArgs e)
    {
        // Four fields are required: kill count, remaining players, state and a 64-bit time value.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        ChiSeYaoSaiTaskUILogic chiseye = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiSeYaoSaiRaskUILogic) as ChiSeYaoSaiTaskUILogic;
        if (chiseye != null && chiseye.isOpen())
        {
            // Fields are parsed only when the task window is open. Otherwise the whole event is
            // stored unparsed at the else branch.
            int killNum = Convert.ToInt32(e.fields[0]);
            int remain = Convert.ToInt32(e.fields[1]);
            int state = Convert.ToInt32(e.fields[2]);
            long time = Convert.ToInt64(e.fields[3]);
            chiseye.RemainPlayer = remain;
            chiseye.SelfScore = killNum;
            chiseye.HuoYanTime = time;
            // State 0 maps to NoStart. Any other state maps to state - 1, capped at ReadyEnd. A
            // state equal to (int)ReadyEnd gives ReadyEnd - 1, and anything larger gives ReadyEnd.
            if (state == 0)
                chiseye.PKCurrentState = (int)E_PK_KillingState.NoStart;
            else
                chiseye.PKCurrentState = state > (int)E_PK_KillingState.ReadyEnd ? (int)E_PK_KillingState.ReadyEnd : state - 1;

            chiseye.RefreshSceneScoreInfo();
        }
        else
        {
            // The raw event args are kept in Global instead of parsed values.
            Global.TmpPKKingData = e;
        }
    }

    private void NOTIFYBATTLESIDERespond(MUSocketConnectEventArgs e)
    {
        // Two fields are required: the role id and the side passed to scene.ChangeBattleSide.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleId = Convert.ToInt32(e.fields[0]);
        int side = Convert.ToInt32(e.fields[1]);

        scene.ChangeBattleSide(roleId, side);
    }

    private void NOTIFYBATTLEAWARDRespond(MUSocketConnectEventArgs e)
    {
        // Ten fields are required. They are passed to ShowBattleEndPart in a different order from
        // the one they arrive in.
        if (!AssertNetworkException(e.fields.Length == 10, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int madeinNation = Convert.ToInt32(e.fields[0]);
        // Convert.ToBoolean on a string accepts only "True" or "False", in any letter case. Text
        // such as "1" throws a FormatException here.
        bool curScore = Convert.ToBoolean(e.fields[1]);
        int myAward = Convert.ToInt32(e.fields[2]);
        int myRank = Convert.ToInt32(e.fields[3]);
        int myScore = Convert.ToInt32(e.fields[4]);
        int scoreRank = Convert.ToInt32(e.fields[5]);
        int gold = Convert.ToInt32(e.fields[6]);
        int isShangjia = Convert.ToInt32(e.fields[7]);
        int roleId=Convert.ToInt32(e.fields[8]);
        string roleName=(e.fields[9]);
        ShowBattleEndPart(curScore, myScore, scoreRank, gold, myRank, myAward, isShangjia, roleId, roleName);
    }

    private void GETPAIHANGLISTRespond(MUSocketConnectEventArgs e)
    {
        // HideNetWaiting runs right after deserialization, so a null payload still clears the
        // waiting state.
        PaiHangData topRoleList = DataHelperEx.BytesToObject<PaiHangData>(e.bytesData, 0, e.bytesData.Length);
        Super.HideNetWaiting();
        // When the rank system is open, the data is forwarded with no null or type check.
        if (DalbeNo.IsSystemOpen(DalbeNo.E_System_Type.E_Rank_System))
        {
            ITopListUI.instance.NotifyPaiHangData(topRoleList);
        }
        else
        {
            // rank the holy tower king
            RankHolyTowerUIlgic mRankHolyTowerUIlgic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_HolyTower) as RankHolyTowerUIlgic;
            // Without the rank system, data is forwarded only to an open holy tower window, and
            // only for the ZhanShenTa ranking. topRoleList is null-checked before PaiHangType is
            // read.
            if (mRankHolyTowerUIlgic != null && mRankHolyTowerUIlgic.isOpen() && topRoleList != null && topRoleList.PaiHangType == (int)ITopListUI.RankType.ZhanShenTa)
            {
                ITopListUI.instance.NotifyPaiHangData(topRoleList);
            }
        }
    }

    private void GETROLEUSINGGOODSDATALISTRespond(MUSocketConnectEventArgs e)
    {
        RoleData4Selector tmp = DataHelperEx.BytesToObject<RoleData4Selector>(e.bytesData, 0, e.bytesData.Length);
        Super.HideNetWaiting();
        // The top list receives the role data only when RoleSelectDataEnum is TopList.
        if (RoleSelectDataEnum == AskRoleSelect.TopList)
        {
            ITopListUI.instance.ReceiveRoleData(tmp);
        }

        // Separately from the check above, an open JingJiChang window also gets the same data, so
        // both can receive one reply.
        JingJiChangLogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChang) as JingJiChangLogic;
        if (roleSelector != null && roleSelector.isOpen())
        {
            roleSelector.ShowItemModels(tmp);
        }
    }

    private void CMD_SPR_GET_ZONE_ROLEUSINGGOODSDATALIST_REQRespond(MUSocketConnectEventArgs e)
    {
        RoleData4Selector tmp = DataHelperEx.BytesToObject<RoleData4Selector>(e.bytesData, 0, e.bytesData.Length);
        Super.HideNetWaiting();
        // Unlike GETROLEUSINGGOODSDATALISTRespond, this zone variant feeds only the top list path.
        if (RoleSelectDataEnum == AskRoleSelect.TopList)
        {
            ITopListUI.instance.ReceiveRoleData(tmp);
        }
    }

    private void GETBHLINGDIINFODICTBYBHIDRespond(MUSocketConnectEventArgs e)
    {
        Dictionary<int, BangHuiLingDiInfoData> mapList = DataHelperEx.BytesToObject<Dictionary<int, BangHuiLingDiInfoData>>(e.bytesData, 0, e.bytesData.Length);
        if (mapList == null)
        {
            return;
        }
    }

    private void SETLINGDITAXRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        int lingDiID = Convert.ToInt32(e.fields[1]);
        int paiJiState = Convert.ToInt32(e.fields[2]);
        int day = Convert.ToInt32(e.fields[3]);
        int faction = Convert.ToInt32(e.fields[4]);
    }

    private void TAKELINGDITAXMONEYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Convert.ToInt32(e.fields[0]);
        int lingdiId = Convert.ToInt32(e.fields[1]);
        int takeBindMoney = Convert.ToInt32(e.fields[2]);
        int takeMoney = Convert.ToInt32(e.fields[3]);
        int remainMoney = Convert.ToInt32(e.fields[4]);
    }

    private void GETHUANGDIBHINFORespond(MUSocketConnectEventArgs e)
    {
        BangHuiDetailData bangHuiInfo = DataHelperEx.BytesToObject<BangHuiDetailData>(e.bytesData, 0, e.bytesData.Length);
        if (bangHuiInfo == null)
        {
            return;
        }
    }

    private void GETWANGCHENGMAPINFORespond(MUSocketConnectEventArgs e)
    {
        WangChengMapInfoData data = DataHelperEx.BytesToObject<WangChengMapInfoData>(e.bytesData, 0, e.bytesData.Length);
        // Acts only when the map info is not null and its fighting state is ChengZhanWaiting.
        // Other states leave both windows unchanged.
        if (data != null && data.FightingState == (int)E_WangChengFightingState.ChengZhanWaiting)
        {
            CastleWarApplyUILogic castleApplyUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarApplyUI) as CastleWarApplyUILogic;
            if (castleApplyUI != null && castleApplyUI.isOpen())
            {
                // The apply window is closed first, and then the castle war window, if open,
                // switches to its enter view.
                castleApplyUI.Close();
            }
            CastleWarUILogic castleWarUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarUI) as CastleWarUILogic;
            if (castleWarUI != null && castleWarUI.isOpen())
            {
                castleWarUI.ShowChengZhanEnter();
            }
        }
    }

    private void USEVIPDAILYPRIORITYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int flag = Convert.ToInt32(e.fields[0]);
        int vip = Convert.ToInt32(e.fields[1]);
        int mask = Convert.ToInt32(e.fields[2]);
    }

    private void GETBANGQIINFORespond(MUSocketConnectEventArgs e)
    {
        BangQiInfoData bangQiData = DataHelperEx.BytesToObject<BangQiInfoData>(e.bytesData, 0, e.bytesData.Length);
        if (bangQiData == null)
        {
            return;
        }
    }

    private void NEWJUNQIRespond(MUSocketConnectEventArgs e)
    {
        JunQiData jqData = DataHelperEx.BytesToObject<JunQiData>(e.bytesData, 0, e.bytesData.Length);
        // A null payload is ignored. Otherwise the scene gets the new flag data.
        if (jqData == null)
        {
            return;
        }

        scene.ServerNewJunQi(jqData);
    }

    private void DELJUNQIRespond(MUSocketConnectEventArgs e)
    {
        // One field, the role id, is required, and it is passed to scene.ServerHideJunQi.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleId = Convert.ToInt32(e.fields[0]);

        scene.ServerHideJunQi(roleId);
    }

    private void CHGJUNQILIFEVRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int senderRoleID = Convert.ToInt32(e.fields[0]);
        int life = Convert.ToInt32(e.fields[1]);

        // The scene life change is applied before NotifyRoleFace is called for the same role, with
        // -1 and false as its other arguments.
        scene.ServerJunQiChageLife(senderRoleID, life);
        NotifyRoleFace(senderRoleID, -1, false);
    }

    private void GETJIERIXMLDATARespond(MUSocketConnectEventArgs e)
    {
        JieriXmlData jieriData = DataHelperEx.BytesToObject<JieriXmlData>(e.bytesData, 0, e.bytesData.Length);
    }

    private void QUERYJIERIDALIBAORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int huodongId = Convert.ToInt32(e.fields[0]);
        int curScore = Convert.ToInt32(e.fields[1]);
        int maxScore = Convert.ToInt32(e.fields[2]);
    }

    private void QUERYJIERIZENGSONGKINGRespond(MUSocketConnectEventArgs e)
    {
        JieriGiveKingData jieriUI = DataHelperEx.BytesToObject<JieriGiveKingData>(e.bytesData, 0, e.bytesData.Length);
    }

    private void QUERYJIERISHOUQUKINGRespond(MUSocketConnectEventArgs e)
    {
        JieriRecvKingData jieriGiveUI = DataHelperEx.BytesToObject<JieriRecvKingData>(e.bytesData, 0, e.bytesData.Length);
    }

    private void QUERYJIERIZENGSONGRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int giveTimes = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int recvTime = ConvertExt.SafeConvertToInt32(e.fields[1]);
    }
    #endregion
}
