/*
 * Collects PlayZone's handlers for secondary windows and background tasks: the number keyboard,
 * trade and put-on-sale windows, the buff list and trade record windows, one-at-a-time item hints,
 * and start-time bookkeeping that feeds online durations and throttled automatic bag expansion. It
 * also routes control bar buttons and registers the push client ID with a server. The keyboard
 * methods share the NumKeyboardWindow and NumKeyboardPart fields. Opening is refused while the
 * window field is set, so CloseNumberKeyboardPart must clear it before the next open. The push
 * request starts once through InvokeRepeating and cancels itself after a confirming reply or after
 * more than three callbacks.
 */
using Server.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Tools;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameEngine = AldaRix.GameEngine;
using UIEngine = AldaRix.UIEngine;
using AldaRix.JavaPlugins;


/// <summary>
/// 游戏的主界面类
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region 加载方法
    /// <summary>
    /// Opens the arena view only by sending the sprite detail command with argument 0.
    /// </summary>
    public void ShowArenaWindow()
    {
        GameInstance.Game.SpriteJingJiDetailCmd(0);
        return;
    }

    /// <summary>
    /// 打开数字键盘
    /// </summary>
    /// <param name="DPSelectedItem">回调</param>
    /// <param name="label">被赋值变量UILabel</param>
    /// <param name="numMax">输入的最大值</param>
    /// <param name="iWinX">窗口偏离X轴相对位移</param>
    /// <param name="iWinY">窗口偏离Y轴相对位移</param>
    [Obsolete("'TMTools.OpenNumberKeyBoard()' instead")]
    public void OpenNumberKeyboardPart(DPSelectedItemEventHandler DPSelectedItem = null, UILabel label = null, 
        long numMax = 0, int iWinX = 0, int iWinY = -100)
    {
        // Only one keyboard may exist at a time; a second call while it is open returns without
        // applying this call's callback, label, maximum or offsets.
        if (null != NumKeyboardWindow)
        {
            return;
        }

        NumKeyboardWindow = U3DUtils.NEW<GChildWindow>();
        NumKeyboardWindow.ModalType = ChildWindowModalType.None;
        InitChildWindow(NumKeyboardWindow, GameEngine.Logic.Global.GetLang("Number Keyboard"));
        Root.Add(NumKeyboardWindow);
        // Clicking outside the keyboard closes it through the same path as the delete key.
        NumKeyboardWindow.ChildWindowModalBakClick = //点击空白处调用的事件
         delegate(object s, EventArgs e)
         {
             CloseNumberKeyboardPart();
             return true;
         };
        // When the goods tips window carries a UIPanelContain, the keyboard's UIPanel is added to
        // that container.
        if ((GTipServiceEx.GGoodTipsWindow != null) && (GTipServiceEx.GGoodTipsWindow.gameObject.GetComponent<UIPanelContain>() != null))
        {
            GTipServiceEx.GGoodTipsWindow.gameObject.GetComponent<UIPanelContain>().AddUIPanel(NumKeyboardWindow.gameObject.GetComponent<UIPanel>());
        }

        // The part is built only when none exists, and its callback captures this call's label,
        // numMax and DPSelectedItem.
        if (null == NumKeyboardPart)
        {
            NumKeyboardPart = U3DUtils.NEW<NumberKeyboardPart>("BackPack/NumberKeyboardPart");
            NumKeyboardPart.MaxNum = numMax;
            NumKeyboardPart.DPSelectedItem = // 按下数字键的回调
             delegate(object s, DPSelectedItemEventArgs e)
             {
                 // Delete closes the keyboard without touching the label or calling the caller's
                 // callback.
                 if (e.IDType == 0) //按下键盘上的删除
                 {
                     CloseNumberKeyboardPart();
                 }
                 if (e.IDType == 1) //按下键盘上的确认
                 {
                     // A confirmed value of 0 is dropped: the keyboard still closes, but neither
                     // the label nor the caller sees it.
                     if (e.MyID != 0)
                     {
                         if (label != null) //把获取到的值赋给UILabel
                         {
                             // Clamp only when a maximum was given. For example, numMax 99 and
                             // input 150 set e.MyID to 99, so the label shows 99 and the caller
                             // gets the clamped args. The clamp sits inside the label check, so
                             // with no label the caller receives the raw value.
                             if (numMax != 0 && e.MyID > numMax)
                             {
                                 e.MyID = numMax;
                             }
                             label.text = e.MyID.ToString();
                         }
                         if (DPSelectedItem != null)
                         {
                             // The caller is notified before the keyboard is destroyed, so
                             // NumKeyboardPart is still a live sender here.
                             DPSelectedItem(NumKeyboardPart, e);
                         }
                     }
                     CloseNumberKeyboardPart();
                 }
             };
            
            NumKeyboardWindow.SetContent(NumKeyboardWindow.BodyPresenter, NumKeyboardPart, 0, 0, true);
            // iWinX and iWinY offset the part inside the window body; with the defaults it sits
            // 100 units below the origin.
            Vector3 v = new Vector3(iWinX, iWinY, 0);
            NumKeyboardPart.transform.localPosition = v;
        }
    }



    /// <summary>
    /// 关闭数字键盘
    /// </summary>
    public void CloseNumberKeyboardPart()
    {

        // Does nothing when no keyboard window exists. Both fields are cleared after the objects
        // are destroyed, so the next OpenNumberKeyboardPart builds a fresh window and part.
        if (null != NumKeyboardWindow)
        {
            CloseChildWindow(NumKeyboardWindow);
            Root.Remove(NumKeyboardWindow, true);
            GameObject.Destroy(NumKeyboardWindow.gameObject);
            GameObject.Destroy(NumKeyboardPart.gameObject);
            NumKeyboardPart = null;
            NumKeyboardWindow = null;
        }
    }

    /// <summary>
    /// 显示交易所
    /// </summary>
    protected void OpenJiaoYiSuo()
    {
        // When the trade house is globally closed, only a localized hint is shown and the trade
        // window stays closed.
        if (GameEngine.Logic.Global.CloseJiaoYiSuo)
        {
            Super.HintMainText(TMLocalization.Get("STR_GAIGONGNENGZANWEIKAI2472"));
            return;
        }
        DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_Trade_Buy, true, true, true, true, null);
    }

    /// <summary>
    /// 关闭交易所
    /// </summary>
    private void CloseJiaoYiSuo()
    {
        // Only a window belonging to the trade system is closed; any other current window is left
        // open. The current window stays current after a direct Close, so a closed one is skipped.
        E_UIWindows_Type curType = DalbeNo.GetCurOpenWindowType();
        DalbeNo.E_System_Type systemType = DalbeNo.GetSystemByWindowType(curType);
        if(systemType == DalbeNo.E_System_Type.E_Trade_System)
        {
            TMUIBase uiinstance = GameUIFrameLogic.GetInstance().GetCurOpenWindow();
            if(uiinstance != null && uiinstance.isOpen())
            {
                uiinstance.Close();
            }
        }
    }

    /// <summary>
    /// 九格显示时装
    /// </summary>
    public void ShowShiZhuang(int selectIndex = 1)
    {
    }

    /// <summary>
    /// 显示上架物品窗口
    /// </summary>
    /// <param name="goodsdata"></param>
    public void OpenWuPinShangJiaWindow(GoodsData goodsdata, int nType = 0)
    {
        // Types 0 and 1 both open the sale window and any other value does nothing; for type 1,
        // goods ID 50020 is not offered.
        if (nType == 0)
        {
            OpenGoodsShangJia(goodsdata, nType);
        }
        if (nType == 1)
        {
            if (goodsdata.GoodsID != 50020)
            {
                OpenGoodsShangJia(goodsdata, 1);
            }
        }
    }

    /// <summary>
    /// 打开上架物品
    /// </summary>
    /// <param name="goodsdata"></param>
    /// <param name="nType"></param>
    void OpenGoodsShangJia(GoodsData goodsdata, int nType = 0)
    {
        if (nType == 0)
        {
            // Only type 0 requests the reference price for the item's goods ID before the window
            // opens.
            GameInstance.Game.SendJiShouCankaoPrice(goodsdata.GoodsID);
        }
        DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_PutOnSale, true, false, true, true, null);
        PutonSaleTipsUILogic putonsaleMgr = PutonSaleTipsUILogic.Instance;
        // ShowSellDlg runs only if the put-on-sale logic instance exists and reports open after
        // the UI call; otherwise the item is not shown.
        if (putonsaleMgr == null || !putonsaleMgr.isOpen())
        { return; }
        putonsaleMgr.ShowSellDlg(goodsdata);
    }

    /// <summary>
    /// 关闭BuffListPart
    /// </summary>
    public void CloseBuffListPart()
    {
        // The window is hidden before CloseChildWindow and removal from Root, and clearing the
        // field marks it closed for later checks.
        if (null != BuffListWindow)
        {
            BuffListWindow.Visibility = false;
            CloseChildWindow(BuffListWindow);
            Root.Remove(BuffListWindow, true);
            BuffListWindow = null;
        }
    }

    /// <summary>
    /// 关闭摆摊记录
    /// </summary>
    void CloseStallLog()
    {
        // Closes the trade record window only if an instance of that type exists.
        TMUIBase mUiInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_Trade_Record);
        if (mUiInstance != null)
        {
            mUiInstance.Close();
        }
    }

    /// <summary>
    /// 显示获得物品提示
    /// </summary>
    public void ShowGetGoodsHintEx()
    {
        // Each call shows at most one hint, taken from the first entry the dictionary enumerates.
        if (Super.goodsHintDict != null && Super.goodsHintDict.Count > 0)
        {
            // The hint part is created once, placed at a fixed position, and reused by later
            // calls.
            if (null == getGoodsHintPart)
            {
                Vector3 vPos = new Vector3(0, 179, -401);
                getGoodsHintPart = U3DUtils.NEW<GetGoodsHintPart>();
                getGoodsHintPart.transform.localPosition = vPos;
                Root.Add(getGoodsHintPart);
            }

            string showMsg = string.Empty;
            int entryID = -1;
            bool bOneEntryOver = true;

            // The loop breaks after its first pass. Removal waits until after the loop because
            // changing a Dictionary while enumerating it throws.
            foreach (KeyValuePair<int, Queue<HintTextdata>> pair in Super.goodsHintDict)
            {
                bOneEntryOver = false;
                Queue<HintTextdata> hintDataQueue = pair.Value;
                HintTextdata data = hintDataQueue.Dequeue();
                showMsg = data.Msg;
                // Example: an entry whose queue holds 2 messages shows one now and stays. On the
                // next call the second is dequeued, the queue is empty and the entry is removed.
                if (hintDataQueue.Count <= 0)
                {
                    bOneEntryOver = true;
                }
                entryID = pair.Key;
                getGoodsHintPart.AddTextItem(entryID, showMsg, 0, 0);
                break;
            }

            if (bOneEntryOver)
            {
                Super.goodsHintDict.Remove(entryID);
            }
        }
    }
    #endregion 加载方法

    #region 防止修改时间
    private void RecordBagGridStartTime()
    {
        DateTime DdAfterCorrection = GameEngine.Logic.Global.GetCorrectDateTime();
        // Ticks / 10000000 turns 100-nanosecond ticks into whole seconds. The bag and portable
        // starts subtract 28800, and AutoExpandBagGridTime subtracts the same from the end, so the
        // offset cancels in their durations.
        this.loginStartTimeSecBagGrid = DdAfterCorrection.Ticks / 10000000 - 28800;

    }

    private void RecordPortableGridStartTime()
    {
        DateTime DdAfterCorrection = GameEngine.Logic.Global.GetCorrectDateTime();
        this.loginStartTimeSecPortableGrid = DdAfterCorrection.Ticks / 10000000 - 28800;
    }

    private void RecordCangKuGridStartTime()
    {
        DateTime DdAfterCorrection = GameEngine.Logic.Global.GetCorrectDateTime();
        // The warehouse start takes no offset, matching the end value used for
        // OnLineTimeCangKuGrid.
        this.loginStartTimeSecCangKuGrid = DdAfterCorrection.Ticks / 10000000;
    }

    /// <summary>
    /// 自动开格子
    /// </summary>
    private void AutoExpandBagGridTime()
    {
        // Online durations are refreshed on every call, while the expansion itself is throttled
        // below.
        DateTime DdAfterCorrection = GameEngine.Logic.Global.GetCorrectDateTime();
        long loginendtimesec = DdAfterCorrection.Ticks / 10000000;
        // For example, a start stored as S-28800 and end seconds E give (E-28800)-(S-28800) = E-S
        // seconds online.
        long onLineTime = loginendtimesec - 28800 - this.loginStartTimeSecBagGrid;
        GameEngine.Logic.Global.Data.OnLineTimeBagGrid = onLineTime;
        GameEngine.Logic.Global.Data.OnLineTimePortableGrid = loginendtimesec - 28800 - this.loginStartTimeSecPortableGrid;
        GameEngine.Logic.Global.Data.OnLineTimeCangKuGrid = loginendtimesec - this.loginStartTimeSecCangKuGrid;

        // Throttling uses DateTime.Now ticks, while the durations use the corrected time.
        // AutoExpandBagGrid runs at most once per 10000 ms, and _LastExpandTicks moves only when
        // it does, so calls 3 s apart return early until 10 s have passed.
        TimeSpan tsMinInterval = TimeSpan.FromMilliseconds((double)10000);
        long CurTick = DateTime.Now.Ticks;
        if ((CurTick - _LastExpandTicks < tsMinInterval.Ticks))
        {
            return;
        }
        _LastExpandTicks = CurTick;
        GameEngine.Logic.Global.AutoExpandBagGrid();
    }
    #endregion

    #region 主界面UI
    /// <summary>
    /// Routes control bar presses by bar type and button ID; IDs not listed here are ignored.
    /// </summary>
    public void UICtrlBarNotify(UICtrlBarTypes uiCtrlBarType, int buttonID)
    {
        if (uiCtrlBarType == UICtrlBarTypes.RightButton)
        {
            if (buttonID == 0)
            {
                // Trade cannot be opened while the map's scene UI class is HuanYingSiYuan; a hint
                // is shown instead.
                if (GameEngine.Logic.Global.GetMapSceneUIClass() == SceneUIClasses.HuanYingSiYuan)
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"));
                    return;
                }
                OpenJiaoYiSuo();
            }
            else if (buttonID == 1)
            {
                if (scene != null)
                {
                    scene.AutoTalk(true, 500, 360);
                }
            }
            else if (buttonID == 4)//置换
            {
                ShowUI(ChuanQiUI.ZhiHuanPart, 0);
            }
        }
        else if (uiCtrlBarType == UICtrlBarTypes.SkillButton)
        {
            if (scene != null)//3D场景存在
            {
                // Button IDs outside the quick key array are rejected before indexing, so a bad ID
                // does nothing instead of throwing.
                if (buttonID < 0 || buttonID >= Super.GData.MainQuickKeyItems.Length)
                {
                    return;
                }
                int skillid = Super.GData.MainQuickKeyItems[buttonID].ID;
                scene.ExternalSkillAttack(skillid);
            }
        }
    }
    #endregion

    #region Push推送服务器验证
    /// <summary>
    /// Can be called repeatedly. Once started it returns at once, and while no push client ID can
    /// be obtained it returns with the flag still set, so a later call retries.
    /// </summary>
    private void ProcessSendPushMessageID()
    {
        if (FirstSendPushMessageID == false)
        {
            return;
        }
        if (string.IsNullOrEmpty(PushServerClientID))
        {
            PushServerClientID = QMQJJava.GetPushServerClientID();
            if (string.IsNullOrEmpty(PushServerClientID))
            {
                return;
            }
        }

        // The flag is cleared before scheduling, so InvokeRepeating is set up only once; the first
        // request fires after 1 second and then every 120 seconds.
        FirstSendPushMessageID = false;
        InvokeRepeating("RequestPushMessageServer", 1, 120);
    }

    public void RequestPushMessageServer()
    {
        ClientPostPushIDData clientData = new ClientPostPushIDData();
        ServerPostPushIDData serverData = null;
        clientData.strPushID = PushServerClientID;
        clientData.lTime = GameEngine.Logic.Global.GetTimeStamp();
        // The signature is the MD5 of a fixed prefix followed by the push ID and the timestamp,
        // tying both values together.
        clientData.strMD5 = MD5Helper.get_md5_string(("PUSH_SIGN_KEY_PLACEHOLDER" + clientData.strPushID + clientData.lTime).ToString());

        VoiceRequestParam request = new VoiceRequestParam();
        string preUrl = GameEngine.Logic.Global.PushServerURL;
        request.url = preUrl + "PushMessageServer.aspx";
        request.callback = delegate(WWW w)
        {
            // Every callback counts, whether or not the request succeeded. Once the count passes
            // 3, the repeat is cancelled even without confirmation.
            RequestPushMessageServerCount++;
            if (w != null && string.IsNullOrEmpty(w.error))
            {
                byte[] data = w.bytes;
                if (data != null && data.Length > 0)
                {
                    serverData = data.BytesToObject<ServerPostPushIDData>(0, data.Length);
                    if (serverData != null)
                    {
                        // Only iPushIDChatOrder 1 counts as confirmation; any other reply leaves
                        // the repeat running.
                        if (serverData.iPushIDChatOrder == 1)
                        {
                            // 连接成功
                            this.CancelInvoke("RequestPushMessageServer");
                        }
                    }
                }
            }

            if (RequestPushMessageServerCount > 3)
            {
                this.CancelInvoke("RequestPushMessageServer");
            }
        };

        request.postData = clientData.ObjectToBytes();
        request.timeout = 20;

        // The request is queued with HttpSyncChatVoiceMgr rather than sent here, so the callback
        // above runs later.
        HttpSyncChatVoiceMgr.GetInstance().AddOneTask(request);
    }
    #endregion

    #region GetGoodsHintOrOpenUI
    /// <summary>
    /// 通过TIPS打开界面
    /// </summary>
    public void ToShowUI(int uiGuanLianType, int goodsID)
    {
        if (uiGuanLianType == 50) //【物品展示板】物品Tips上的【使用】按钮。
        {
            
        }
        else 
        {
            // Any other value is cast straight to ChuanQiUI, so the tips type codes must match
            // that enum's values.
            ShowUI((ChuanQiUI)uiGuanLianType);
        }
    }
    #endregion GetGoodsHintOrOpenUI

    #region 弹出窗口
    /// <summary>
    /// 显示警告窗口
    /// </summary>
    /// <param name="root">显示对象</param>
    /// <param name="_comfirmIconText">确定按钮文字</param>
    /// <param name="_message">显示信息</param>
    /// <param name="_operite">确定操作</param>
    public GChildWindow ShowWeiGuiJingGao(SpriteSL root, string _comfirmIconText,
        string _message, int _operite, int _t = 30, bool _daoJiShiBl = true, Vector3 pos = new Vector3())
    {
        // Each call builds a new translucent modal window around a ZhangHaoJingGao part and
        // returns it to the caller.
        GChildWindow messageBoxWindow = U3DUtils.NEW<GChildWindow>();
        ZhangHaoJingGao messageBoxPart = U3DUtils.NEW<ZhangHaoJingGao>();
        InitChildWindow(messageBoxWindow, "messageBoxWindow");
        messageBoxWindow.ModalType = ChildWindowModalType.Translucent;
        messageBoxPart.HintText = _message;
        messageBoxPart.HintComfirmIconText = _comfirmIconText;
        messageBoxPart.T = _t;
        messageBoxPart.DaoJiShiBl = _daoJiShiBl;
        messageBoxPart.Operate = _operite;
        messageBoxPart.DPSelectedItem =
              delegate(object s, DPSelectedItemEventArgs e)
              {
                  // Part ID 101 reloads the game and clears alreadyRequestedNotice.
                  if (e.ID == 101)
                  {
                      ReLoadGame();
                      alreadyRequestedNotice = false;
                  }
              };
        // ShowInfo is called after the text, countdown T, DaoJiShiBl and Operate have all been
        // assigned.
        messageBoxPart.ShowInfo();
        messageBoxPart.ButtonClick = delegate(object s, EventArgs e)
        {
            // The part's result is forwarded through NotifyClose before the window is closed
            // against the same root it was added to.
            int myMessageBoxPartReturn = messageBoxPart.MyMessageBoxPartReturn;
            messageBoxWindow.NotifyClose(myMessageBoxPartReturn); //调用回调
            m_MessageBoxPart = null;
            CloseChildWindow(root, messageBoxWindow);
        };

        messageBoxWindow.SetContent(messageBoxWindow.BodyPresenter, messageBoxPart, 9, 0, true);
        root.Add(messageBoxWindow);

        // Position is applied after adding to root; the default pos is the zero vector.
        messageBoxWindow.X = pos.x;
        messageBoxWindow.Y = pos.y;
        return messageBoxWindow;
    }
    #endregion
}
