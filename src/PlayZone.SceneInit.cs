/*
 * Sets up and tears down the in-game interface around a loaded scene for PlayZone. Most UI pieces
 * are lazily created logic objects held on the GameUIFrameLogic singleton, or windows cached in
 * PlayZone fields that are set back to null when closed, so the next call builds them again. Game
 * messages are queued in GGameInfocs; InitSystemHintWindow subscribes NotifyGameInfoMessage, which
 * takes the newest queued item, routes it to hint, box or error displays by its ShowGameInfoType,
 * then removes it. NetStatus is a coroutine that watches the socket until play starts and reports
 * a lost connection through GameSocketFailed.
 */
using System;
using System.Collections;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Tools;

public partial class PlayZone : BasePlayZone , ISystemHelpPart
{
    /// <summary>
    /// Coroutine that loops only while Global.Data.PlayGame is false and checks the socket every
    /// 1.5 seconds. It ends at the first failure, or at once if no client exists yet. Nothing in
    /// this method starts it again after that.
    /// </summary>
    private IEnumerator NetStatus() {
        while(!Global.Data.PlayGame) {
            //如果网络状态有问题
            if(GameInstance.Game.GameClient != null){//游戏初始化完之前这里是没有初始化的
                // A null socket is treated the same as a socket that has disconnected.
                if(GameInstance.Game.GameClient.CurrentSocket == null || !GameInstance.Game.GameClient.CurrentSocket.Connected) {
                    this.ClearNetwork();
                    GameInstance.Game.Disconnect();
                    MUSocketConnectEventArgs e = new MUSocketConnectEventArgs();
                    string errMsg = string.Format(TMLocalization.Get("STR_LIANJIEYOUXIWUQI2203"));//连接游戏服务器过程失败，请检查您的网络后再尝试登入
                    e.ErrorMsg = errMsg;
                    e.ReturnStartPage = true;
                    e.ShowMsgBox = true;
                    //事件响应处理游戏中出问题中断连接，弹出错误框
                    this.GameSocketFailed(this, e);
                    if(e.ShowMsgBox) {
                        DalbeNo.MessageBoxStyle1(e.ErrorMsg, delegate (GameObject s){}, false);
                    }
                    yield break;
                }
            }else {
                // With no client object the coroutine stops instead of waiting for one.
                yield break;
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// Play starts first, and only then is the list of frequently used store goods requested.
    /// </summary>
    private void InitFirstEnterGame() {
        this.StartPlayGame();
        GameStore.RequestFrequentlyUsedGoods();
    }

    protected override void ClearScene() {
        base.ClearScene();
    }

    public void SceneUpdate() {
        if(this.scene != null) {
            this.scene.Update();
        }
    }

    /// <summary>
    /// The radar map is loaded only after the base scene load has returned for the new map code and
    /// leader position.
    /// </summary>
    public override void LoadScene(int mapCode, int leaderX, int leaderY, double direction, bool newLifeDeco = false) {
        int dreamWorldStartTime = U3DUtils.GetTimer();
        base.LoadScene(mapCode, leaderX, leaderY, direction, newLifeDeco);
        this.LoadRadarMap();
    }

    /// <summary>
    /// Per-frame UI hook that always returns 0. Escape or Home closes the network and then either
    /// logs out through the platform SDK, for one specific platform name, or quits the application.
    /// It returns early, so the test-panel check and the face refresh are skipped on that frame.
    /// </summary>
    public int onUIRenderFrame()
    {
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
            CloseNetwork();
            if (PlatSDKMgr.PlatName == "QH360")
            {
                PlatSDKMgr.LoginOut(string.Empty);
            }
            else
            {
                Application.Quit();
            }
            return 0;
        }
        // F1, or the GM's share button (TestKeyPush), opens the test panel
        if(Input.GetKeyDown(KeyCode.F1) || TestKeyPush) {
            // The flag is cleared so that one push opens the test panel once, not on every
            // following frame.
            TestKeyPush = false;
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_F1_TestCode, true, false, true, true, null);
        }
        RefushRoleFace();

        return 0;
    }
    /// <summary>
    /// 自动寻路次数
    /// </summary>
    public int AutoFindRoadCount {
        get { return autoFindCount; }
        // Stores the count and updates the FindCount label under autoFindRoad. The label is blank
        // when VIPLevel is 2 or more or the count is 0, and shows the number otherwise. For
        // example, VIP 1 with a count of 3 shows "3", while VIP 2 with a count of 3 shows nothing.
        set {
            autoFindCount = value;
            if(autoFindRoad != null) {
                Transform findRoad = autoFindRoad.gameObject.transform.Find("FindCount");
                if(Global.Data.roleData.VIPLevel >= 2 || autoFindCount == 0) {
                    if(findRoad != null) {
                        findRoad.GetComponent<UILabel>().text = string.Empty;
                    }
                } else {
                    if(findRoad != null) {
                        findRoad.GetComponent<UILabel>().text = autoFindCount.ToString();
                    }
                }
            }
        }
    }

    #region 初始化
    /// <summary>
    /// 加载界面所有事件监听。
    /// </summary>
    protected void AddAllEventListener() {
        // Every handler here is registered on the shared global dispatcher. ReleaseEvent removes
        // listeners through that same dispatcher.
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventPrivateChat, OnPrivateChat);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventSendMail, OnSendMail);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventOpenBaoDian, OnOpenBaoDian);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventOpenNPCSale, OnOpenNPCSale);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventOpenMallBuyGoodsID, OnOpenMallBuyGoodsID);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventMergeWin, OnOpenMergeWin); //<summary> 合区公告框时间响应 </summary>
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventFuBen, OnFuBenEvent);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventWizardEvent, OnSystemWizardEvent);          ////事件引导。
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventMenuIconBoxAddIcon, this.GongNengIconAddAnim);
        Global.GlobalEventDispatcher.addEventListener(PlayGameControlEvents.EventAddHintIcon, OnAddHintIconEvent);
    }

    /// <summary>
    /// 清除界面所有事件监听。
    /// </summary>
    private void ReleaseEvent() {
        // No event names or handlers are passed here, unlike the per-event registrations in
        // AddAllEventListener.
        Global.GlobalEventDispatcher.ClearEventListener();
    }

    /// <summary>
    /// 初始玩家头像
    /// </summary>
    protected void InitializeObjectRoleFace() {
        // The role-info logic is created on first use and stored on the singleton so later calls
        // reuse it. If it is already open, it is hidden rather than closed.
        OtherRoleInfoUILogic myPlayerMsgUILogic = null;
        if(GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic != null) {
            myPlayerMsgUILogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        } else {
            GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic = new OtherRoleInfoUILogic();
            myPlayerMsgUILogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
        }

        if(myPlayerMsgUILogic != null) {
            if(myPlayerMsgUILogic.isOpen()) { myPlayerMsgUILogic.bSetVisible = false; }
        }
    }

    protected void InitializeMonsterFace() {
        // The monster face logic is never created here; if it is missing, nothing happens. When it
        // exists, it is opened and both the monster and boss panels are hidden.
        MonsterFaceLogic monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
        if(monsterFaceLogic != null) {
            monsterFaceLogic.Open();
        }
        if(monsterFaceLogic != null) {
            if(monsterFaceLogic.isOpen()) {
                monsterFaceLogic.MonsterVisibility = false;
                monsterFaceLogic.BossVisibility = false;
            }
        }
    }

    /// <summary>
    /// 系统提醒窗口
    /// </summary>
    protected void InitSystemHintWindow() {
        // Root is assigned and the handler subscribed before any message is added, so the welcome
        // and server-time messages below pass through NotifyGameInfoMessage.
        SystemHintWindow.Root = Root;
        GGameInfocs.ClearEvents();
        GGameInfocs.NotifyGameInfoMessage += new EventHandler(NotifyGameInfoMessage);
        // A LoginNum of 0 or less selects the first-visit greeting; any higher value selects the
        // welcome-back greeting. Both go to the box only, with the same trailing arguments.
        if(Global.Data.roleData.LoginNum <= 0) {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyBox, TMLocalization.Get("STR_HUANYINGLAIDAONUZHAN3357"), 0, -1, -1, 0, 10000);
        }else {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyBox, TMLocalization.Get("STR_HUANYINGHUIDAONUZHAN3358"), 0, -1, -1, 0, 10000);
        }
        // The value is multiplied by 10000 to get DateTime ticks of 100 ns each, so it is read as
        // milliseconds counted from year 1. For example, 1000 becomes 10,000,000 ticks, which is
        // one second.
        System.DateTime time = new System.DateTime(Global.GetCorrectLocalTime() * 10000L);
        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyBox, StringUtil.substitute(TMLocalization.Get("STR_YOUXIJINGGUOFUWU3359"), time.ToString("yyyy-MM-dd HH:mm:ss")), 0, -1, -1, 0, 10000);
    }

    protected void InitAutoSystemChat() {
        // Chat items are loaded only while the shared array is still null, so later calls reuse
        // the array that is already loaded.
        if(Super.AutoSystemChatItemsArray == null) {
            AutoSystemChatMgr.LoadAutoSystemChatItems();
        }
    }

    /// <summary>
    /// 进行Buffer相关的建立
    /// </summary>
    public void InitBufferBox() {
        //判断是否已经实例过BufferBox
        if(null != BufferBox) {
            // Once BufferBox is cached, each call toggles it: a visible box is hidden, a hidden
            // one is shown and refreshed, and the lookup below is skipped.
            if(BufferBox.Visibility == true) {
                //___约定___
                BufferBox.Hide();
            } else {
                BufferBox.Show();
                BufferBox.RefreshDataList();
            }
            return;
        }

        //获得一实例对象 判断为空 如果有的话则返回。
        if(GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen()) {
            // The box is fetched only while the main UI is open. Otherwise BufferBox stays null
            // and the next call tries again.
            BufferBox = GameUIFrameLogic.GetInstance().m_MainUILogic.GetDaBufferBox();
        }
        if(null != BufferBox) {
            BufferBox.Visibility = true;
            BufferBox.RefreshDataList();
        }
    }

    public void CloseBaodianGuideWindow() {
        // The field is cleared after closing so that a later open builds a new window.
        if(null != m_BaodianGuideWindow) {
            m_BaodianGuideWindow.Visibility = false;
            CloseChildWindow(m_BaodianGuideWindow);
            m_BaodianGuideWindow = null;
        }
    }

    // 显示公告~
    public void ShowGonggaoWindow(string NoticeContent, int type = 0) {
        // If a notice already exists, this call acts as a toggle. A visible notice is closed and a
        // hidden one is left alone, and no new notice is created in either case.
        if(null != m_GonggaoPart) {
            if(m_GonggaoPart.Visibility) {
                CloseGonggaoWindow();
            }
            return;
        }

        // The new notice is added to Root, initialised with the type, and closes itself when an
        // item with IDType -10 is selected.
        m_GonggaoPart = U3DUtils.NEW<WebGongGao>();
        Root.Add(m_GonggaoPart);
        m_GonggaoPart.InitData(type);
        m_GonggaoPart.DPSelectedItem = delegate (object s, DPSelectedItemEventArgs e) {
            if(e.IDType == -10) {
                CloseGonggaoWindow();
            }
        };
    }

    // 关闭公告窗体
    public void CloseGonggaoWindow() {
        // The notice object is destroyed before its field is cleared. The else branch runs only
        // when no notice is open.
        if(null != m_GonggaoPart) {
            GameObject.Destroy(m_GonggaoPart.gameObject);
            m_GonggaoPart.Visibility = false;
            m_GonggaoPart = null;
        } else {
            // Characters 1 to 4 of showPages are checked in order, and the first '1' found opens
            // the activity window with tab 0, 1, 2 or 4 respectively. For example, "001100" opens
            // tab 1. Characters 0 and 5 are never checked, and every branch resets showPages to
            // "000000".
            if(AS3Ext.charAt(showPages, 1) == '1') {
                OPenHuoDongWindow(0);
                showPages = "000000";
            } else if(AS3Ext.charAt(showPages, 2) == '1') {
                OPenHuoDongWindow(1);
                showPages = "000000";
            } else if(AS3Ext.charAt(showPages, 3) == '1') {
                OPenHuoDongWindow(2);
                showPages = "000000";
            } else if(AS3Ext.charAt(showPages, 4) == '1') {
                OPenHuoDongWindow(4);
                showPages = "000000";
            } else {
                showPages = "000000";
            }
        }
    }

    /// <summary>
    /// 时机指导
    /// winType 窗口类型 ， callback 回调函数， customLinkIDs如果为""以DataTable中的，如果有值则以值为准
    /// </summary>
    public GChildWindow ShowBaodianGuideWindow(BaodianUILogic.GuideType winType, DPSelectedItemEventHandler callback = null, string customLinkIDs = "", string customTitle = "") {
        //判断是否首充
        bool isFirst = UserHelpManager.Instance.OnFirstGoldNotEnough(winType);
        // When OnFirstGoldNotEnough returns true, the guide window is not opened at all.
        if(isFirst) {
            return null;
        }
        // The window is opened by type, and the window type is applied only if the retrieved
        // instance is open. Both overloads return null on every path.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaodianGuide, true, false, true, true);
        BaodianUILogic uiInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaodianGuide) as BaodianUILogic;
        if(uiInstance != null && uiInstance.isOpen()) {
            uiInstance.SetWindowType((int)winType, customLinkIDs, customTitle, callback);
        }
        return null;
    }

    /// <summary>
    /// This integer overload skips the first-gold check and requires a callback argument.
    /// </summary>
    public GChildWindow ShowBaodianGuideWindow(int winType, DPSelectedItemEventHandler callback, string customLinkIDs = "", string customTitle = "") {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaodianGuide, true, false, true, true);
        BaodianUILogic uiInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaodianGuide) as BaodianUILogic;
        if(uiInstance != null && uiInstance.isOpen()) {
            uiInstance.SetWindowType(winType, customLinkIDs, customTitle, callback);
        }
        return null;
    }

    public void ClosSkipWindow() {
        // Closing also deactivates the decoration UI camera and disables its anchor component,
        // which ShowSkipWindow had turned on. The main UI is made visible again only in the skip
        // part's IDType 0 handler, not here.
        if(null != SkipWindow) {
            SkipWindow.Visibility = false;
            skipPart = null;
            this.CloseChildWindow(SkipWindow);
            SkipWindow = null;
            Global.DecorationUICamera.gameObject.SetActive(false);
            MyAnchorCamera _MyAnchorCamera = Global.DecorationUICamera.GetComponent<MyAnchorCamera>();
            if(_MyAnchorCamera != null) {
                _MyAnchorCamera.enabled = false;
            }
        }
    }

    public void ShowSkipWindow(GDecoration deco, DPSelectedItemEventHandler skipCallBack = null) {
        // If a window already exists, the call acts as a toggle. A visible window is closed and
        // deco is destroyed; a hidden one is left as is.
        if(null != SkipWindow) {
            if(SkipWindow.Visibility) {
                ClosSkipWindow();
                if(deco != null) {
                    deco.Destroy();
                }
            }
            return;
        }

        // The window goes on the DecorationUI layer with a fixed position and scale. The camera
        // below is given a 1334 by 750 reference size, and its UICamera receives events only from
        // that layer.
        SkipWindow = U3DUtils.NEW<GChildWindow>();
        SkipWindow.gameObject.transform.localPosition = new Vector3(-0.112f, -0.344f, 0.0f);
        SkipWindow.gameObject.transform.localScale = new Vector3(0.002666667f, 0.002666667f, 0.002666667f);
        SkipWindow.ModalType = ChildWindowModalType.TransBak;
        SkipWindow.gameObject.layer = LayerMask.NameToLayer("DecorationUI");
        SkipWindow.ResetLayer(SkipWindow.transform, "DecorationUI");

        Global.DecorationUICamera.gameObject.SetActive(true);
        MyAnchorCamera _MyAnchorCamera = Global.DecorationUICamera.GetComponent<MyAnchorCamera>();
        if(_MyAnchorCamera != null) {
            _MyAnchorCamera.enabled = true;
            _MyAnchorCamera.suitableUI_height = 750;
            _MyAnchorCamera.suitableUI_width = 1334;
        }
        UICamera _UICamera = Global.DecorationUICamera.GetComponent<UICamera>();
        if(_UICamera != null) {
            _UICamera.eventReceiverMask = LayerMask.GetMask("DecorationUI");
        }

        skipPart = U3DUtils.NEW<SkipPart>();

        // The main UI is hidden while the skip window is shown.
        if(GameUIFrameLogic.GetInstance().m_MainUILogic != null) { GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = false; }
        // A selection with IDType 0 destroys deco, shows the main UI again and closes the window.
        // The callback runs for every selection whatever its IDType, with a null sender and new
        // empty arguments.
        skipPart.DPSelectedItem = delegate (object s, DPSelectedItemEventArgs e) {
            if(e.IDType == 0) {
                if(deco != null) {
                    deco.Destroy();
                }
                if(GameUIFrameLogic.GetInstance().m_MainUILogic != null) { GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = true; }
                ClosSkipWindow();
            }
            if(skipCallBack != null) {
                skipCallBack(null, new DPSelectedItemEventArgs());
            }
        };
        SkipWindow.SetContent(SkipWindow.BodyPresenter, skipPart);
    }

    protected AldaRix.Drawing.Point GetErrTextPoint(GameInfoTextItem gameInfoTextItem) {
        // Explicit coordinates win only when both ToX and ToY differ from -1. Otherwise the
        // position is the mouse only for an OnlyErr or ErrAndBox item whose index is Error, and
        // (-1,-1) in every other case.
        if(gameInfoTextItem.ToX != -1 && gameInfoTextItem.ToY != -1) {
            return new AldaRix.Drawing.Point(gameInfoTextItem.ToX, gameInfoTextItem.ToY);
        }
        if(gameInfoTextItem.ShowGameInfoType != ShowGameInfoTypes.OnlyErr && gameInfoTextItem.ShowGameInfoType != ShowGameInfoTypes.ErrAndBox) {
            return new AldaRix.Drawing.Point(-1, -1);
        }
        //如果是错误信息 ，没有手动设置坐标则在鼠标当前 坐标处显示
        if(gameInfoTextItem.GameInfoTypeIndex != GameInfoTypeIndexes.Error) {
            return new AldaRix.Drawing.Point(-1, -1);
        }
        return CurrentMousePos;
    }

    protected void NotifyGameInfoMessage(object sender, object e) {
        try {
            // Only the last item in the list is handled per notification, and earlier items stay
            // queued. If an exception is thrown before RemoveAt, it is logged and that item is not
            // removed.
            if(GGameInfocs.GameInfoTextList.Count > 0) {
                if(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.OnlySysHint
                    || GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.SysHintAndChatBox) {

                    SystemHintWindow.AddHintText(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1], FontSizeMgr.SystemHintTextBigFontSize, 3000);
                } else if(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.HintAndBox) {
                    SystemHintWindow.AddHintText(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1], FontSizeMgr.SystemHintTextBigFontSize, 3000);
                    Super.AddPersonalHintText(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1]);
                } else if(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.OnlyBox) {
                    Super.AddPersonalHintText(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1]);
                } else if(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.OnlyErr) {
                    GameInfoTextItem gameInfoTextItem = GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1];
                    AldaRix.Drawing.Point point = GetErrTextPoint(gameInfoTextItem);
                    if(GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic != null) {
                        // The on-screen error text takes its position from GetErrTextPoint and is
                        // shown only when the error-text logic exists.
                        GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic.ShowErrorText(
                            GameAppRoot.m_MainGame.NewStage,
                            point.X,
                            point.Y,
                            Super.GetGameInfoTextItemColor(gameInfoTextItem),
                            gameInfoTextItem.TextMsg,
                            ShowGameInfoTypes.OnlyErr, gameInfoTextItem.Index);
                    }
                } else if(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.ErrAndBox) {
                    GameInfoTextItem gameInfoTextItem = GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1];
                    AldaRix.Drawing.Point point = GetErrTextPoint(gameInfoTextItem);
                    if(GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic != null) {
                        GameUIFrameLogic.GetInstance().m_SystemErrorTextUILogic.ShowErrorText(
                            GameAppRoot.m_MainGame.NewStage,
                            point.X,
                            point.Y,
                            Super.GetGameInfoTextItemColor(gameInfoTextItem),
                            gameInfoTextItem.TextMsg,
                            ShowGameInfoTypes.OnlyErr, gameInfoTextItem.Index);
                    }

                    // ErrAndBox shows the same on-screen error text as OnlyErr and also adds the
                    // item to the personal hint box.
                    Super.AddPersonalHintText(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1]);
                } else if(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ShowGameInfoType == ShowGameInfoTypes.LittleSysHint) {//屏幕展示小提示
                    SystemHintWindow.AddHintText(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1], FontSizeMgr.SystemHintTextSmallFontSize, 3000);
                }
                // Error-code processing runs for every item, including types that matched none of
                // the branches above.
                ProcessGameInfoTextErrCode(GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ErrCode,
                    GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].TextMsg,
                    GGameInfocs.GameInfoTextList[GGameInfocs.GameInfoTextList.Count - 1].ToBuyGoodsID);
                // The item is removed only after it has been displayed and its error code
                // processed.
                GGameInfocs.GameInfoTextList.RemoveAt(GGameInfocs.GameInfoTextList.Count - 1);

            }
        } catch(Exception ex) {
            MUDebug.LogException(ex);
        }

    }

    protected void InitGongnengYugaoMgr() {
        RegGongNengIcons();
    }

    public void ProcessImgAnimation(int id) {
        ////中间状态 自动寻路 等状态
        if(Global.GetMapSceneUIClass(-1) == SceneUIClasses.Normal) {
            // Only in Normal scenes are auto-fight, auto-pathing and the target lock cancelled,
            // faces hidden and WaitingForSystemHelp set.
            Global.Data.GameScene.CancelAutoFight(0, true);
            Global.Data.GameScene.CancelAutoFindRoad(true);
            Global.Data.GameScene.CancelLockObject(false);
            SetFaceVisiable(-1);
            Global.Data.WaitingForSystemHelp = true;
        }
        bool result = GongnengYugaoMgr.ReadyFlyingImgAnimation(Root, id, true);
        // The waiting flag is cleared whenever the flying animation does not start, even in scenes
        // where it was never set.
        if(result == false) {
            Global.Data.WaitingForSystemHelp = false;
        }
    }

    private void InitMainUI() {
        // The main UI logic is created once and then opened on every call.
        if(GameUIFrameLogic.GetInstance().m_MainUILogic == null) {
            GameUIFrameLogic.GetInstance().m_MainUILogic = new MainUILogic();
        }
        GameUIFrameLogic.GetInstance().m_MainUILogic.Open();
    }

    private void ShowJoystickUI() {
        // The joystick is created if missing and opened if closed; the joystick state is set to
        // true on every call, whichever branch runs.
        if(GameUIFrameLogic.GetInstance().m_JoystickLogic == null || !GameUIFrameLogic.GetInstance().m_JoystickLogic.isOpen()) {
            if(GameUIFrameLogic.GetInstance().m_JoystickLogic == null) {
                GameUIFrameLogic.GetInstance().m_JoystickLogic = new JoystickLogic();
            }
            if(!GameUIFrameLogic.GetInstance().m_JoystickLogic.isOpen()) {
                GameUIFrameLogic.GetInstance().m_JoystickLogic.Open();
            }
        }
        JoystickLogic.SetJoyStickState(true);
    }

    private void SwitchMainUI(bool visible) {
        switch(Global.GetMapSceneUIClass(-1)) {
            case SceneUIClasses.JingJiChang:
            case SceneUIClasses.Challenge:
            case SceneUIClasses.Challenge_KF:
            case SceneUIClasses.YongZheShiLian:
                // In these four scene classes the call is ignored while the UI is visible, so the
                // UI cannot be hidden there. Calls made while it is hidden go on as usual.
                if(uiVisible) {
                    return;
                }
                break;
        }

        if(SystemHelpMgr.ActiveHelpID > 0) {
            // The help system is told the previous visibility, 0 for hidden and 1 for shown,
            // before uiVisible is changed.
            SystemHelpMgr.OnAction(UIObjIDs.LeaderRoleFace, HelpStateEvents.Clicked, !uiVisible ? 0 : 1);
        }
        uiVisible = visible;
        // Only hiding takes action here. Passing true just stores the flag without calling
        // SetUIVisible.
        if(!uiVisible) {
            SetUIVisible(uiVisible);
            OtherRoleInfoUILogic myPlayerMsgUILogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
            if(myPlayerMsgUILogic != null && myPlayerMsgUILogic.isOpen()) {
                myPlayerMsgUILogic.SetInfoState(false);
            }
            MonsterFaceLogic monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
            if(monsterFaceLogic != null && monsterFaceLogic.isOpen()) {
                monsterFaceLogic.MonsterVisibility = false;
                monsterFaceLogic.BossVisibility = false;
            }
        }
    }

    public void InitPlayerEXPBar() {
        // The experience bar is created and added to Root only once; it is refreshed on every
        // call.
        if(this.LeaderExperience == null) {
            LeaderExperience = U3DUtils.NEW<RoleExpProgressBar>();
            Root.Add(LeaderExperience);
        }
        RefreshLeaderExprienceBar();
    }

    public  void ShowPickUpHanderBtn(bool show){
        // The pick-up button is changed only while the main UI is open; otherwise the call does
        // nothing.
        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.ShowAutoHanderBtn(show);
        }
    }
    #endregion
}
