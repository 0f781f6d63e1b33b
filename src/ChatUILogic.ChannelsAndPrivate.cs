/*
 * Handles the chat window's channel tabs, incoming message display, coordinate sharing and the
 * private chat list. OnUILoadFinish wires the page indicator and the role popup buttons. GetNewMsg
 * receives each arriving message: it appends it, counts it as unread while isLock is set, or
 * records private unread state. SelectedTabDelegate reconfigures the panels for a tab and then
 * redraws the content. These paths share CurChatUITab, CurENUM_ChatChannel, curPrivateChatName,
 * isLock, ChatInfoTotal and ChatManager's unReadList, so tab changes have to go through
 * SelectedTabDelegate to keep them consistent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Server.Protocol;

// UI 聊天界面
public partial class ChatUILogic : TMUIBase
{
    #region 初始化
    protected override void OnUILoadFinish(bool bSuccess)
    {
        //设置标签页Logic实例
        Instance = this;
        m_Input.characterLimit = MaxMessageNum;
        // The content grid's children must be named by their page index, because int.Parse throws
        // on any other name. When child "2" is centred, the third marker in m_PageTable gets
        // HuaYe_Light and every other marker gets HuaYe.
        m_ContentGrid.GetComponent<UICenterOnChild>().onCenter = delegate(GameObject obj)
        {
            int index = int.Parse(obj.name);
            for (int i = 0; i < m_PageTable.transform.childCount; i++)
            {
                Transform t = m_PageTable.transform.GetChild(i);
                t.GetComponent<UISprite>().spriteName = i != index ? "HuaYe" : "HuaYe_Light";
            }
        };
        WindowDepth = 2900;
        {
            //查看角色属性
            this.m_ShowRoleAttributeBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                // Each popup button passes the last clicked role's name and ID to ClickBtnFun,
                // together with its own action code. The buttons below add map or feature checks
                // before forwarding.
                ClickBtnFun(1, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //私聊
            this.m_SiLiangBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                ClickBtnFun(2, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //组队
            this.m_ZuDuiBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                ClickBtnFun(4, 1, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //家族
            this.m_BangHuiBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                ClickBtnFun(5, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //交易按钮
            this.m_JiaoYiBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                // On a cross-server map, trading only shows a hint and ClickBtnFun is not reached.
                if(Global.isKuaFuMap())
                {
                    Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }else
                {
                    ClickBtnFun(3, 0, this.nCurClickRoleName, this.nCurClickRoleID);
                }
                
            };
            //复制名字
            this.m_CopyName.MouseLeftButtonUp = delegate(GameObject s)
            {
                ClickBtnFun(7, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //屏蔽
            this.m_DontSeeIt.MouseLeftButtonUp = delegate(GameObject s)
            {
                if (Global.isKuaFuMap())
                {
                    Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    return;
                }
                ClickBtnFun(8, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //送花
            this.m_SendFlower.MouseLeftButtonUp = delegate(GameObject s)
            {
                // Sending flowers first requires the Flower feature to be open. After that, only
                // ZhanMengLingDi or Normal scene classes open FlowerUI, and cross-server maps and
                // all other scenes each get their own hint.
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower, false, false))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    return;
                }
                if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.ZhanMengLingDi || Global.GetMapSceneUIClass(-1) == SceneUIClasses.Normal)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerUI, true, false, true);
                    FlowerUILogic ful = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
                    // The target role is passed only if FlowerUI really ended up open after the
                    // DalbeNo.UI call.
                    if ((null != ful) && (ful.isOpen()))
                    {
                        ful.InitTargetData(this.nCurClickRoleID);
                    }
                }
                else if (Global.isKuaFuMap())
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUFAZAIKUAFUSHI335"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                else
                {
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN155"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
            };
            //举报
            this.m_TipOff.MouseLeftButtonUp = delegate(GameObject s)
            {
                ClickBtnFun(9, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //求婚
            this.m_QiuHunBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                ClickBtnFun(10, 0, this.nCurClickRoleName, this.nCurClickRoleID);
            };
            //添加好友
            this.m_AddFriendBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                // The cross-server check runs before the feature check, so on a cross-server map
                // the player sees the cross-server hint even when the friend feature is closed.
                if (Global.isKuaFuMap())
                {
                    Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    return;
                }
                if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.FriendSystem, false, false))
                {
                    ClickBtnFun(6, 0, this.nCurClickRoleName, this.nCurClickRoleID);
                }
                else
                {
				    Super.HintMainText(TMLocalization.Get("STR_NINDEHAOYOUGONGNENG3269"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
            };
        }

        InitLoudSpeak();

        //判断是否跨服地图，隐藏打赏按钮
        TMButton daShangBtn = aTmUIPanel.tabs[(int)ENUM_ChatUI.DaShang].imageBtn;
        // The DaShang tab is always hidden on cross-server maps. Elsewhere it is shown only when
        // the system parameter DianTaiOpenState equals 1, and any other value hides it.
        if (Global.isKuaFuMap())
        {
             daShangBtn.gameObject.SetActive(false);
        }else
        {
            //判断电台功能是否开启
            int value = ConfigSystemParam.GetSystemParamIntNumByName("DianTaiOpenState");
            bool bIsShow = (value == 1);
            daShangBtn.gameObject.SetActive(bIsShow);
        }
    }

    protected override void AddListenerToGameEventComMangerPtr()
    {
        base.AddListenerToGameEventComMangerPtr();
    }

    protected override void RemoveListenerGameEventToComMangerPtr()
    {
        base.RemoveListenerGameEventToComMangerPtr();
    }
    #endregion

    #region 内部方法
    /// <summary>
    /// Maps MUVoice volume onto 1 to 6 stars in bands of 800. For example, 1700 is above 1600 and
    /// at most 2400, so it sets 3 stars. Any value of 800 or less gives 1 star, and anything above
    /// 4000 gives 6.
    /// </summary>
    public void VoiceSize()
    {
        if (null == mTMUIStars)
        {
            MUDebug.LogError("设置音量错误");
            return;
        }
        int iVolume = MUVoice.GetVolume();
        if (iVolume <= 800)
        {
            mTMUIStars.Set(1);
        }
        else if (iVolume <= 1600)
        {
            mTMUIStars.Set(2);
        }
        else if (iVolume <= 2400)
        {
            mTMUIStars.Set(3);
        }
        else if (iVolume <= 3200)
        {
            mTMUIStars.Set(4);
        }
        else if (iVolume <= 4000)
        {
            mTMUIStars.Set(5);
        }
        else
        {
            mTMUIStars.Set(6);
        }
    }

    /// <summary>
    /// Called for each new message on eChannelType. It reads the newest message back from
    /// ChatManager instead of taking it as a parameter, so it only ever shows the latest entry of a
    /// channel.
    /// </summary>
    public void GetNewMsg(ENUM_ChatChannel eChannelType)
    {
        if (null == aTmUIPanel)
        {
            return;
        }
        ENUM_ChatUI eCurGetNewMsgTab = GetChatTabByChatChannel(eChannelType);

        // 除当前不是私聊同屏，当前显示私聊同屏
        if ((CurChatUITab != ENUM_ChatUI.Private) && (eCurGetNewMsgTab == ENUM_ChatUI.Private))
        {
            ChatMsg privateMessage = ChatManager.GetInstance().GetNewMsg(GetChatChannelByChatTab(ENUM_ChatUI.Private));
            if ((null != privateMessage) && (privateMessage.ID != Global.Data.roleData.RoleID))
            {
                AddPrivateMsg(privateMessage);
            }
        }
        // Messages are appended only when their tab is the current one, or the comprehensive tab
        // is shown, and isLock is false. The message fetched is the newest on the current tab's
        // channel, which for the comprehensive tab is the comprehensive channel.
        if (((eCurGetNewMsgTab == CurChatUITab) || (ENUM_ChatUI.Chat_comprehensive == CurChatUITab)) && !isLock)
        {
            ChatMsg aChatMsg = ChatManager.GetInstance().GetNewMsg(GetChatChannelByChatTab(CurChatUITab));
            // 私聊同屏
            if (ENUM_ChatUI.Private == CurChatUITab)
            {
                string sName = null;
                if (null != aChatMsg)
                {
                    // For the player's own message the conversation partner is the recipient,
                    // otherwise it is the speaker. Only messages whose partner equals
                    // curPrivateChatName are added to the open private view.
                    if (aChatMsg.ID == Global.Data.roleData.RoleID)
                    {
                        sName = aChatMsg.ToRoleName;
                    }
                    else
                    {
                        sName = aChatMsg.sSpeakerName;
                    }

                    // 只添加当前对话对象的消息
                    if (sName == curPrivateChatName)
                    {
                        AddNewMsg(aChatMsg, eChannelType);
                        m_TextList.StartCoroutine(LateUpdateTabel());
                    }
                }
            }
            else
            {
                // Keeps the list bounded: once it holds more than three times MSGLIST_LENGTH rows,
                // the oldest row (child 0) is removed. Only one row is removed per message.
                if (null != m_TextList && m_TextList.transform.childCount > ChatManager.MSGLIST_LENGTH * 3)
                {
                    Transform trans = m_TextList.transform.GetChild(0);
                    if (trans)
                    {
                        TMUIModulePanel ump = trans.GetComponent<TMUIModulePanel>();
                        if (ump)
                        {
                            GameObject pnlObj = GetGameObject(MeassagePanel, trans.gameObject);
                            for (int i = 0; i < pnlObj.transform.childCount; i++)
                            {
                                // The row's HTML widgets go back to the NGUIHTML pool before the
                                // row is destroyed, so they can be reused instead of being
                                // destroyed with it.
                                NGUIHTML.EnterPoolWidget(pnlObj.transform.GetChild(i).GetComponent<UIWidget>());
                            }
                        }
                        // The row is hidden first because Destroy only takes effect at the end of
                        // the frame, and the LateUpdateTabel repositioning should not lay it out.
                        trans.gameObject.SetActive(false);
                        GameObject.Destroy(trans.gameObject);
                    }
                }
                AddNewMsg(aChatMsg, eChannelType);
                if (null != m_TextList)
                {
                    m_TextList.StartCoroutine(LateUpdateTabel());
                }
            }
        }
        else if ((eChannelType == (CurENUM_ChatChannel)) || (ENUM_ChatUI.Chat_comprehensive == CurChatUITab))
        {
            if (isLock)
            {
                ++ChatInfoTotal;
                if (null != m_NewMessageTip)
                {
                    m_NewMessageTip.gameObject.SetActive(true);
                    m_NewMessageTip.text = TMTools.GetString(ChatInfoTotal, TMLocalization.Get("STR_TIAOWEIDUXIAOXI5533"));
                }
            }
        }
    }

    /// <summary>
    /// Maps each tab one-to-one onto its channel. Tabs without a channel, such as PrivateList,
    /// yield ENUM_ChatChannel.Max.
    /// </summary>
    private ENUM_ChatChannel GetChatChannelByChatTab(ENUM_ChatUI _ENUM_ChatUI)
    {
        ENUM_ChatChannel eChannelType = ENUM_ChatChannel.Max;
        switch (_ENUM_ChatUI)
        {
            case ENUM_ChatUI.World:
                eChannelType = ENUM_ChatChannel.World;
                break;
            case ENUM_ChatUI.Team:
                eChannelType = ENUM_ChatChannel.Team;
                break;
            case ENUM_ChatUI.System:
                eChannelType = ENUM_ChatChannel.System;
                break;
            case ENUM_ChatUI.Private:
                eChannelType = ENUM_ChatChannel.Private;
                break;
            case ENUM_ChatUI.Map:
                eChannelType = ENUM_ChatChannel.Map;
                break;
            case ENUM_ChatUI.Faction:
                eChannelType = ENUM_ChatChannel.Faction;
                break;
            case ENUM_ChatUI.Chat_comprehensive:
                eChannelType = ENUM_ChatChannel.Chat_comprehensive;
                break;
            case ENUM_ChatUI.MaiWang:
                eChannelType = ENUM_ChatChannel.MaiWang;
                break;
            case ENUM_ChatUI.QiangMai:
                eChannelType = ENUM_ChatChannel.QiangMai;
                break;
        }
        return eChannelType;
    }

    /// <summary>
    /// The reverse mapping. Any channel not listed falls back to the comprehensive tab, so
    /// GetNewMsg treats unknown channels as comprehensive traffic.
    /// </summary>
    private ENUM_ChatUI GetChatTabByChatChannel(ENUM_ChatChannel _ENUM_ChatChannel)
    {
        ENUM_ChatUI eChatUITab = ENUM_ChatUI.Chat_comprehensive;
        switch (_ENUM_ChatChannel)
        {
            case ENUM_ChatChannel.World:
                eChatUITab = ENUM_ChatUI.World;
                break;
            case ENUM_ChatChannel.Team:
                eChatUITab = ENUM_ChatUI.Team;
                break;
            case ENUM_ChatChannel.System:
                eChatUITab = ENUM_ChatUI.System;
                break;
            case ENUM_ChatChannel.Private:
                eChatUITab = ENUM_ChatUI.Private;
                break;
            case ENUM_ChatChannel.Map:
                eChatUITab = ENUM_ChatUI.Map;
                break;
            case ENUM_ChatChannel.Faction:
                eChatUITab = ENUM_ChatUI.Faction;
                break;
            case ENUM_ChatChannel.Chat_comprehensive:
                eChatUITab = ENUM_ChatUI.Chat_comprehensive;
                break;
            case ENUM_ChatChannel.MaiWang:
                eChatUITab = ENUM_ChatUI.MaiWang;
                break;
            case ENUM_ChatChannel.QiangMai:
                eChatUITab = ENUM_ChatUI.QiangMai;
                break;
        }
        return eChatUITab;
    }

    /// <summary>
    /// Tab selection handler, which always returns true. It resets all per-tab UI first and then
    /// applies the tab-specific changes in the switch, so a tab that sets nothing keeps the
    /// defaults set here.
    /// </summary>
    public bool SelectedTabDelegate(int _tab)
    {
        LastChannelSelect = _tab;
        ENUM_ChatUI _ENUM_ChatUI = (ENUM_ChatUI)_tab;
        //代表要从私聊频道切换到其它频道
        if (CurChatUITab == ENUM_ChatUI.Private && _ENUM_ChatUI != ENUM_ChatUI.Private)
        {
            //代表不是从私聊列表切进来的
            if (!m_OtherPanel.activeSelf)
            {
                m_Close_Button.gameObject.SetActive(true);
            }
        }

        // 标签字体效果
        TMUIModulePanel.TabButton oldTab = m_aTMPanel.tabs[(int)CurChatUITab];
        oldTab.label.applyGradient = true;

        TMUIModulePanel.TabButton newTab = m_aTMPanel.tabs[_tab];
        newTab.label.applyGradient = false;
        
        // 记录当前选中频道
        CurChatUITab = _ENUM_ChatUI;
        CurENUM_ChatChannel = GetChatChannelByChatTab(CurChatUITab);

        // CurENUM_ChatChannel is never left as Chat_comprehensive. The comprehensive tab uses Map
        // instead, and the else branch of GetNewMsg compares incoming channels against that value.
        if (CurENUM_ChatChannel == ENUM_ChatChannel.Chat_comprehensive)
        {
            CurENUM_ChatChannel = ENUM_ChatChannel.Map;
        }

        if (null != m_InfoLabel)
        {
            m_InfoLabel.gameObject.SetActive(false);
        }

        if (null != m_mUIPopupListBoxCollider)
        {
            m_mUIPopupListBoxCollider.enabled = false;
        }
        
        if (null != m_InfoLabel)
        {
            m_InfoLabel.gameObject.SetActive(false);
        }
        
        if (null != m_NewMessageTip)
        {
            m_NewMessageTip.gameObject.SetActive(false);
        }
        
        // The input bar is turned on by default. The switch below turns it off again for tabs that
        // cannot send, and that only works because it is active at that point.
        if ((null != m_BottonUI) && (!m_BottonUI.activeSelf))
        {
            m_BottonUI.SetActive(true);
        }
        
		if ((null != m_JionZhanMeng_Button) && (m_JionZhanMeng_Button.gameObject.activeSelf == true))
        {
            m_JionZhanMeng_Button.gameObject.SetActive(false);
        }

        m_PrivateChat.SetActive(CurChatUITab == ENUM_ChatUI.PrivateList);
        m_ChatingName.gameObject.SetActive(CurChatUITab == ENUM_ChatUI.Private);

        // 默认停止说话按钮
        m_DisableChat.SetActive(false);

        m_ZhuBoObj.SetActive(CurChatUITab == ENUM_ChatUI.MaiWang);
        m_QiangMaiObj.SetActive(CurChatUITab == ENUM_ChatUI.QiangMai);
        m_Voice_Button.isEnabled = !(CurChatUITab == ENUM_ChatUI.MaiWang || CurChatUITab == ENUM_ChatUI.QiangMai);

        //抢麦UI -- 动画效果
        QiangMaiDataManager.RequestSetInQiangMaiChannel(CurChatUITab == ENUM_ChatUI.QiangMai);

        UIPanel uiPan = m_Panel.GetComponentInParent<UIPanel>();
        if (uiPan)
        {
            // The MaiWang and QiangMai tabs shrink the clip region to height 540 with a -20 offset
            // and hide m_Container. Other tabs use height 590 with no offset. After either change
            // the list is repositioned and the scroll view reset, so the content fits the new clip
            // region.
            if (CurChatUITab == ENUM_ChatUI.MaiWang || CurChatUITab == ENUM_ChatUI.QiangMai)
            {
                uiPan.baseClipRegion = new Vector4(uiPan.baseClipRegion.x, -20.0f, uiPan.baseClipRegion.z, 540);
                m_Container.SetActive(false);
                m_Panel.disableDragIfFits = true;
            }
            else
            {
                uiPan.baseClipRegion = new Vector4(uiPan.baseClipRegion.x, 0.0f, uiPan.baseClipRegion.z, 590);
                m_Container.SetActive(true);
                m_Panel.disableDragIfFits = false;
            }

            m_TextList.Reposition();
            m_Panel.ResetPosition();
        }

        // A tab switch discards the pending unread count and unlocks the list, so the new tab
        // starts from a clean state.
        ChatInfoTotal = 0;
        isLock = false;

        switch (CurChatUITab)
        {
            case ENUM_ChatUI.Chat_comprehensive:
                if ((null != m_BottonUI) && (m_BottonUI.activeSelf))
                {
                    m_BottonUI.SetActive(false);
                    m_DisableChat.SetActive(true);
                    m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_GAIPINDAOBUNENGFA1151");
                }
                break;
            // The PrivateList tab rebuilds the recent-contact list. Its hint tells the player to
            // pick a conversation when the Private tab button is visible or when the list has
            // entries, and says there are no private chats otherwise.
            case ENUM_ChatUI.PrivateList:
                if ((null != m_BottonUI) && (m_BottonUI.activeSelf))
                {
                    m_BottonUI.SetActive(false);
                    m_DisableChat.SetActive(true);
                    ShowPrivateList();
                    GameObject go = m_aTMPanel.tabs[(int)ENUM_ChatUI.Private].imageBtn.gameObject;
                    //新增游戏中私聊列表按钮闪烁效果
                    if (go.activeInHierarchy || m_NameTable.transform.childCount > 0)
                    {
                        m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_XUANZESILIAOXINXI5534");
                    }
                    else
                    {
                        m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_DANGQIANMEIYOUSILIAO5535");
                    }
                }
                break;
            case ENUM_ChatUI.Private:
                {
                    // Without a selected partner the name line is cleared and no unread state is
                    // touched. With a partner, their unread markers are cleared.
                    if (!string.IsNullOrEmpty(curPrivateChatName))
                    {
                        m_ChatingName.text = string.Format(TMLocalization.Get("STR_YULIAOTIANZHONG5536"), curPrivateChatName);
                        ShowCurChatNamePrivateMsg();
                    }
                    else
                    {
                        m_ChatingName.text = string.Empty;
                    }
                }
                break;
            case ENUM_ChatUI.Faction:
                // The player counts as having no guild only when Faction is 0 and BHName is empty.
                // The hint text is written even if the input bar was already hidden.
                if (0 == Global.Data.roleData.Faction && Global.Data.roleData.BHName == string.Empty)
                {
                    if ((null != this.m_BottonUI) && (this.m_BottonUI.activeSelf))
                    {
                        this.m_BottonUI.SetActive(false);
                        this.m_DisableChat.SetActive(true);
                    }
                    this.m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_NINMUQIANMEIYOUJIA5537");
                }
                break;
            case ENUM_ChatUI.Map:

                break;
            case ENUM_ChatUI.System:
                if ((null != this.m_BottonUI) && (this.m_BottonUI.activeSelf))
                {
                    this.m_BottonUI.SetActive(false);
                    this.m_DisableChat.SetActive(true);
                    this.m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_GAIPINDAOBUNENGFA1151");
                }
                break;
            case ENUM_ChatUI.Team:
                // A TeamID of 0 or less means the player has no team, so the input is replaced by
                // the no-team hint.
                if (Global.Data.roleData.TeamID <= 0L)
                {
                    if ((null != this.m_BottonUI) && (this.m_BottonUI.activeSelf))
                    {
                        this.m_BottonUI.SetActive(false);
                        this.m_DisableChat.SetActive(true);
                    }
                    this.m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_NINMUQIANMEIYOUJIA1146");
                }
                break;
            case ENUM_ChatUI.World:

                break;
            // Both voice channels request fresh server data, refresh their panels immediately from
            // what is already cached, and call SwitchTextOrVoice(true).
            case ENUM_ChatUI.MaiWang:
                MaiWangDataManager.RequestLastKingData();
                RefreshZhuBoInfo();
                SwitchTextOrVoice(true);
                break;
            case ENUM_ChatUI.QiangMai:
                QiangMaiDataManager.RequestOnMicPeopleData();
                RefreshQiangMaiUI();
                SwitchTextOrVoice(true);
                break;
        }

        // The channel argument is not used; the content is always refreshed from the state set
        // above.
        Handle_SetCurActiveChannel(CurENUM_ChatChannel);


        ProcessHongBaoBtn();
        return true;
    }

    /// <summary>
    /// 当前激活彻底改变频道 -- 直接刷新内容
    /// </summary>
    internal void Handle_SetCurActiveChannel(ENUM_ChatChannel type)
    {
        UpdateChatContext();
    }

    /// <summary>
    /// Yielding once defers UpdateChatContext by one frame, so it runs after layout changes made in
    /// the current frame.
    /// </summary>
    private IEnumerator UpdateChat()
    {
        yield return 1;

        UpdateChatContext();
    }

    /// <summary>
    /// Sharing a position is allowed only on Normal map types. It builds a link token from the
    /// leader's logical Coordinate and a display label from the 3D position. The token is stored in
    /// zuoBiaoInfo, and a short bracketed text is appended to whichever input is visible.
    /// </summary>
    private void SendZuoBiao(GameObject go)
    {
        CloseOtherPanel();
        if (ConfigMap.GetMapType(Global.Data.roleData.MapCode) != MapTypes.Normal)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHANGGUIDITUCAIKE5538"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        string strMapNameZh = SettingMapVOLogic.GetMapNameZhByCode(Global.Data.roleData.MapCode);
        string strMapName = SettingMapVOLogic.GetMapNameByCode(Global.Data.roleData.MapCode);
        Transform tfPlayer = null;
        string sCoordinate = string.Empty;
        // tfPlayer is always null at this point, so the transform always comes from the leader's
        // 3D object when one exists. Otherwise sCoordinate stays empty.
        if (null == tfPlayer)
            tfPlayer = Global.Data.GameScene.Leader.The3DGameObject ? Global.Data.GameScene.Leader.The3DGameObject.transform : null;
        if (null != tfPlayer)
        {
            // UI面板显示坐标坐标
            sCoordinate = TMTools.GetString("", string.Format("{0:d2}", (int)tfPlayer.localPosition.x), ",", string.Format("{0:d2}", (int)tfPlayer.localPosition.z));
        }

        // 为了与已有的同频道坐标内容有包含关系,所以改成[]符号,以便玩家可以更快分辨同频道的超链接和已有的发送坐标的区别.
        string pStr = string.Format( TMTools.GetString("【", strMapName, "：", sCoordinate, "】"));
        // In multi-language builds the link text carries the map's Zh name wrapped in tildes
        // instead of the name returned by GetMapNameByCode.
        if (Context.IsMultiLanguage)
        {
            // 与客户端语言无关，此处地图名称改为经过语言转换的名称
            pStr = string.Format(TMTools.GetString("【", "~" + strMapNameZh + "~", "：", sCoordinate, "】"));
        }
        int pX, pY;
        {
            AldaRix.Drawing.Point player = Global.Data.GameScene.Leader.Coordinate;
            pX = player.X;
            pY = Global.Data.GameScene.Leader.Coordinate.Y;
        }
        // The token has the form ｛Map_<MapCode>|<X>|<Y>_End｝, followed by the coloured label and
        // ｛-｝. For example, map 1 at coordinate 120,45 starts with ｛Map_1|120|45_End｝. The numbers
        // in the token come from Coordinate, not from the rounded 3D label.
        string pZuobiao = TMTools.GetString("｛", "Map", "_", Global.Data.roleData.MapCode, "|", pX, "|", pY, "_", "End", "｝", "{9cf288}", pStr, "{-}",  "｛-｝");
        zuoBiaoInfo = pZuobiao;

        //讯息框内显示坐标
        string pInput = string.Format(TMTools.GetString("『", strMapName, "：", sCoordinate, "』"));
        // The short form goes into the loudspeaker input while that panel is active, and into the
        // normal chat input otherwise.
        if (mLoudSpeakObj.activeSelf)
        {
            m_TextInPut.value += pInput;
        }
        else
        {
            m_Input.value += pInput;
        }
    }

    /// <summary>
    /// Records unread private state. The sender's role ID is added to unReadList, and the list view
    /// and red dots are refreshed from it.
    /// </summary>
    private void AddPrivateMsg(ChatMsg msg)
    {
        // 如果是其它人的消息
        if (msg.ID != Global.Data.roleData.RoleID)
        {
            // 加入未读列表
            ChatManager.GetInstance().unReadList.Add(msg.ID);
        }

        // 新增游戏中私聊列表按钮闪烁效果(显示私聊列表UI，增加列表项)
        if (CurChatUITab == ENUM_ChatUI.PrivateList)
        {
            // On the PrivateList tab the list is rebuilt, then each row's red dot is set by
            // parsing its name back into the role ID assigned in addPrivateChatItem.
            ShowPrivateList();

            if (m_NameTable.transform.childCount > 0)
            {
                m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_XUANZESILIAOXINXI5534");
            }

            for (int i = 0; i < m_NameTable.transform.childCount; i++)
            {
                Transform ts = m_NameTable.transform.GetChild(i);
                GetGameObject(Hongdian, ts.gameObject).SetActive(ChatManager.GetInstance().unReadList.Contains(int.Parse(ts.name)));
            }
        }


        // 显示同私聊红点(单个和全部)
        if (CurChatUITab != ENUM_ChatUI.Private && msg.sSpeakerName == curPrivateChatName)
        {
            mSiLiaoHongDian.SetActive(true);
        }

        // The list dot and the activity tip are switched on whenever anything is unread. Only the
        // dot is turned off here when the list is empty.
        if (ChatManager.GetInstance().unReadList.Count > 0)
        {
            this.mSiLiaoListHongDian.SetActive(true);
            ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.PrivateMsg, true);
        }
        else
        {
            this.mSiLiaoListHongDian.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The private partner is stored as the role ID's text, the same form that list item names and
    /// ClickPrivateChatItem use.
    /// </summary>
    public void SetCurPrivateName(int roleID)
    {
        curPrivateChatName = roleID.ToString();
    }

    /// <summary>
    /// Clears the table and recreates one row per RecentList entry in list order, then repositions
    /// and scrolls back to the top.
    /// </summary>
    private void ShowPrivateList()
    {
        List<RoleData> chatRoleList = ChatManager.GetInstance().RecentList;
        m_NameTable.Clear();

        for (int i = 0; i < chatRoleList.Count; i++)
        {
            addPrivateChatItem(chatRoleList[i]);
        }

        m_NameTable.Reposition();
        m_NameScrollView.ResetPosition();
    }

    /// <summary>
    /// Builds one row for a recent contact from m_privateItem. The returned flag is false on every
    /// path.
    /// </summary>
    private bool addPrivateChatItem(RoleData roleData)
    {
        bool bFlag = false;
        GameObject item = NGUITools.AddChild(m_NameTable.gameObject, m_privateItem);
        item.SetActive(true);

        ////头像设置
        UISprite pic = GetSprite(HeadIcon, item);
        SetHeadIconTex(pic.gameObject, Global.CalcOriginalOccupationID(roleData.Occupation), roleData.openid, roleData.headIconURL, 80, 80, 5, true, true, true);

        ////等级设置
        if (roleData.Level == 0)
        {
            GetLabel(LevelLabel, item).text = string.Empty;
        }
        else
        {
            GetLabel(LevelLabel, item).text = Global.SetLevel(roleData.Level);
        }

        ////人物名字
        GetLabel(PrivateRoleName_Label, item).text = roleData.RoleName;

        ////陌生人还是好友
        bool bFriend = ChatManager.isFriend(roleData.RoleID);
        // Friends and strangers get different text and different label colours.
        UILabel lblRelation = GetLabel(RelationLabel, item);
        lblRelation.text = bFriend ? TMLocalization.Get("STR_HAOYOU978") : TMLocalization.Get("STR_MOSHENGREN1132");
        lblRelation.color = bFriend ? DalbeNo.HexToColorEx(0xFFFFFF) : DalbeNo.HexToColorEx(0xF94F4F);

        ////vip
        if (roleData.VIPLevel > 0)
        {
            UILabel lblVipLevel = GetLabel(VipLevel, item);
            lblVipLevel.text = string.Format("v{0}", roleData.VIPLevel);
            lblVipLevel.gameObject.SetActive(true);

            // 正式版屏蔽VIP级别信息
            if (Context.IsDNY)
                lblVipLevel.gameObject.SetActive(false);
        }

        ////roleID
        item.name = roleData.RoleID.ToString();

        ////判定未读消息红点
        GetGameObject(Hongdian, item).SetActive(ChatManager.GetInstance().unReadList.Contains(roleData.RoleID));

        //点击
        UIEventListener.Get(item).onClick = ClickPrivateChatItem;

        return bFlag;
    }


    /// <summary>
    /// Takes the row's role-ID name as the partner and as the voice target, then switches to the
    /// private tab both in state and in the tab control. SelectedTabDelegate already clears unread
    /// state for a non-empty name, and the call below repeats it.
    /// </summary>
    private void ClickPrivateChatItem(GameObject obj)
    {
        curPrivateChatName = obj.name;
        MUVoiceManager.GetInstance().SpeechToSomeoneName = curPrivateChatName;

        SelectedTabDelegate((int)ENUM_ChatUI.Private);
        aTmUIPanel.ForceActiveTab((int)ENUM_ChatUI.Private);

        // 清除私聊未读消息
        ShowCurChatNamePrivateMsg();
    }

    private void ShowCurChatNamePrivateMsg()
    {
        if (string.IsNullOrEmpty(curPrivateChatName))
        {
            return;
        }

        // Removes ChatManager's CurPrivateChatRoleID from the unread list, not the ID parsed from
        // curPrivateChatName. The list dot and the activity tip then follow whatever is still
        // unread.
        ChatManager.GetInstance().unReadList.Remove(ChatManager.GetInstance().CurPrivateChatRoleID);
        if (null != this.mSiLiaoListHongDian)
        {
            this.mSiLiaoListHongDian.SetActive(ChatManager.GetInstance().unReadList.Count > 0);
        }

        ActivityTipManager.SetActivityTipItemActive(ActivityTipTypes.PrivateMsg, ChatManager.GetInstance().unReadList.Count > 0);

        if (null != this.mSiLiaoHongDian)
        {
            // 清除私聊消息的红点
            this.mSiLiaoHongDian.SetActive(false);
        }
    }
    #endregion

}
