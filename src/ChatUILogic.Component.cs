/*
 * Binds the chat window's widgets by name and wires its send, voice, loudspeaker and tab handlers.
 */
using System;
using UnityEngine;
using AldaRix.UIEngine;

/// <summary>
/// 聊天界面: 找到界面上的控件(名字见ChatUILogic.cs的常量, 没有常量的就是字段名去掉m_), 挂上发送, 频道和页签
/// </summary>
public partial class ChatUILogic : TMUIBase
{
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            return;
        }
        m_Send_Button = GetTMButton(Send_Button);
        m_Other_Button = GetTMButton(Other_Button);
        m_Speaker_Button = GetTMButton(Speaker_Button);
        m_VoiceInput_Button = GetTMButton(VoiceInput_Button);
        m_JionZhanMeng_Button = GetTMButton(JionZhanMeng_Button);
        m_SendZuoBiao_Button = GetTMButton(SendZuoBiao_Button);
        m_Close_Button = GetTMButton(Close_Button);
        m_OtherPanelClose_Button = GetTMButton(OtherPanelClose_Button);
        m_PrivateClose_Button = GetTMButton(PrivateClose_Button);
        m_Suo_Button = GetSprite(Suo_Button);
        m_RecentBtn = GetSprite(RecentBtn);
        m_FriendBtn = GetSprite(FriendBtn);
        m_Container = GetGameObject(Container);
        m_HongdianWorld = GetGameObject(HongdianWorld);
        m_HongdianFaction = GetGameObject(HongdianFaction);
        m_HongdianOther = GetGameObject(HongdianOther);
        m_HongdianButton = GetGameObject(HongdianButton);
        m_InfoLabel = GetLabel(InfoLabel);
        m_NewMessageTip = GetLabel(NewMessageTip);
        m_nullText = GetLabel(nullText);
        m_ExpressionItem = GetGameObject(ExpressionItem);
        m_MineChatItem = GetGameObject(MineChatItem);
        m_OtherChatItem = GetGameObject(OtherChatItem);
        m_SystemChatItem = GetGameObject(SystemChatItem);
        m_BottonUI = GetGameObject(BottonUI);
        m_PopupList = GetGameObject(PopupList);
        m_SpeakeringOBJ = GetGameObject(SpeakeringOBJ);
        m_OtherPanel = GetGameObject(OtherPanel);
        m_SpeakeringObj = GetGameObject(SpeakeringObj);
        m_TongYongYuPart = GetGameObject(TongYongYuPart);
        m_PrivateChat = GetGameObject(PrivateChat);
        m_NameItem = GetGameObject(NameItem);
        m_OtherPanel_BG01 = GetGameObject(OtherPanel_BG01);
        m_BackpackPartSoftClipOBJ = GetGameObject(BackpackPartSoftClipOBJ);
        m_BackpackPart = GetGameObject(BackpackPart);
        m_JiaoYiHangItem = GetGameObject(JiaoYiHangItem);
        m_TextList = GetTable(TextList);
        m_NameTable = GetTable(NameTable);
        m_SellTable = GetTable(SellTable);
        m_Input = GetUIInput(Input);
        m_Panel = GetUIScrollView(Panel);
        m_OtherPanelObj = GetUIScrollView(OtherPanelObj);
        m_NameScrollView = GetUIScrollView(NameScrollView);
        m_OtherPanelGrid = GetGrid(OtherPanelGrid);
        m_CopyName = GetTMButton(CopyName);
        m_DontSeeIt = GetTMButton(DontSeeIt);
        m_TipOff = GetTMButton(TipOff);
        m_SendFlower = GetTMButton(SendFlower);
        m_QiuHunBtn = GetTMButton("QiuHunBtn");
        m_KeyBoard_Button = GetTMButton(KeyBoard_Button);
        m_TextContainer = GetGameObject(TextContainer);
        m_Voice_Button = GetTMButton(Voice_Button);
        m_VoiceContainer = GetGameObject(VoiceContainer);
        m_DisableChat = GetGameObject(DisableChat);
        m_LeftOBJ = GetGameObject(LeftOBJ);
        m_PageDot = GetSprite(PageDot);
        m_PageScrollView = GetUIScrollView(PageScrollView);
        m_PageTable = GetTable(PageTable);
        m_ContentScrollView = GetUIScrollView(ContentScrollView);
        m_ContentGrid = GetGrid(ContentGrid);
        m_GoodContainer = GetGameObject(GoodContainer);
        m_XiaoLaBa = GetTMButton(XiaoLaBa);
        mLoudSpeakObj = GetGameObject(LoudSpeak);
        m_RoleInfoCaiDan = GetGameObject(RoleInfoCaiDan);
        m_ShowRoleAttributeBtn = GetTMButton(ShowRoleAttributeBtn);
        m_SiLiangBtn = GetTMButton(SiLiangBtn);
        m_ZuDuiBtn = GetTMButton(ZuDuiBtn);
        m_BangHuiBtn = GetTMButton(BangHuiBtn);
        m_JiaoYiBtn = GetTMButton(JiaoYiBtn);
        m_AddFriendBtn = GetTMButton(AddFriendBtn);
        m_CloseRoleInfo = GetGameObject(CloseRoleInfo);
        m_SiLiaoList_Button = GetTMButton(SiLiaoList_Button);
        m_SiLiao_Button = GetTMButton(SiLiao_Button);
        mSiLiaoListHongDian = GetGameObject("SiLiaoListHongDian");
        mSiLiaoHongDian = GetGameObject("SiLiaoHongDian");
        m_ButtonOBJ = GetGameObject(ButtonOBJ);
        m_privateItem = GetGameObject(privateItem);
        m_ChatingName = GetLabel(ChatingName);
        m_ChatScrollBar = GetScrollBar(ChatScrollBar);
        m_RecordTable = GetTable(RecordTable);
        m_ChatRecord = GetGameObject(ChatRecord);
        m_AutoPlay = GetToggle(AutoPlay);
        m_HongBao_Button = GetTMButton(HongBao_Button);
        m_HongBaoResultLbl = GetGameObject(HongBaoResultLbl);
        m_bg = GetSprite(_bg);
        m_scrollView = GetUIScrollView(scrollView);

        // 喇叭面板
        m_SendBtn = GetTMButton(n_SendBtn);
        m_LaBa = GetTMButton(n_LaBa);
        m_OtherInfoBtn = GetTMButton(n_OtherInfoBtn);
        m_VoiceBtn = GetTMButton(n_VoiceBtn);
        m_CloseLoudSpeakBtn = GetTMButton(n_CloseLoudSpeakBtn);
        m_LaBaHeadIcon = GetSprite(n_LaBaHeadIcon);
        m_LeftNum = GetLabel(n_LeftNum);
        m_LaBaLabel = GetLabel(n_LaBaLabel);
        m_LaBaNameLabel = GetLabel(n_LaBaNameLabel);
        m_LaBaMeassagePanel = GetGameObject(n_LaBaMeassagePanel);
        m_LaBaTalk = GetGameObject(n_LaBaTalk);
        m_TextInPut = GetUIInput(n_TextInPut);

        // 主播(公斗)和抢麦
        m_ZhuBoObj = GetGameObject("ZhuBoObj");
        m_HaveZhuBoObj = GetGameObject("HaveZhuBoObj");
        m_NoHaveZhuBoObj = GetGameObject("NoHaveZhuBoObj");
        m_ZhuBoHeadTex = GetUITexture("ZhuBoHeadTex");
        m_ZhuBoNameLb = GetLabel("ZhuBoNameLb");
        m_ZhuBoStateLb = GetLabel("ZhuBoStateLb");
        m_Play_Button = GetTMButton("Play_Button");
        m_Stop_Button = GetTMButton("Stop_Button");
        m_More_Button = GetTMButton("More_Button");
        m_QiangMaiObj = GetGameObject("QiangMaiObj");
        m_QMQiangMai_Button = GetTMButton("QMQiangMai_Button");
        m_QMMore_Button = GetTMButton("QMMore_Button");
        m_QMPlay_Button = GetTMButton("QMPlay_Button");
        m_QMStop_Button = GetTMButton("QMStop_Button");
        m_QMCountDownTimeLb = GetLabel("QMCountDownTimeLb");
        m_QMZhuBoNameLb = GetLabel("QMZhuBoNameLb");
        m_QMZhuBoLastTimeLb = GetLabel("QMZhuBoLastTimeLb");
        m_QMZhuBoHeadTex = GetUITexture("QMZhuBoHeadTex");
        m_QMHaveObj = GetGameObject("QMHaveObj");
        m_QMNoHaveObj = GetGameObject("QMNoHaveObj");
        m_CostNotEnougthObj = GetGameObject("CostNotEnougthObj");
        m_QMCostGoodIconParent = GetGameObject("QMCostGoodIconParent");

        mTMUIStars = GetGameObject(StarsObj).GetComponent<TMUIStars>();
        mUIPopupList = m_PopupList.GetComponent<UIPopupList>();
        m_mUIPopupListBoxCollider = m_PopupList.GetComponent<BoxCollider>();
        EventDelegate.Add(mUIPopupList.onChange, OnChatChannelSelectionChange);

        // 发送: 发送按钮, 或输入框的提交(回车)
        m_Send_Button.MouseLeftButtonUp = delegate(GameObject go)
        {
            SendMessage();
        };
        EventDelegate.Add(m_Input.onSubmit, delegate
        {
            SendMessage();
        });
        m_SendZuoBiao_Button.MouseLeftButtonUp = SendZuoBiao;
        m_Close_Button.MouseLeftButtonUp = delegate(GameObject go)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChatUI, false, false, true, true);
        };
        UIEventListener.Get(m_Suo_Button.gameObject).onClick = OnClicktLockBtn;

        // 语音: 语音按钮换成按住说话, 键盘按钮换回文字; 按住说话、语音输入和喇叭的语音按钮按下录音, 抬起发送, 上滑取消
        m_Voice_Button.MouseLeftButtonUp = delegate(GameObject go)
        {
            SwitchTextOrVoice(false);
        };
        m_KeyBoard_Button.MouseLeftButtonUp = delegate(GameObject go)
        {
            SwitchTextOrVoice(true);
        };
        TMButton[] recordButtons = new TMButton[] { m_Speaker_Button, m_VoiceInput_Button, m_VoiceBtn };
        for (int i = 0; i < recordButtons.Length; i++)
        {
            recordButtons[i].OnPress = delegate(GameObject go, bool state)
            {
                OnPressBtn(state, go);
            };
            UIEventListener.Get(recordButtons[i].gameObject).onDrag = delegate(GameObject go, Vector2 delta)
            {
                OnDragBtn();
            };
        }

        // 喇叭面板: 打开界面时收起, 喇叭按钮打开, 关闭按钮收起
        mLoudSpeakObj.SetActive(false);
        m_LaBa.MouseLeftButtonUp = delegate(GameObject go)
        {
            mLoudSpeakObj.SetActive(true);
        };
        m_CloseLoudSpeakBtn.MouseLeftButtonUp = delegate(GameObject go)
        {
            mLoudSpeakObj.SetActive(false);
        };
        // 喇叭面板的发送: 发送喇叭输入框里的话
        m_SendBtn.MouseLeftButtonUp = delegate(GameObject go)
        {
            SendMessage();
        };

        // 页签: 每个频道(ENUM_ChatUI)一个, 预设体没有带页签时按名字"Tab" + 频道找按钮
        if (null == aTmUIPanel.tabs)
        {
            string[] tabNames = Enum.GetNames(typeof(ENUM_ChatUI));
            aTmUIPanel.tabs = new TMUIModulePanel.TabButton[tabNames.Length];
            for (int i = 0; i < tabNames.Length; i++)
            {
                TMUIModulePanel.TabButton tab = new TMUIModulePanel.TabButton();
                tab.imageBtn = GetTMButton("Tab" + tabNames[i]);
                tab.label = tab.imageBtn.Label;
                aTmUIPanel.tabs[i] = tab;
            }
        }
        aTmUIPanel.InItTabStateControlForOpenUI(SelectedTabDelegate, LastChannelSelect >= 0 ? LastChannelSelect : (int)ENUM_ChatUI.Chat_comprehensive);
    }
}
