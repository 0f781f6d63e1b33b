/*
 * Moves the player into and out of gameplay. It runs the setup for map entry, acts on the
 * system-settings menu and the reconnection dialog, and tears the session down to return to login,
 * to role selection or to a reconnected server. ReLoadGame is the shared entry point. For every
 * type except 3 it loads the "empty" scene in a coroutine owned by MainGame and only then calls
 * ReLoadGameEx; type 3 calls ReLoadGameEx at once and keeps the current scene. ReLoadGameEx picks
 * a branch by type: most branches close the socket and call ClearGameData, which destroys this
 * component's GameObject, so nothing on this instance should be used afterwards. The award-tip and
 * boss-tip helpers show popups, and award tips are shown one after another from a queue.
 */
using System;
using UnityEngine;
using System.Collections;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using Server.Protocol;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using Msdk;
using UnityEngine.SceneManagement;
using static AldaRix.GameEngine.Network.GameInstance;


// PlayZone
// 实现游戏中遇到的各种处理: 概括起来为玩家与 Server 之间发送的网络数据包的处理、玩家与 UI 之间的处理、玩家
// 与玩家正在玩的游戏地图(也就是 Scene 中的内容)之间的处理等。如处理帮派相关界面、交易行相关界面等, 还处理季
// 节性活动提示界面、玩家的血、蓝、经验等, 以及聊天界面等。
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region Member_Marco
    //活动窗口
    protected GChildWindow m_HuoDongWindow = null;

    /// <summary>
    /// Non-null only while a boss tip is showing; OpenBossTipsWindow uses it to refuse a second
    /// window, and CloseBossTipsWindow sets it back to null.
    /// </summary>
    protected GChildWindow m_BossTipsWindow = null;
    protected GBossTips m_BossTipsPart = null;

    /// <summary>
    /// Stopped, disposed and set to null by ClearGameData when its clear type is 0; type 5 leaves
    /// it running.
    /// </summary>
    protected DispatcherTimer UITimer;

    #endregion // Member_Marco


    #region Member_Property

    /// <summary>
    /// When true, OpenAwardTipsWindow waits 1.5 seconds before showing a tip whose head entry has
    /// goods; otherwise it shows the tip with a zero delay.
    /// </summary>
    public static bool dealy = false;

    #endregion // Member_Property

    /// <summary>
    /// Runs after each entry into a map and refreshes state that depends on the new map. The steps
    /// are independent: the guide effects, teleport points, preview icons, task box, activity tips,
    /// auto-fight restart, window closing and map-class help.
    /// </summary>
    public void OnEnterGame()
    {
        TryShowNextWuXueLevelGuangHuan();
        TryShowNextJingMaiLevelGuangHuan();

        #region 传送点检查
        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.InitTeleport();
        }
        #endregion

        PlatSDKMgr.EnterGameCallback();

        // Left at -1 when equipment has its show-out effect and set to 0 when it does not;
        // ClearGameData resets it to -1 on logout.
        MainUILogic.curShowoutEquipTime = -1;
        bool isShowout = GoodsManager.EquipIsOutEffect();
        if (isShowout == false)
            MainUILogic.curShowoutEquipTime = 0;
        
        GongnengYugaoMgr.RefreshAllIcons(true);
        
        if (GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic != null && GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.isOpen())
        {
            GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1);
        }

        ActivityTipManager.OnEnterGame();

        // Only a plain auto-fight is restarted, so follow-fighting is left alone. The flag is
        // cleared first so that StartAutoFight begins from a stopped state rather than seeing a
        // fight already running.
        if (Global.Data.AutoFightData.Fighting && Global.Data.AutoFightData.FollowFighting == false)
        {
            Global.Data.AutoFightData.Fighting = false;
            scene.StartAutoFight(-1);
        }

        XiuXingLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MinXiangUI) as XiuXingLogic;
        if (logic != null && logic.isOpen() == true)
        {
            //菜单打开时,  关闭
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MinXiangUI, false, false, true);
        }


        //御剑界面
        LoadingMapUILogic LoadingMapLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI) as LoadingMapUILogic;
        LoadingMapLogic.Close();

        TaskUILogic.CheckDailyTaskFinish();

        // Only normal dungeon copies and the blood castle get the entry help; every other scene
        // class falls through and gets none.
        switch(Global.GetMapSceneUIClass(-1))
        {
            case SceneUIClasses.NormalCopy:
                {
                    UserHelpManager.Instance.OnEnterFuBen(Global.Data.roleData.MapCode);
                }break;
            case SceneUIClasses.BloodCastle:
                {
                    UserHelpManager.Instance.OnEnterBloodCastle();
                }break;

        }
		
		// Sends meditate state 0 to the server and clears the local copy, so meditation is always
		// off after entering a map, and then closes the meditation award bar.
		Game.SpriteStartMeditateCmd(0);
        Global.Data.MeditateState = 0;

        MingXiangAwardBarUILogic.CloseMingXiang();

        // The H5 icon visibility is requested only on cross-server maps.
        if (Global.isKuaFuMap(-1, true))
        {
            MainUILogic.requestH5IconIsShow();
        }
    }

    /// <summary>
    /// Chooses at most one task for the new-task wizard. It walks TaskDataList, skips entries with
    /// no task config, and stops at the first main-line task. If the role is below that task's
    /// positive LimitLevel it stops without choosing anything. For example, at level 20 with
    /// LimitLevel 25 iTaskID stays -1 and nothing is shown.
    /// </summary>
    protected override void CompleteTalk(object sender, EventArgs e)
    {
        base.CompleteTalk(null, null);

        int iTaskID = -1;
        bool isFinish = false;
        if (Global.Data.roleData.TaskDataList != null)
        {
            for (int i = 0; i < Global.Data.roleData.TaskDataList.Count; i++)
            {
                int id = Global.Data.roleData.TaskDataList[i].DoingTaskID;
                TaskVO taskVO = ConfigVO<TaskVO>.Instance.GetData(id);
                if (taskVO == null)
                {
                    continue;
                }
                //主线任务
                int type = taskVO.TaskClass;
                if (type == (int)TaskTypes.TASK_MainLine)
                {
                    int levelLimit = taskVO.LimitLevel ;
                    if (levelLimit > 0 && Global.Data.roleData.Level < levelLimit)
                    {
                        break;
                    }
                    iTaskID = id;
                    // Records both the task id and whether its two progress values already satisfy
                    // the task, so that the wizard is shown only for unfinished tasks.
                    isFinish = Super.JugeTaskComplete(taskVO, Global.Data.roleData.TaskDataList[i].DoingTaskVal1, Global.Data.roleData.TaskDataList[i].DoingTaskVal2);
                    break;
                }
            }
        }

        if (iTaskID != -1)
        {
            // The task matching the FirstMainTaskID system parameter never opens the wizard, even
            // when it is unfinished.
            if (iTaskID == ConfigSystemParam.GetSystemParamIntByName("FirstMainTaskID"))
            {
                return;
            }
            if (!isFinish)
            {
                ShowNewTaskWizard(iTaskID);
            }
        }
    }


    //角色重置
    public void ReturnLogin()
    {
        // Resets gem data and cross-server data, then calls ReLoadGame(4). Because that reload
        // runs through a coroutine, ReLoadGameEx runs only after the empty scene loads on a later
        // frame. So the SDK logout and the resets below run before the login UI is rebuilt.
        Global.Data.roleStoneData = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, EquipGemTypeData>>();

        KuaFuLoginManager.ClearKuaFuData();
        ReLoadGame(4);
        PlatSDKMgr.LoginOut();
        BasePlayZone.alreadyRequestedNotice = false;
        UIGlobal.YiBoYunTianData = null;
    }

    /// <summary>
    /// Opens the settings window and maps its menu IDs to actions: 101 returns to login, 102 opens
    /// auto-play, 103 goes back to role management, 104 does a full ReturnLogin, 105 exits the app
    /// and 106 saves settings. IDs that match no branch do nothing.
    /// </summary>
    public void ShowSystemSettingWindow(int nStartIndex = 0)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SystemSettingUI, true, true, true);
        SystemSettingUILogic logic = null;
        logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SystemSettingUI) as SystemSettingUILogic;
        // Assigning with "=" replaces any earlier handler, so opening the window again does not
        // stack actions.
        logic.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if (e.ID == 101)
            {
                ReLoadGame(0);
                BasePlayZone.alreadyRequestedNotice = false;
            }
            if (e.ID == 102)
            {
                ShowAutoPlayWindow();
            }
            if (e.ID == 103)
            {
                // Repeats ReturnLogin's resets but reloads with type 1, so the socket is
                // reconnected for role management, and it does not call PlatSDKMgr.LoginOut.
                Global.Data.roleStoneData = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, EquipGemTypeData>>();

                KuaFuLoginManager.ClearKuaFuData();
                ReLoadGame(1);
                BasePlayZone.alreadyRequestedNotice = false;
                UIGlobal.YiBoYunTianData = null;

                QGamekitMgr.OnAppQuit();

            }
            if (e.ID == 104)
            {
                ReturnLogin();
                QGamekitMgr.OnAppQuit();
            }
            if (e.ID == 105)
            {
                // The exit path depends on the platform name. "KY" quits and also calls PlatAbort;
                // "TM" or "tm" only quits; any other name leaves the exit to PlatSDKMgr.OnAppQuit.
                if (PlatSDKMgr.PlatName == "KY")
                {
                    Application.Quit();
                    PlatSDKMgr.PlatAbort();
                }
                else if (PlatSDKMgr.PlatName == "TM" || PlatSDKMgr.PlatName == "tm")
                {
                    Application.Quit();
                }
                else
                {
                    PlatSDKMgr.OnAppQuit();
                }
            }
            if (e.ID == 106)
            {
                Global.SaveSystemSettings();
            }
        };
    }

    /// <summary>
    /// Opens the reconnection dialog. BtnEvent 2 forces a return to login. BtnEvent 1 reloads by
    /// NetFlag: 1 reconnects in place with type 3, and 2 returns to role management with type 1.
    /// Any other combination does nothing.
    /// </summary>
    public void EnterReconnection(bool isShowDilaog = true)
    {
        ReconnectionUI.EnterReconnection(10, delegate(object sender, ReconnectionEventArgs args)
        {
            //断开网络强制返回登录界面
            if (args.BtnEvent == 2)
            {
                ReturnLogin();
            }
            //重连成功重新登录
            else if (args.BtnEvent == 1)
            {
                if (args.NetFlag == 1)
                {
                    ReLoadGame(3);
                }
                else if (args.NetFlag == 2)
                {
                    ReLoadGame(1);
                }
            }
        });
    }
    
    /// <summary>
    /// Sets the UI camera depth to 0 and clears the object and partial-XML caches before replacing
    /// every loaded scene with "empty". It yields one frame so the scene load finishes before
    /// ReLoadGameEx tears down data and builds the next UI.
    /// </summary>
    IEnumerator LoadEmptyScene(int nType)
    {
        float depth = Global.UICamera.depth;
        Global.UICamera.depth = 0;
        ObjectsManager.Clear();
        XmlManager.ClearPartXml();
        
        SceneManager.LoadScene("empty", LoadSceneMode.Single);
        yield return null;

        // After the scene switch the UI camera depth is set to 2, not to the value saved in depth.
        Global.UICamera.depth = 2;
        // An exception from ReLoadGameEx is logged rather than allowed to escape and stop the
        // coroutine silently.
        try
        {
            ReLoadGameEx(nType);
        }
        catch (Exception Ex)
        {
            Debug.LogException(Ex);
        }
    }
    
    /// <summary>
    /// First stops the current scene's automation: it stops follow-fight, cancels auto-fight and
    /// turns the leader HUDs back on. Route-finding is cancelled for every type except 5, the
    /// switch from the game server to the cross-server. The system-help part is closed only for
    /// type 0.
    /// </summary>
    public void ReLoadGame(int nType = 0)
    {
        WGPlatformUnity.LaunchfromGamecenter = false;

        if (scene != null)
        {
            scene.StopAutoFollowFight();
            if (nType != 5)
            {
                scene.CancelAutoFindRoad(true);
            }
            
            scene.CancelAutoFight(0,true);
            RoleInfoManager.Instance.EnabelLeaderHUD = true;
            MonsterInfoManager.Instance.EnableLeaderPetHUD = true;
        }
        if (SystemHelpPart.GGetInstance() != null && nType == 0)
        {
            SystemHelpPart.GClose();
        }
        // Type 3 keeps the current scene and reconnects synchronously. Every other type
        // reactivates this GameObject and runs LoadEmptyScene on MainGame._current. A coroutine
        // stops when the GameObject that owns it is destroyed, and ClearGameData destroys this
        // one, so MainGame must own it.
        if (nType != 3) 
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }

            MainGame._current.StartCoroutine(LoadEmptyScene(nType));
        }
        else
        {
            ReLoadGameEx(nType);
        }
   }
    
    // 0=回到login界面; 1=返回角色管理并重连服务器; 3=正常重连服务器; 4=轩辕界面; 5=游戏服-》跨服并重连
    private void ReLoadGameEx(int nType)
    {
        // These resets and LastMapCode = 0 run for every type. A type matching none of the
        // branches below, such as 2, does nothing beyond them.
        SystemHelpMgr.Reset();
        SystemSettingUILogic.LeaveGame(nType);

        Global.Data.LastMapCode = 0;

		Debug.Log(nType + " | " + Global.GetLoginMode() + " | " + Global.g_strUserName);
		
        if (nType == 0)
        {
            CloseSocket();

            ClearGameData(0);

            Global.Data.CurrentCopyTeamData = null;
            TeamUIManager.ClearAllData();
            
            GamePandora.Instance.PandoraLogout();

            string sLoginMode = Global.GetLoginMode();
            // Login mode "0" returns to the account and password login screen; any other mode
            // shows the platform login.
            if ("0" != sLoginMode)
            {
                Super.ShowPlatformUserLogin(Super.MainWindowRoot, true);
            }
            else
            {
                Super.ShowUserLogin(Super.MainWindowRoot);
            }
        }
        else if (nType == 1)
        {
            // The flag is set before ClearGameData so that the stored user name and password
            // survive for role management. In login mode "0" with either credential empty, the
            // flag is turned back off and the account login is shown instead.
            Global.g_bReconnRoleManager = true;
            CloseSocket();
            
            ClearGameData(0);
            
            Global.Data.CurrentCopyTeamData = null;
            TeamUIManager.ClearAllData();
            
            GamePandora.Instance.PandoraLogout();

            string sLoginMode = Global.GetLoginMode();

            if (sLoginMode == "0")
            {
                if (string.Empty == Global.g_strUserName || string.Empty == Global.g_strPassWord)
                {
                    Global.g_bReconnRoleManager = false;
                    Super.ShowUserLogin(Super.MainWindowRoot);
                }
                else
                {
                    Super.ShowRoleManager(Super.MainWindowRoot);
                }
            }
            else
            {
                Super.ShowRoleManager(Super.MainWindowRoot);
            }
        }
        else if (nType == 3)
        {
            // Reconnects without clearing any game data: it resets the current client and connects
            // to the cross-server address when LoginKuaFuServer supplies one, otherwise to the
            // selected game server.
            Super.ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAILIANJIEYOUXI3442"), false);

            Game.Disconnect();
            Game.ResetGameClient();

            string ip;
            int port;
            if (KuaFuLoginManager.LoginKuaFuServer(out ip, out port))
            {
                Game.Connect(ip, port);
            }
            else
            {
                Game.Connect(Global.CurrentListData.GameServerIP, Global.CurrentListData.GameServerPort);
            }
        }
        else if (nType == 4)//回到轩辕
        {
            CloseSocket();

            ClearGameData(0);

            Global.Data.CurrentCopyTeamData = null;
            TeamUIManager.ClearAllData();

            GamePandora.Instance.PandoraLogout();
            string sLoginMode = Global.GetLoginMode();
            if ("0" != sLoginMode)
            {
                LoginLogic TempLogic = Super.ShowPlatformUserLogin(Super.MainWindowRoot, true);
                // ShowXuanFuFirstPartEx runs as a coroutine owned by MainGame, because this
                // PlayZone's GameObject was destroyed by ClearGameData above.
                MainGame._current.StartCoroutine(TempLogic.ShowXuanFuFirstPartEx(Super.MainWindowRoot));
            }
            else 
            {
                Super.ShowUserLogin(Super.MainWindowRoot);
            }
        }
        else if (nType == 5)    //游戏服->跨服重连
        {
            // Uses the cross-server disconnect and ClearGameData(5). That keeps UITimer, the
            // role's goods list and SYSJTaskData, and it skips the Pandora logout. In login mode
            // "0" with empty credentials, no window is opened in this branch.
            Global.g_bReconnRoleManager = true;
            //断开游戏服;
            CloseSocketByKF();

            ClearGameData(nType);

            Global.Data.CurrentCopyTeamData = null;
            TeamUIManager.ClearAllData();
            
            string sLoginMode = Global.GetLoginMode();
            if (sLoginMode == "0")
            {
                if (string.Empty == Global.g_strUserName || string.Empty == Global.g_strPassWord)
                {
                    Global.g_bReconnRoleManager = false;
                }
                else
                {
                    Super.ShowRoleManager(Super.MainWindowRoot);
                }
            }
            else
            {
                Super.ShowRoleManager(Super.MainWindowRoot);
            }
        }
    }
    
    /// <summary>
    /// Same as CloseSocket except that it calls DisconnectKF. Removing a new delegate works because
    /// delegates compare equal by target and method. The old client is then replaced, so its events
    /// no longer reach this PlayZone.
    /// </summary>
    public void CloseSocketByKF()
    {
        Game.DisconnectKF();
        Game.SocketFailed -= new SocketConnectEventHandler(GameSocketFailed);
        Game.SocketSuccess -= new SocketConnectEventHandler(GameSocketSuccess);
        Game.SocketCommand -= new SocketConnectEventHandler(GameSocketCommand);
        Game.SocketCommand -= new SocketConnectEventHandler(GameSocketCenterManager.GetInstance().GameSocketCommand);
        Game = new TCPGame();
    }
    
    public void CloseSocket()
    {
        // Disconnects, removes this PlayZone's handlers and the command handler of
        // GameSocketCenterManager, then swaps in a fresh TCPGame, so nothing from the old
        // connection keeps firing.
        Game.Disconnect();
        Game.SocketFailed -= new SocketConnectEventHandler(GameSocketFailed);
        Game.SocketSuccess -= new SocketConnectEventHandler(GameSocketSuccess);
        Game.SocketCommand -= new SocketConnectEventHandler(GameSocketCommand);
        Game.SocketCommand -= new SocketConnectEventHandler(GameSocketCenterManager.GetInstance().GameSocketCommand);

        Game = new TCPGame();
    }
    
    /// <summary>
    /// 清除游戏数据
    /// </summary>
    void ClearGameData(int nClearType=0)
    {
        // Credentials are erased unless a return to role management is pending through
        // g_bReconnRoleManager. Type 0 also stops the UI timer and empties the role's goods; other
        // types skip both.
        Global.g_StallStateType = StallStateType.StallNull;
        if(!Global.g_bReconnRoleManager)
        {
			Global.g_strPassWord = string.Empty;
			Global.g_strUserName = string.Empty;
		}

        if (nClearType == 0)
        {
            UITimer.Stop();
            UITimer.Dispose();
            UITimer = null;

            if (Global.Data.roleData != null)
            {
                if (Global.Data.roleData.GoodsDataList != null)
                {
                    Global.Data.roleData.GoodsDataList.Clear();
                }
            }
        }

        if (Global.Data.PortableGoodsDataList != null)
        {
            Global.Data.PortableGoodsDataList.Clear();
        }
        if (Global.Data.JinDanGoodsDataList != null)
        {
            Global.Data.JinDanGoodsDataList.Clear();
        }
        if (Global.Data.ZhongShenGoodsDataList != null)
        {
            Global.Data.ZhongShenGoodsDataList.Clear();
        }
        if (Global.Data.JingLingGoodsDataList != null)
        {
            Global.Data.JingLingGoodsDataList.Clear();
        }
        if (Global.Data.FakeRoles != null)
        {
            Global.Data.FakeRoles.Clear();
        }
        if (Global.Data.StatueRoles != null)
        {
            Global.Data.StatueRoles.Clear();
        }
        if (Global.Data.OtherRoles != null)
        {
            Global.Data.OtherRoles.Clear();
        }
        if (Super.GData.RoleUsingGoodsDataList != null)
        {
            Super.GData.RoleUsingGoodsDataList.Clear();
        }
        if (Super.GData.MountUsingGoodsDataList != null)
        {
            Super.GData.MountUsingGoodsDataList.Clear();
        }
		
		// Each loader is unloaded and its reference set to null, so that the next map load starts
		// without them.
		if(null != Global.CurrentMapLoader)
		{
			Global.CurrentMapLoader.Unload(true);
			Global.CurrentMapLoader = null;
		}
		
		if(null != Global.CurrentMapSettingsLoader)
		{
			Global.CurrentMapSettingsLoader.Unload(true);
			Global.CurrentMapSettingsLoader = null;
		}

        if (null != Global.Login3DBakMapLoader)
        {
            Global.Login3DBakMapLoader.Unload(true);
            Global.Login3DBakMapLoader = null;
        }

        MainUILogic.curShowoutEquipTime = -1;
        MainUILogic.curShowAwakenEquipTime = -1;
        Global.ClearTuJian();
        PetDataController.ClearTuJian();
        ChuanSongMapLogic.curMapCode = -1;
        Global.Data.ClearPlatFriendData();
        ShareManager.ResetData();
        PetDataController.ClearOrangePet();
        GoodsManager.ClearExp();

        if (Global.Data.FriendDataList != null)
            Global.Data.FriendDataList.Clear();
        ITopListUI.Destroy();

        HintQueueUILogic hintlogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (hintlogic != null)
        {
            hintlogic.RemoveAllHint();
        }

        Global.Data.curCaiJiNum = -1;
        UIGlobal.ClearAllTeamAsk();
        GameUIFrameLogic.GetInstance().RunResidentUIOnLogOuts();

        NetCacheDataManager.CLEAR_ALL_NET_CACHE_DATA();
        GameSecRoundEndFlowLogHpMp.SafeLogIsActive = false;
        GSDKGame.Clear();
        ReconnectionUI.CleanReconnectionInfo();
        MainUILogic.serverH5IconIsShow = false;

        DispatcherTimerDriver.ClearAll();

        TaskManager.XuanShangTaskData = null;
        TaskManager.ZhiXianTaskDataList = null;

        //外城战活动状态重置为0
        HeartOfElementsDataManager.CurrZhaoHuanNumState = 0;
        HeartOfElementsDataManager._ZhaoHuanData=null;

        // The SYSJ task data is kept across the switch to the cross-server (type 5) and cleared
        // for every other type.
        if (nClearType != 5)
        {
            TaskManager.SYSJTaskData = null;
        }

        MuAssetManager.Instance.UnLoadAllUnuseResource();
        ZoneLoader.ReleaseSingleton();
        ReleaseEvent();
        // Destroy is deferred to the end of the frame, so the rest of this method still runs on
        // this instance; ReLoadGameEx runs on a coroutine owned by MainGame for the same reason.
        Destroy(gameObject);
        Destroy(GetInstance().gameObject);

        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.Close();
        }
        // Set to null even when the window was not open, so OnEnterGame's null check skips
        // teleport setup until the main UI is opened again.
        GameUIFrameLogic.GetInstance().m_MainUILogic = null;
        RelifeLogic.CloseRelife();

        NPCDialogUILogic npclogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NPCDialogUI)as NPCDialogUILogic;
        if (npclogic != null && npclogic.isOpen())
        {
            npclogic.Close();
        }
        PlayGameGuideUILogic pgglogic = GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic;
        if (pgglogic != null && pgglogic.isOpen())
        {
            pgglogic.Close();
        }

        GameUIFrameLogic.GetInstance().CloseMainUILevel();
        PublicNewLeftUILogic leftlogic = GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic;
        if (leftlogic != null && leftlogic.isOpen())
        {
            leftlogic.Close();
            leftlogic = null;
        }
        PublicTopUILogic toplogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
        if (toplogic != null && toplogic.isOpen())
        {
            toplogic.Close();
            toplogic = null;
        }

        PetHeChengSuccessUI petHeChenglogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingLin_HeCheng) as PetHeChengSuccessUI;
        if (petHeChenglogic != null && petHeChenglogic.isOpen())
        {
            petHeChenglogic.Close();
        }

        OtherRoleInfoUILogic otherRoleInfoLogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        if (otherRoleInfoLogic != null && otherRoleInfoLogic.isOpen())
        {
            otherRoleInfoLogic.SetInfoState(false);
        }
        ClearScene();
        
		//退出场景地图时，一定要隐藏虚拟摇杆
		JoystickLogic.SetJoyStickState(false);
		if (gameGuideLogic != null)
            gameGuideLogic.bSetVisible = false;

		UIEntranceLogic.ForceCloseUIEntrance();
		
		/*************************************RPG.VFX.PostProcessing*************************************/
		if(null != Global.MainCamera)
		{
			// Removes every Distort component from the main camera, so the map's post-processing
			// does not carry over into the next scene.
			Distort[] DistortPPArray = Global.MainCamera.gameObject.GetComponents<Distort>();
            if (DistortPPArray != null)
            {
                for (int i = 0; i < DistortPPArray.Length; ++i)
                {
                    Destroy(DistortPPArray[i]);
                }
            }
		}
		
		/*************************************************************************************************/
        ClearStaticData();
        FlowerEffectUILogic.CloseUI();
        Global.Data.isInScene = false;
        ChatUILogic.LastChannelSelect = -1;
        GuruTalentUILogic.IsZuanShiClear = false;
        Global.Data.ClearBangHuiRelationData();
        Resources.UnloadUnusedAssets();
        HeFuHuoDongDataManager.Instance.Clear();
        GodHeadManager.Instance.ClearData();
        EquipRefineData.powerDaily = 0;

        //家族婚礼状态量清除
        WeddingPartyManager.mOpenOrCloseType = 0;
        WeddingPartyManager.mIsOpen = false;
    }
    
    /// <summary>
    /// Puts static UI and data flags back to their defaults for the next login. The chat cache is
    /// cleared only when Global.Data exists.
    /// </summary>
    public void ClearStaticData()
    {
        if (UIGlobal.ChengHaoData != null)
        {
            UIGlobal.ChengHaoData.Clear();
        }
        if (Global.Data != null)
        {
            Global.Data.WingUpAlert = true;
            Global.Data.EMailAutoDel = true;
            Global.Data.ExpFuBenInfo = null;
            Global.Data.keyHolyData = null;

            ChatManager.GetInstance().Clear();
        }
        UIGlobal.YiBoYunTianData = null;
        UIGlobal.EmailTiShi = true;
        UIGlobal.FamilyBoss = false;
        SystemOpenVOLogic.ResetSystemOpenVOs();

        // Rebuilds the activity tips from scratch, so OnEnterGame's ActivityTipManager.OnEnterGame
        // call starts from fresh items.
        ActivityTipManager.InitActivityTipItem();
        
        MarrySystemUIManager.ResetMarryData();

        UserHelpManager.Instance.IsInit = false;
    }

    #region Link
    private void OPenHuoDongWindow(int index=0)
    {
        if (m_HuoDongWindow != null)
        {
            return;
        }

        if (Global.Data.roleData.IsFlashPlayer != 0)
        {
            return;
        }
    }
    
    /// <summary>
    /// AwardTipsDatas works as a FIFO queue. If it is empty or its head has no goods list, entries
    /// with a null or empty list are dropped, walking from the back so that RemoveAt skips nothing,
    /// and any survivor opens at once. For example, [null, 2 goods, 0 goods] becomes [2 goods] and
    /// is shown. A head with a non-null but empty list takes the delayed path instead.
    /// </summary>
    public void OpenAwardTipsWindow()
    {
        if (AwardTipsDatas.Count == 0 || AwardTipsDatas[0].goodsDataList == null)
        {
            if (AwardTipsDatas.Count > 0)
            {
                for (int i = AwardTipsDatas.Count - 1; i >= 0; i--)
                {
                    if (AwardTipsDatas[i].goodsDataList == null || AwardTipsDatas[i].goodsDataList.Count <= 0)
                    {
                        AwardTipsDatas.RemoveAt(i);
                    }
                }
            }
            if (AwardTipsDatas.Count > 0)
            {
                OpenAwardTip();
            }
            return;
        }

        float time = 0;
        if (dealy)
        {
            time = 1.5f;
        }
        UIHelper.DelayInvoke(time, delegate(object e, System.EventArgs s)
        {
            OpenAwardTip();
        });
    }

    /// <summary>
    /// The caller must leave the queue non-empty, because the head is taken unchecked. Closing the
    /// tip reopens OpenAwardTipsWindow while entries remain, so tips are shown one after another.
    /// </summary>
    private void OpenAwardTip()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic, true, false, true);
        AwardGoodsTipsUILogic m_AwardTipsPart = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic) as AwardGoodsTipsUILogic;
        Server.Data.NotifyMsgWithGoodsData data = AwardTipsDatas[0];
        AwardTipsDatas.RemoveAt(0);
        m_AwardTipsPart.InitData(data);
        m_AwardTipsPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            if(m_AwardTipsPart != null)
            {
                m_AwardTipsPart.Close();
            }
            if (AwardTipsDatas.Count > 0)
            {
                OpenAwardTipsWindow();
            }
        };
        DailyChargeUILogic dcul = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DailyCharge) as DailyChargeUILogic;
        // While the daily-charge window is open the tip's text is hidden.
        if (dcul != null && dcul.isOpen() && m_AwardTipsPart != null)
        {
            m_AwardTipsPart.HideText();
        }
    }

    private void CloseAwardTipsWindow()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic, false, false, true);
    }

    /// <summary>
    /// Only one boss tip can exist at a time; later calls are ignored until it closes. The window
    /// is modal with a transparent backing, and any selection in the content closes it.
    /// </summary>
    public void OpenBossTipsWindow(string text,float time)
    {
        if (m_BossTipsWindow != null)
        {
            return;
        }

        m_BossTipsWindow = NEW<GChildWindow>();
		m_BossTipsWindow.Modal = true;
		m_BossTipsWindow.ModalType = ChildWindowModalType.TransBak;
		InitChildWindow(m_BossTipsWindow, Global.GetLang("BossTips"));
		Root.Add(m_BossTipsWindow);
        
        m_BossTipsPart = NEW<GBossTips>("Tips/GBossTips", false);
        m_BossTipsPart.Init(text,time);
        m_BossTipsPart.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
        {
            CloseBossTipsWindow();
        };
        m_BossTipsWindow.SetContent(m_BossTipsWindow.BodyPresenter, m_BossTipsPart);
    }

    /// <summary>
    /// Clears both fields after hiding and removing the window, so that the next OpenBossTipsWindow
    /// passes its guard.
    /// </summary>
    private void CloseBossTipsWindow()
    {
        if (null != m_BossTipsWindow)
        {
            m_BossTipsPart = null;
            m_BossTipsWindow.Visibility = false;
			
			CloseChildWindow(m_BossTipsWindow);
			Root.Remove(m_BossTipsWindow, true);
            m_BossTipsWindow = null;
        }
    }
    #endregion // Link
}
