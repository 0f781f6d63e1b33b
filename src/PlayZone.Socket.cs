/*
 * Handles the play zone's UI teardown and its network socket events. CloseAllWindows shuts each UI
 * panel in turn, while ReLogin and UserCenterBackLogin reset game state before returning to login
 * or reloading. The socket callbacks for failure, success and incoming commands log at most, then
 * queue their real work onto the main thread. Incoming commands are dispatched by command ID
 * through the shared callback dictionary, and a command is cached in NetCacheDataManager only
 * after its handler succeeds. HideMonsterAndNpc removes two entries from that dictionary, so later
 * packets with those IDs are dropped.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    public void CloseAllWindows()
    {
        CloseActivityWindow();
        CloseJiaoYiSuo();
        CloseTaskPart();
        CloseSyntesizeWindow();
        CloseFriendsWindow();
        CloseTeamWindow();
        CloseMallWindow();
        GTipServiceEx.CloseEquipsTipWindow();
        GTipServiceEx.CloseGoodsTipWindow();
        GTipServiceEx.ClearChildWindow();
        CloseOtherAttributeWindow();
        CloseWorldNavigationWindow();
        CloseGonggaoWindow();
        ZhanLiGuWuLogic zhanLiGuWuLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhanLiGuWu) as ZhanLiGuWuLogic;
        if (zhanLiGuWuLogic != null && zhanLiGuWuLogic.isOpen())
        {
            zhanLiGuWuLogic.Close();
        }
        CloseDetailAttribPart();
        CloseGameChatBoxWindow();
        CloseBaodianGuideWindow();
        CloseBuffListPart();

        CloseHealthUiWindow();

        // The shared message box is dismissed by simulating a button click with this zone as
        // sender, so its own click handling runs instead of a bare close.
        if (AldaRix.GameFramework.Logic.Super.m_MessageBoxPart != null)
        {
            AldaRix.GameFramework.Logic.Super.m_MessageBoxPart.ButtonClick(this, EventArgs.Empty);
        }

        CloseNPCDialogWindow();
        CloseMsgBoxUI();
        CloseAwardTipsWindow();
        CloseDialyTaskAlert(false);


        //关闭传奇锦鲤面板
        ClosePetMainUI();

        //关闭结义界面
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FireAndAnswer, false, false);

        //关闭结义邀请弹窗
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamAnswer, false, false);

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DeleteRoleUI, false, false);

        //关闭宝珠福卡UI
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaoZhuLottery, false, false);

        //关闭键盘布局界面
        if (GameUIFrameLogic.GetInstance().m_KeyBoardLogic != null && GameUIFrameLogic.GetInstance().m_KeyBoardLogic.isOpen())
        {
            GameUIFrameLogic.GetInstance().m_KeyBoardLogic.Close();
            // The keyboard layout logic reference is nulled after closing, so a later open cannot
            // reuse this instance; the other windows closed here keep theirs.
            GameUIFrameLogic.GetInstance().m_KeyBoardLogic = null;
        }

        // The live plugin is closed only when Context.IsHaiwai is false.
        if (!AldaRix.GameEngine.Logic.Context.IsHaiwai)
          GFMPlugin.Instance.CloseLive();

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShareBoxUI, false, false);
    }
    private void CloseMsgBoxUI()
    {
        if (MsgBoxUILogic.CurrentInstance != null)
        {
            MsgBoxUILogic.CurrentInstance.Close();
        }
    }
    private void ClosePetMainUI()
    {
        //关闭传奇锦鲤面板
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingLin_Main, false, false);
    }

    /// <summary>
    /// Resets help state, clears game data and closes the socket before the login UI is shown, so
    /// the login screen starts with no leftover team or copy-team data.
    /// </summary>
    public void ReLogin()
    {
        SystemHelpMgr.Reset();
        ClearGameData(0);
        CloseSocket();
        Global.Data.CurrentCopyTeamData = null;
        TeamUIManager.ClearAllData();

        PlatSDKMgr._bReConnect = 0;

        //保存上几次登录方式
        string loginmode = Global.GetLoginMode();

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LoginUI, true);

        PlatSDKEventListening.SingleInstance.StopSendTssLog();
    }

    public void UserCenterBackLogin()
    {
        //调整下摄像机背景色
        Global.MainCamera.backgroundColor = UnityEngine.Color.black;
        // Gem data is replaced with a new empty dictionary rather than cleared in place.
        Global.Data.roleStoneData = new Dictionary<int, Dictionary<int, EquipGemTypeData>>();
        KuaFuLoginManager.ClearKuaFuData();
        ReLoadGame(4);
        // Resetting this flag lets the notice be requested again after the reload.
        BasePlayZone.alreadyRequestedNotice = false;
        //清空一元购数据
        UIGlobal.YiBoYunTianData = null;
    }
    protected void GameSocketFailed(object sender, MUSocketConnectEventArgs e)
    {
        UnityEngine.Debug.LogError("SocketFailed");
        // Only the error log runs in the callback itself; all UI and state work is queued through
        // MainGame.QueueOnMainThread.
        MainGame.QueueOnMainThread(delegate
        {
            AldaRix.GameFramework.Logic.Super.HideNetWaiting();
            bool change_line = IsChangingLine();
            // During a line change the queued work only hides the network-wait indicator;
            // disconnecting, clearing credentials and reloading are all skipped.
            if (!change_line)
            {
                GameInstance.Game.Disconnect();

                // Stored username and password survive only when g_bReconnRoleManager is set.
                if (!Global.g_bReconnRoleManager)
                {
                    Global.g_strUserName = string.Empty;
                    Global.g_strPassWord = string.Empty;
                }

                if (Global.Data.CurrentCopyTeamData != null)
                {
                    Global.Data.CurrentCopyTeamData = null;
                    TeamUIManager.ClearAllData();
                }


                QieCuoLogic qieCuoL = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_QieCuoUI) as QieCuoLogic;

                if (qieCuoL != null && qieCuoL.isOpen())
                {
                    qieCuoL.Close();
                }

                if (Global.Data.CurrentCopyTeamData != null)
                {
                    Global.Data.CurrentCopyTeamData = null;
                }

                // A return to the start page takes priority over reconnection; if neither flag is
                // set, the player is left disconnected with no further UI.
                if (e.ReturnStartPage)
                    ReLoadGame(0);
                else if (ReconnectionUI.isNeedReconnection)
                    EnterReconnection(true);
            }
        });
    }

    /// <summary>
    /// Socket连接成功
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GameSocketSuccess(object sender, MUSocketConnectEventArgs e)
    {
        // The success delegate is built once and cached in bhh, so every later successful connect
        // queues the same lambda.
        if (bhh == null)
        {
            bhh = () =>
            {
                ReconnectionUI.CleanReconnectionInfo();
                AldaRix.GameFramework.Logic.Super.HideNetWaiting();
                GameInstance.Game.InitPlayGame();
                MainGame._current.ReSetShengdianLogic();
            };
        }
        MainGame.QueueOnMainThread(bhh);
    }

    /// <summary>
    /// Socket发送数据收到指令回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void GameSocketCommand(object sender, MUSocketConnectEventArgs e)
    {
        Action<MUSocketConnectEventArgs> _action;
        // Commands with no registered handler are dropped without any log.
        if (NetCommandCallbacksDict.TryGetValue( e.CmdID, out _action ))
        {
            MainGame.QueueOnMainThread(() =>
            {
                try
                {
                    _action.Invoke(e);
                    // Caching runs only after the handler returns normally; if it throws, the
                    // command is not cached and its parent entry is not removed.
                    NetCacheDataManager.ADD_CMD_DATA(e.CmdID, e);
                    NetCacheDataManager.REMOVE_PARENT_CMD_DATA(e.CmdID);
                }
                catch (Exception ex)
                {
                    MUDebug.Log("指令处理时发生异常: " + e.CmdID + " Exception:" + ex.ToString());
                    // The command ID is attached to the exception's Data so the logged exception
                    // carries it.
                    ex.Data.Add("CmdID", e.CmdID);
                    MUDebug.LogException(ex);
                }
            });
        }
    }

    public void HideMonsterAndNpc()
    {
        // Once these handlers are removed, GameSocketCommand ignores commands 107 and 407 until
        // they are registered again.
        NetCommandCallbacksDict.Remove(107);
        NetCommandCallbacksDict.Remove(407);
    }

    /// <summary>
    /// Returns result unchanged and logs only on false. For example, result false, length 12 and
    /// msg "x" log the localized protocol-error text, then "12", then the localized command label
    /// and "x".
    /// </summary>
    protected bool AssertNetworkException(bool result, int length, object msg = null)
    {
        if (result)
        {
            return true;
        }
        StringBuilder builder = new StringBuilder(TMLocalization.Get("STR_WANGLUOXIEYICUOWU136"));
        builder.Append(length);
        if (msg != null)
        {
            builder.Append(TMLocalization.Get("STR_MINGLING137")).Append(msg.ToString());
        }
        MUDebug.Log(builder.ToString());
        return false;
    }

    /// <summary>
    /// Read-only view of mNetCommandCallbacks, the map shared by GameSocketCommand for lookup and
    /// HideMonsterAndNpc for removal.
    /// </summary>
    private Dictionary<int, Action<MUSocketConnectEventArgs>> NetCommandCallbacksDict
    {
        get
        {
            return mNetCommandCallbacks;
        }
    }
}
