/*
 * Handles the server replies that take a player from login into the world. INIT_GAMERespond
 * decodes the role data and either reports a negative error code or stores the role and refreshes
 * local state. PLAY_GAMERespond then starts scene play, requests many data sets and chooses
 * whether to start auto fighting for the current map. SYNC_TIMERespond and
 * SYNC_TIME_BY_CLIENTRespond turn a client/server timestamp pair into the local-minus-server clock
 * offset, and SYNC_TIMERespond also loads the scene from Global.Data.roleData. The handlers share
 * state through Global.Data, the current session, the static TCPGame.connectFailedCount and the
 * cached bgw callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using Server.Data;

using ProtoBuf;
using Server.Protocol;
using Server.Tools;

using AldaRix.GameFramework;
using AldaRix.UIEngine;
using System.Net.Sockets;
using Msdk;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.JavaPlugins;


public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    ///  Initialize Game 
    /// </summary>
    private void INIT_GAMERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // System info is sent before the payload is parsed, so it goes out on the error paths as
        // well as on success.
        GameInstance.Game.SendSystemInfo();

        // Movement is re-enabled and the network-wait indicator hidden up front, so no failure
        // branch below leaves the player frozen behind a waiting overlay.
        Global.Data.LeaderCanMove = true;
        Super.HideNetWaiting();

        // Buff state from any earlier session is cleared. When a NewBuffManager instance exists,
        // its buffList is emptied if present or created if null, so the list is never null
        // afterwards.
        DBBufferBox._Instance.RemoveAllItem();
        if (NewBuffManager.Instance != null)
        {
            if (NewBuffManager.Instance != null && NewBuffManager.Instance.buffList != null)
            {
                NewBuffManager.Instance.buffList.Clear();
            }
            if (NewBuffManager.Instance.buffList == null)
            {
                NewBuffManager.Instance.buffList = new List<BuffData>();
            }
        }

        Global.Data.WaitingForMapChange = false;
        // Stored in milliseconds and rounded up, for example Time.time 12.3456 gives 12345.6,
        // which becomes 12346.
        Global.g_nLoginTime = Mathf.CeilToInt(Time.time * 1000);
        // The whole payload, from offset 0 to its full length, is decoded. A null result means no
        // usable role data came back.
        RoleData result = DataHelperEx.BytesToObject<RoleData>(e.bytesData, 0, e.bytesData.Length);

        if (result == null)
        {
            string text = TMLocalization.Get("STR_CHUSHIHUAYOUXIDENG4425");

            // The callback reloads the game with argument 0 unless the login window is already
            // open. The Close button is then made visible, and the box gets the parameters {-1,
            // 0}.
            MsgBoxUILogic msgbox = DalbeNo.MessageBoxStyle1(text, (sss) =>
            {
                LoginLogic loginUI0 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
                if (loginUI0 != null && (loginUI0).isOpen())
                    return;

                ReLoadGame(0);
            });
            UIButton twoButton = msgbox.GetButton("Close");
            twoButton.gameObject.SetActive(true);
            msgbox.SetParam(new int[] { -1, 0 });
            return;
        }

        // A negative RoleID carries a TCPGameErrCode instead of a role. For the two
        // unlawful-character codes, RoleName holds the text to show, and it is passed through
        // Global.GetLang.
        if (result.RoleID < 0)
        {
            string btntext = string.Empty;
            if (result.RoleID == (int)TCPGameErrCode.ERR_UNLAWFUL_CHAR)
            {
                btntext = Global.GetLang(result.RoleName);
                DalbeNo.MessageBoxStyle1(btntext, (sss) =>
                {
                    LoginLogic loginUI0 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
                    if (loginUI0 != null && (loginUI0).isOpen())
                        return;
                    // These two character-error branches reload with argument 1, while every other
                    // error path here reloads with 0.
                    ReLoadGame(1);
                });
                return;
            }
            else if (result.RoleID == (int)TCPGameErrCode.ERR_UNLAWFUL_CHAR2)//您的角色包含非法字符，已禁止进入游戏
            {
                btntext = Global.GetLang(result.RoleName);
                DalbeNo.MessageBoxStyle1(btntext, (sss) =>
                {
                    LoginLogic loginUI0 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
                    if (loginUI0 != null && (loginUI0).isOpen())
                        return;
                    ReLoadGame(1);
                });
                return;
            }
            else if (result.RoleID == (int)TCPGameErrCode.ERR_SERVER_NEED_PASSWORD)
            {
                btntext = TMLocalization.Get("STR_ERJIMIMASHANGWEI4426");

                // Here the reload happens at once, right after the box is shown, rather than
                // waiting for a button press.
                Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), btntext, -1, -1, -1, -1);
                if (UIManage.GetInstance().MainCamera != null)
                {
                    UIManage.GetInstance().MainCamera.backgroundColor = Color.black;
                }
                // This is the only negative branch that does not return. Control falls through to
                // the joystick, grid-time and buff-manager steps after the if/else.
                ReLoadGame(0);
                return;
            }
            else if (result.RoleID == (int)TCPGameErrCode.ERR_SERVER_PASSWORD_ERROR)
            {
            }
            else if (result.RoleID == (int)TCPGameErrCode.ERR_SERVER_UNUSERVICE)
            {
                // This code reloads silently: no message box, only a black camera background
                // before ReLoadGame(0).
                if (UIManage.GetInstance().MainCamera != null)
                {
                    UIManage.GetInstance().MainCamera.backgroundColor = Color.black;
                }
                ReLoadGame(0);
                return;
            }
            else if (result.RoleID == (int)TCPGameErrCode.ERR_SERVER_NO_USERNAME)
            {
                btntext = TMLocalization.Get("STR_NINDEZHANGHAOCUNZAI4427");
                string[] btns = new string[] { TMLocalization.Get("STR_Common_Sure") };
                // The camera colour change and the reload run only when the single OK button's
                // callback fires.
                Super.ShowMessageBoxEx(TMLocalization.Get("STR_CUOWU4428"), btntext, (s, e1) =>
                {
                    if (UIManage.GetInstance().MainCamera != null)
                    {
                        UIManage.GetInstance().MainCamera.backgroundColor = Color.black;
                    }
                    ReLoadGame(0);
                }, btns);
                return;
            }
            else if (result.RoleID == (int)TCPGameErrCode.ERR_SERVER_TOKEN_1)//TOKEN参数错误
            {
                // The failure counter is static on TCPGame. Each token error adds one, and when it
                // reaches 3 it is reset to 0 and the game reloads; counts 1 and 2 schedule a
                // rebind three seconds later instead.
                AldaRix.GameEngine.Network.TCPGame.connectFailedCount++;
                if (AldaRix.GameEngine.Network.TCPGame.connectFailedCount >= 3)
                {
                    AldaRix.GameEngine.Network.TCPGame.connectFailedCount = 0;
                    if (UIManage.GetInstance().MainCamera != null)
                    {
                        UIManage.GetInstance().MainCamera.backgroundColor = Color.black;
                    }
                    ReLoadGame(0);
                }
                else
                {
                    float delay = 3f;

                    // The callback is built once and cached in bgw, then reused on later retries.
                    // It reads the user ID, role ID and access token when it runs, not when it is
                    // created, so each retry sends the current values.
                    if (bgw == null)
                    {
                        bgw = (s, e1) => {

                            string exparams2 = string.Empty;

                            string access_token_t2 = WGPlatformUnity._acctoken;

                            // The parts passed to TMTools.GetStringWithSplitStr with ":" as its
                            // first argument are the user ID, a "RoleID|Version|token" string and
                            // the Java-side system info. The result is sent as CMD_SPR_BINDOLD.
                            exparams2 = TMTools.GetStringWithSplitStr(":", GameInstance.Game.CurrentSession.UserID, GameInstance.Game.CurrentSession.RoleID + "|" + PlatSDKMgr.Version + "|" + access_token_t2, QMQJJava.GetSystermInfo());

                            GameInstance.Game.GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(GameInstance.Game.GameClient.OutPacketPool, exparams2, (int)TCPGameServerCmds.CMD_SPR_BINDOLD));
                        };
                    }
                    
                    UIHelper.DelayInvoke(delay, bgw);

                }
                return;
            }
            else
            {
                // Any other negative code is shown to the user by appending the numeric RoleID to
                // the localized prefix, for example a prefix followed by -7.
                btntext = Global.GetLang(TMLocalization.Get("STR_CHUSHIHUAYOUXIDENG4429") + result.RoleID);
                string[] btns = new string[] { TMLocalization.Get("STR_Common_Sure") };
                Super.ShowMessageBoxEx(TMLocalization.Get("STR_NOTICE"), btntext, (s, e1) =>
                {
                    if (UIManage.GetInstance().MainCamera != null)
                    {
                        UIManage.GetInstance().MainCamera.backgroundColor = Color.black;
                    }
                    ReLoadGame(0);
                }, btns);
                return;
            }
        }
        else
        {
            // The platform open ID and the large profile picture URL are copied onto the decoded
            // role before it becomes the session's role data.
            result.openid = Global.Data.UserID;
            if (Global.Data.RolePlatformData != null)
            {
                result.headIconURL = Global.Data.RolePlatformData.pictureLarge;
            }
            KuaFuLoginManager.OnChangeServerComplete();
            // When a role was already loaded and the new MapCode differs, this is treated as a map
            // change: the role is replaced, the version is sent and the loading-map screen is
            // shown. A null previous role or the same map takes the other branch, which runs time
            // synchronization instead.
            if (GameInstance.Game.CurrentSession.roleData != null && result.MapCode != GameInstance.Game.CurrentSession.roleData.MapCode)
            {
                GameInstance.Game.CurrentSession.roleData = result;

                GoodsManager.GetUsingGoodsDataList();

                GameInstance.Game.SendVersion();
                this.ShowLoadingMap();
            }
            else
            {
                GameInstance.Game.CurrentSession.roleData = result;

                GameInstance.Game.TimeSynchronization();

                GoodsManager.GetUsingGoodsDataList();
            }
            // The mount goods list and the user info request run on both branches, after the
            // session role has been replaced.
            GoodsManager.GetMountUsingGoodsDataList();

            WGPlatformUnity.MsdkGetMyUserInfo();

            // These calls recompute tip and red-dot markers from the freshly loaded goods,
            // equipment and appearance state, using the item IDs given.
            ActivityTipManager.SetActivityTipItemActive(20016 , GoodsManager.haveFruit() );

            ActivityTipManager.ChiBangUpTip();
            ActivityTipManager.WaiGuanUpTip();
            ActivityTipManager.WaiGuanClothesTip();
            ActivityTipManager.QiangHuaTip();

            ActivityTipManager.SetActivityTipItemActive(20038, BaoShiEquipUILogic.CanEquipBaoShi(BaoShiEquipType.None));

            ActivityTipManager.ZhuiJia();
            ActivityTipManager.CheckJingLianHongDian();
            ActivityTipManager.InitActivityMsgBoxHint(false);

            // This loop reads Global.Data.roleData, not the result stored in the session above.
            BuffData buff = null;
            if (Global.Data.roleData.BuffDataList != null)
            {
                // 初始化BUFF倒计时
                for (int i = 0; i < Global.Data.roleData.BuffDataList.Count; i++)
                {
                    buff = Global.Data.roleData.BuffDataList[i];
                    // Relative remaining time becomes an absolute end time in milliseconds of game
                    // time. For example, Time.time 100 with RemainTime 30 gives 130000.
                    buff.EndRealTime = (Time.time + buff.RemainTime) * 1000;
                }
                DBBufferBox._Instance.RefreshDataList();
            }

            // The buff box refreshes even when BuffDataList is null, so it shows the state left
            // after the clear at the top.
            DBBufferBox._Instance.RefreshDataList();

            GongNengYuGaoUILogic.OpenUI();
            HeFuHuoDongDataManager.RequestHeFuHuodongOpenTime(HeFuHuoDongType.KUANFU_SHOUHUJINGLING);
        }
        // This code is reached after the success branch and after the password-error branch; every
        // other error branch has already returned.
        ShowJoystickUI();
        RecordBagGridStartTime();
        RecordPortableGridStartTime();
        RecordCangKuGridStartTime();

        // Init runs after the buffList has been cleared or created at the top of the method.
        NewBuffManager.Instance.Init();

        var uiclass = Global.GetMapSceneUIClass();
        // Anti-addiction data is shown only in the main city scene and only when there is at least
        // one entry.
        if (uiclass == SceneUIClasses.AllCity && Global.Data.AntiAddictDataList.Count > 0)
        {          
            ShowAntiAddictData();
        }
    }


    /// Player Login Game 
    private void PLAY_GAMERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Movement is restored and move completion checked before the field-count check, so these
        // happen even for a malformed reply.
        if (Global.Data != null)
        {
            Global.Data.LeaderCanMove = true;
        }
        if (Global.Data != null && Global.Data.GameScene != null)
        {
            Global.Data.GameScene.CheckMoveComplete();
        }
        // The reply must carry exactly one field. When AssertNetworkException returns false, the
        // rest of the handler is skipped.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        HideChangingLineWindow();

        // Field 0 is parsed as an int and handed to the scene. Convert.ToInt32 throws if it is not
        // numeric.
        scene.ServerPlayGame(Convert.ToInt32(e.fields[0]));
        GSDKGame.Start();
        if (FirstGetHuoDongData)
        {
            // The flag is cleared before the request, so activity data is requested only on the
            // first play-game reply while the flag stays false.
            FirstGetHuoDongData = false;
            GameInstance.Game.SpriteGetHuoDongData();
        }

        // Every request in this block depends on role data being loaded.
        if (Global.Data != null && Global.Data.roleData != null)
        {
            GameInstance.Game.CMD_SPR_NOTIFY_CONFIG(1);
            GameInstance.Game.CMD_SPR_NOTIFY_CONFIG(4);

            //请求自己的好友列表
            GameInstance.Game.SpriteGetFriends(SerchType.Serch_NULL);
            GameInstance.Game.SendToServerDeviceType();
            GameInstance.Game.XuanShangTaskPanelInfo();
            WangZheXiaGuManager.RequestServerInfo();
            TieXueLuJingManager.RequestServerInfo();
            DragonBattleManager.RequestServerInfo();
            GameInstance.Game.GetBinFenMainData();

            GameInstance.Game.QingQiuCanWuZiCaiJi();

            MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            // The login-total, store, seven-day, payment and shield requests go out only while the
            // main UI is open.
            if (mainUILogic != null && (mainUILogic).isOpen())
            {
                GameInstance.Game.SpriteQueryTotalLoginInfoCmd();
                bool isforebidFun = Global.IsForbidFun(360);
                // This reads as "feature opened and function 360 not forbidden".
                if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.NewSecretStore) && !isforebidFun == true) // 商店
                {
                    GameInstance.Game.CMD_SPR_NEWSECRESTORE_INFO_Request();
                }
                GameInstance.Game.SpriteSevenDaysActOpenCmd(); //load 7 day data

                // Each payment-activity query is sent only when its cached state is still null,
                // which avoids re-querying on later scene entries.
                if (Global.Data != null && Global.Data.firstState == null)
                {
                    GameInstance.Game.QueryPayActiveInfo(Global.Data.roleData.RoleID, 1);
                }
                if (Global.Data != null && Global.Data.leijiState == null)
                {
                    GameInstance.Game.QueryPayActiveInfo(Global.Data.roleData.RoleID, 38);
                }
                //盾牌数据
                if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.TempKnightsShield) && Global.Data != null && Global.Data.roleData.MyShieldData == null)
                {
                    GameInstance.Game.DunPaiData();
                }
            }


            if (MUVoiceManager.GetInstance().isInRealTimeMap())
            {
                MUVoiceManager.GetInstance().ResetRealTimeMapStatus();
            }

            MaiWangDataManager.RequestLastKingData();
            //发送请求霸麦数据
            QiangMaiDataManager.RequestOnMicPeopleData();

            MarrySystemUIManager.RequestDataList(false);


            ActivityTipManager.SetActivityTipItemActive(22029, Global.Data.roleData.PaiMaiProfitMoney > 0);
        }

        TencentPluginMgr.SendSuperR();

        // refreshOnline starts true only when more than one line exists. The map checks below only
        // ever set it to false.
        bool refreshOnline = Global.LineDataList.Count > 1 ? true : false;

        // Without role data, mapType stays Normal, but the Normal branch also needs role data.
        // Such a reply therefore falls to the final else and its auto-fight switch.
        MapTypes mapType = MapTypes.Normal;
        if (Global.Data != null && Global.Data.roleData != null)
        {
            mapType = ConfigMap.GetMapType(Global.Data.roleData.MapCode);
        }

        if (Global.Data != null && Global.Data.roleData != null && mapType == MapTypes.Normal)
        {
            // For ordinary maps, the jail map, battle maps, LingDiID 2, the range 3 to 5, LingDiID
            // 6, the royal-city check and the YunChengGe map each turn refreshOnline off.
            int LingDiID = Global.GetLingDiIDByMapCode2(Global.Data.roleData.MapCode);
            int mapCode = Global.Data.roleData.MapCode;
            if (Global.Data != null && Global.Data.roleData.MapCode == ConfigSystemParam.GetLaoFangMapCode())
            {
                refreshOnline = false;
            }
            else if (Global.IsBattleMap())
            {
                refreshOnline = false;
            }
            else if (LingDiID >= 3 && LingDiID < 6)
            {
                //屠魔勇士场/奔跑吧兄弟/相约铜雀台
                refreshOnline = false;
            }
            else if (LingDiID == 2)
            {
                refreshOnline = false;
            }
            else if (LingDiID == 6 || Global.IsInWangChengOrHuangGong())
            {
                refreshOnline = false;
            }
            else if (Global.Data != null && Global.Data.roleData.MapCode == ConfigSystemParam.GetYunChengGeMapCode())
            {
                refreshOnline = false;
            }
        }
        else if (mapType == MapTypes.NormalCopy) //是普通副本才主动去PK怪
        {
            refreshOnline = false;
            switch (Global.GetMapSceneUIClass())
            {
                case SceneUIClasses.TaskCopy:
                case SceneUIClasses.JingYanFuBen:
                case SceneUIClasses.JinBiFuBen:
                case SceneUIClasses.VIPFuBen:
                case SceneUIClasses.PaTa:
                case SceneUIClasses.ShengTianTaTower:
                case SceneUIClasses.NormalCopy:
                case SceneUIClasses.KaLiMaTemple:
                case SceneUIClasses.KFMiJiShouHuFuBen:
                case SceneUIClasses.ZuDuiFuBenBoss:
                case SceneUIClasses.YongZheShiLian:
                case SceneUIClasses.ZhuShenShengLian:
                case SceneUIClasses.WangZheXiaGu:
                    // Auto fighting starts only if it is not already running and the leader is
                    // outside a safe region. WangZheXiaGu is listed here but not in the final
                    // switch, which lists ZhanMengJingjiChang instead.
                    if (!Global.IsAutoFighting() && Global.Data != null && Global.Data.GameScene != null && !Global.Data.GameScene.Leader.IsInSafeRegion)
                    {
                        Global.Data.GameScene.StartAutoFight();
                    }
                    break;
                default:
                    break;
            }
        }
        else if (mapType == MapTypes.DianJiangCopy)
        {
            refreshOnline = false;
        }
        else if (mapType == MapTypes.CaiShenMiaoCopy)
        {
            refreshOnline = false;
        }
        else if (mapType == MapTypes.TaskCopy)
        {
            refreshOnline = false;
            if (Global.Data != null && Global.Data.roleData != null)
            {
                // The map named by the SpecialCopySceneToMonsterRealive parameter is skipped
                // entirely.
                if (Global.Data.roleData.MapCode != ConfigSystemParam.GetSystemParamIntByName("SpecialCopySceneToMonsterRealive"))
                {
                    bool IsStopAutoFight = true;
                    string stopAutoFightStr = ConfigSystemParam.GetSystemParamByName("StopAutoFight");
                    // StopAutoFight is a comma-separated list of map codes, and any entry matching
                    // the current map blocks auto fight. For example, "101,102" with MapCode 102
                    // sets IsStopAutoFight to false.
                    string[] list = stopAutoFightStr.Split(',');
                    foreach (string StrMapCode in list)
                    {
                        if (Convert.ToInt32(StrMapCode) == Global.Data.roleData.MapCode)
                        {
                            IsStopAutoFight = false;
                        }
                    }

                    if (Global.Data != null && Global.Data.GameScene != null && !Global.IsAutoFighting())
                    {
                        {
                            if (IsStopAutoFight == true)
                            {
                                Global.Data.GameScene.StartAutoFight();
                            }
                        }
                    }
                }
            }
        }
        else //是否强制PK怪
        {
            switch (Global.GetMapSceneUIClass())
            {
                case SceneUIClasses.TaskCopy:
                case SceneUIClasses.JingYanFuBen:
                case SceneUIClasses.JinBiFuBen:
                case SceneUIClasses.VIPFuBen:
                case SceneUIClasses.PaTa:
                case SceneUIClasses.ShengTianTaTower:
                case SceneUIClasses.NormalCopy:
                case SceneUIClasses.YongZheShiLian:
                case SceneUIClasses.KaLiMaTemple:
                case SceneUIClasses.KFMiJiShouHuFuBen:
                case SceneUIClasses.ZuDuiFuBenBoss:
                case SceneUIClasses.ZhanMengJingjiChang:
                case SceneUIClasses.ZhuShenShengLian:
                    if (!Global.IsAutoFighting() && Global.Data != null && Global.Data.GameScene != null && !Global.Data.GameScene.Leader.IsInSafeRegion)
                    {
                        Global.Data.GameScene.StartAutoFight();
                    }
                    break;
                default:
                    break;
            }
        }

        // The help state is reset before the scene UI and main UI are rebuilt for the new scene.
        SystemHelpPart.Reset();
        OnChangeSceneUI();
        SetMainUIForScene();


        HideBringToLaoFangWindow();

        ShowFirstWorldTalkWizard();

        if (Global.IsInMingJieMap() || Global.IsInGuMuMap())
        {
            // The time-limit bar's timer starts only in MingJie or GuMu maps, and only when the
            // bar exists.
            if (SysTimeLimitBar != null)
            {
                SysTimeLimitBar.StartTimer();
            }
        }

        // The pet list and spirit goods list are requested only when not already cached.
        if (Global.Data != null && Global.Data.equipPet == null)
        {
            GameInstance.Game.GetBeiZhanPetList();
        }

        if (Global.Data != null && Global.Data.JingLingGoodsDataList == null)
        {
            GameInstance.Game.SpriteGetJingLingGoodsDataList();
        }

        OnEnterGame();

        RecordBagGridStartTime();
        RecordCangKuGridStartTime();
        RecordPortableGridStartTime();


        if (Global.Data != null && Global.Data.roleData != null)
        {
            // The PlayerPrefs key joins the role ID with "PayList", so role 1001 reads
            // "1001PayList". A stored value of 1 triggers sending the charge info.
            if (PlayerPrefs.GetInt(Global.Data.roleData.RoleID + "PayList", 0) == 1)
            {
                PlatSDKMgr.SendTencentChargeInfo("send");
            }
        }
        if (Global.GetMapSceneUIClass() == SceneUIClasses.AllCity && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingJiChang))
        {
            GameUIFrameLogic.GetInstance().m_HintQueueUILogic.ProcessHintQueue(true);
            // When the player has come back to the city from the JingJiChang map, that window is
            // opened and its win effect played, but only if it actually opened.
            if (Global.Data != null && Global.Data.LastMapCode > 0)
            {
                if (Global.GetMapSceneUIClass(Global.Data.LastMapCode) == SceneUIClasses.JingJiChang)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingJiChang, true, false, true, true, null);//界面跳转     //第一次打开  竞技场  要当前界面置顶
                    JingJiChangLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingJiChang) as JingJiChangLogic;
                    if (ui != null && ui.isOpen())
                    {
                        ui.ShowWinEffect();//动效
                    }
                }
            }

        }

        var sceneClass = Global.GetMapSceneUIClass();
        if (sceneClass == SceneUIClasses.JingJiChang || sceneClass == SceneUIClasses.Challenge || sceneClass == SceneUIClasses.Challenge_KF)//如果是在竞技场，挑战赛，车
        {
            GameUIFrameLogic.GetInstance().m_HintQueueUILogic.SwtHintState(false);//如果是在竞技场，挑战赛，车,禁用掉悬浮框

        }

        // A pending retry left by the settlement UI is consumed here.
        if (TieXueJieSuanUILogic.ReTryType != TieXueJieSuanUILogic.ActivityReTryType.None)
        {
            if (Global.Data != null && !Global.Data.PlayGame)
            {
                // If the game is not in play state, the retry is cancelled and the handler
                // returns. That skips the forbid-list request, the firecracker request and the
                // isInScene update below.
                TieXueJieSuanUILogic.ReTryType = TieXueJieSuanUILogic.ActivityReTryType.None;
                return;
            }
            if (TieXueJieSuanUILogic.ReTryType == TieXueJieSuanUILogic.ActivityReTryType.ReTrySingleTieXue)
            {
                // If the team already targets the same activity, the team entry handler is used.
                // Otherwise a solo join request is sent; 23 and 50 below follow the same pattern.
                if (TeamUIManager.CurTeamTarget == 22)
                {
                    TeamUIManager.TeamEnterHandler(22);
                }
                else
                {
                    TieXueLuJingManager.RequestJoin(true);
                }
            }
            else if (TieXueJieSuanUILogic.ReTryType == TieXueJieSuanUILogic.ActivityReTryType.ReTrySingleDragon)
            {
                if (TeamUIManager.CurTeamTarget == 23)
                {
                    TeamUIManager.TeamEnterHandler(23);
                }
                else
                {
                    DragonBattleManager.RequestJoin(true);
                }
            }
            else if (TieXueJieSuanUILogic.ReTryType == TieXueJieSuanUILogic.ActivityReTryType.ReTryHuanYingSiYuan)
            {
                if (TeamUIManager.CurTeamTarget == 50)
                {
                    TeamUIManager.TeamEnterHandler(50);
                }
                else
                {
                    HuanYingSiYuanManager.RequestJoin(true);
                }
            }
            // The retry type is reset after any attempt, so one settlement leads to at most one
            // rejoin.
            TieXueJieSuanUILogic.ReTryType = TieXueJieSuanUILogic.ActivityReTryType.None;
        }

        GameInstance.Game.RequireForbidList();

        BaoZhuLotteryLogic.sendGetFirecrackerLotteryTotalSize();//向服务器发送请求，目前宝箱里 所有摔炮的数 

        if (Global.Data != null)
        {
            // isInScene and the teleport map code are set last, after the rest of scene entry has
            // run.
            Global.Data.isInScene = true;
            ChuanSongMapLogic.curMapCode = Global.Data.roleData.MapCode;

            //婚车、牵手大轮盘刷新
            WeddingPartyManager.UpdateSceneWeddingPartyBuildingDisplayState();
        }
    }

    private void FRESHPLAYERSCENEOVERTIMERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The reload goes through GetInstance() with argument 1 and uses nothing from the reply.
        GetInstance().ReLoadGame(1);
    }

    /// <summary>
    /// Initialize Server Time
    /// </summary>
    private void SYNC_TIMERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // fields[1] is the client timestamp echoed back and fields[2] the server timestamp. Half
        // the round trip is added to the server time to estimate its value now.
        long clientTime = Convert.ToInt64(e.fields[1]);
        long now = AldaRix.GameEngine.Network.Tools.MyDateTime.Now().Ticks;
        long serverTime = Convert.ToInt64(e.fields[2]);
        serverTime += (now - clientTime) / 2;
        // The offset is local minus server. For example, client 1000, now 1400 and server 5000
        // give server 5200 and an offset of -3800.
        AldaRix.GameEngine.Network.Tools.TimeManager.LocalTimeSubServerTime = now - serverTime;
        // The scene is loaded from Global.Data.roleData, so that role must already be set. Tips
        // are reset before play starts and the grid start times are recorded.
        LoadScene(AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode, AldaRix.GameEngine.Logic.Global.Data.roleData.PosX, AldaRix.GameEngine.Logic.Global.Data.roleData.PosY, AldaRix.GameEngine.Logic.Global.Data.roleData.RoleDirection, false);
        AldaRix.GameEngine.Logic.ActivityTipManager.Reset();
        StartPlayGame();

        RecordBagGridStartTime();
        RecordPortableGridStartTime();
        RecordCangKuGridStartTime();
    }

    private void SYNC_TIME_BY_CLIENTRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // At least three fields are required. Unlike SYNC_TIMERespond, this handler only updates
        // the clock offset and loads no scene.
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        long clientTime = Convert.ToInt64(e.fields[1]);
        long now = AldaRix.GameEngine.Network.Tools.MyDateTime.Now().Ticks;
        long serverTime = Convert.ToInt64(e.fields[2]);
        serverTime += (now - clientTime) / 2;
        AldaRix.GameEngine.Network.Tools.TimeManager.LocalTimeSubServerTime = now - serverTime;
    }
}
