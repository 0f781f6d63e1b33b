/*
 * Part of the chat window class. It files incoming chat messages into per-channel lists held by
 * ChatManager, tracks unread private senders, and queues loudspeaker messages for the main UI. It
 * also runs the actions of the role menu and shows or hides the input, voice and broadcaster
 * widgets. AddChatMsg is the single entry point for messages, and AddSystemChatMessage builds a
 * message and routes it through AddChatMsg. When the window is open, AddChatMsg passes the
 * message's channel to GetNewMsg for display. The refresh methods read CurChatUITab and the
 * MUVoice room state on every call, so they must run again after the tab or the voice room
 * changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.JavaPlugins;

/// <summary>
/// 聊天界面: 页签, 消息的加入, 角色菜单, 喇叭和抢麦
/// </summary>
public partial class ChatUILogic : TMUIBase
{
    /// <summary>
    /// 聊天页签, 顺序就是界面上页签的顺序
    /// </summary>
    public enum ENUM_ChatUI
    {
        /// <summary>
        /// The values serve as tab indices: SpeakLoud passes (int)World, which is 1, so reordering
        /// these members changes which tab that call selects.
        /// </summary>
        Chat_comprehensive,
        World,
        Team,
        System,
        Private,
        Map,
        Faction,
        MaiWang,
        QiangMai,
        DaShang,
        PrivateList,
        WorldHongBao,
    }

    /// <summary>
    /// 输入框旁边弹出的子面板的页签
    /// </summary>
    public enum ENUM_ChildUIPanel
    {
        BiaoQing,
        BeiBao,
        Jiaoyi,
        RiChang,
        AskToBuy,
        JiLu,
        HongBao,
    }

    /// <summary>
    /// 背包子面板当前显示的内容
    /// </summary>
    public enum ENUM_BeiBaoUIPanel
    {
        None,
        BeiBao,
    }

    /// <summary>
    /// 私聊面板的页签 (curPrivateChatTab); 没有哪一行用到它的成员
    /// </summary>
    public enum ENUM_PrivateChatTab
    {
    }

    /// <summary>
    /// 只需初始化一次的聊天设置
    /// </summary>
    private static class ChatCache
    {
        /// <summary>
        /// Being static, this flag outlives closing and reopening the window, and it starts false.
        /// </summary>
        public static bool initConfig = false;
    }

    /// <summary>
    /// 每个频道保留的消息数
    /// </summary>
    private const int MaxChannelMsgs = 50;

    #region 消息

    /// <summary>
    /// 收到一条聊天消息: 记入频道和综合频道(系统消息不入综合; 私聊也按对方记下, ChatManager.AddPrivateMsg), 界面打开时显示
    /// </summary>
    internal static void AddChatMsg(ChatMsg msg)
    {
        // A null message is dropped without any effect.
        if (null == msg)
        {
            return;
        }
        List<ChatMsg> list = ChatManager.GetInstance().GetList(msg.eChatType);
        list.Add(msg);
        // Each list is capped at MaxChannelMsgs. When the 51st message arrives, index 0 (the
        // oldest) is removed, which leaves 50.
        if (list.Count > MaxChannelMsgs)
        {
            list.RemoveAt(0);
        }
        // System messages stay in their own channel only. Every other message is also added to the
        // comprehensive list under the same cap, so one message object can sit in two lists.
        if (msg.eChatType != ENUM_ChatChannel.System)
        {
            List<ChatMsg> allList = ChatManager.GetInstance().GetList(ENUM_ChatChannel.Chat_comprehensive);
            allList.Add(msg);
            if (allList.Count > MaxChannelMsgs)
            {
                allList.RemoveAt(0);
            }
        }
        if (msg.eChatType == ENUM_ChatChannel.Private)
        {
            ChatManager.GetInstance().AddPrivateMsg(msg);
        }
        // While the window is closed, the message is only stored, and it shows up the next time
        // the lists are drawn.
        if (null != Instance && Instance.isOpen())
        {
            Instance.GetNewMsg(msg.eChatType);
        }
        // 未读私聊: 打开的界面不在私聊页时已自己记下(AddPrivateMsg), 不再重记; 私聊页上正与他聊的已读
        bool reading = null != Instance && Instance.isOpen() && Instance.CurChatUITab == ENUM_ChatUI.Private && msg.ID == ChatManager.GetInstance().CurPrivateChatRoleID;
        // A sender is recorded at most once, and only for a private message that is not from the
        // local role. The window must also not be open on the private tab with that same role
        // selected. For example, a private line from role 500 that arrives while the world tab is
        // open adds 500 to unReadList.
        if (msg.eChatType == ENUM_ChatChannel.Private && msg.ID != Global.Data.RoleID && !reading && !ChatManager.GetInstance().unReadList.Contains(msg.ID))
        {
            ChatManager.GetInstance().unReadList.Add(msg.ID);
        }
        // Announce messages have already gone into the channel lists above. They are always
        // enqueued here, but ShowLabaTalk is called only when the main UI is open.
        if (msg.msgState == ChatMsgState.Announce)
        {
            // 喇叭: 排队在主界面的喇叭框里显示
            ChatManager.GetInstance().LaBaQueue.Enqueue(msg);
            MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (null != mainUI && mainUI.isOpen())
            {
                mainUI.ShowLabaTalk();
            }
        }
    }

    /// <summary>
    /// 系统发出的一条消息(没有发言人)
    /// </summary>
    public static void AddSystemChatMessage(string text, ENUM_ChatChannel channel)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        ChatMsg msg = new ChatMsg();
        // ID 0 means there is no speaker, so the channel's display name is used as the speaker
        // name instead.
        msg.ID = 0;
        msg.eChatType = channel;
        msg.sSpeakerName = ChatManager.GetInstance().GetNameStrByChatChannel(channel);
        msg.Content = text;
        // This uses integer division, so 12,345,678 becomes 12,345.
        msg.sTime = Global.GetCorrectLocalTime() / 1000;
        AddChatMsg(msg);
    }

    #endregion

    #region 角色菜单

    /// <summary>
    /// 点了聊天里某个角色的菜单按钮: 1查看 2私聊 3交易 4组队 5邀请入战盟 6加好友 7复制名字 8屏蔽 9举报 10求婚
    /// </summary>
    private void ClickBtnFun(int btnType, int param, string roleName, int roleID)
    {
        // An invalid id or the local role's own id returns before the switch, and that also skips
        // CloseOtherPanel.
        if (roleID <= 0 || roleID == Global.Data.RoleID)
        {
            return;
        }
        // An unlisted btnType does nothing except close the side panel.
        switch (btnType)
        {
            case 1:
                GameInstance.Game.SpriteGetOtherAttrib(roleID, false);
                break;
            case 2:
                // The private chat is opened with the local role's own ZoneID for the target.
                PlayZone.GetInstance().ShowPrivateChat(roleID, roleName, Global.Data.roleData.ZoneID, 0, 0, 0, string.Empty, string.Empty);
                break;
            case 3:
                GameInstance.Game.SpriteGoodsExchange(roleID, 1, -1);
                break;
            case 4:
                // If the target is already in a copy team, a hint is shown instead of sending an
                // invite.
                if (TeamUIManager.IsPlayerInCopyTeam(roleID))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GAIWANJIAYIJINGZAI3919"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                else
                {
                    TeamUIManager.RequestInviteRole(roleID);
                }
                break;
            case 5:
                // The target can be invited only into the local role's own faction, so a faction
                // id of 0 or below stops here.
                if (Global.Data.roleData.Faction <= 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NIDANGQIANMEIYOUZHAN5574"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                else
                {
                    GameInstance.Game.SpriteAddBHMember(Global.Data.roleData.Faction, roleID, roleName, 1);
                }
                break;
            case 6:
                // This is the same call as case 8, and only the last argument differs (0 here).
                GameInstance.Game.SpriteAddFriend(roleID, roleName, 0);
                break;
            case 7:
                QMQJJava.SetClipBoardData(roleName);
                Super.HintMainText(TMLocalization.Get("STR_YICHENGGONGJIANGJIAOSE5948"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 8:
                // 1是黑名单
                GameInstance.Game.SpriteAddFriend(roleID, roleName, 1);
                break;
            case 9:
                // The report window is opened first and initialised with the target only if it
                // actually ended up open.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JuBaoUI, true, true, true, true);
                JuBaoUILogic juBao = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuBaoUI) as JuBaoUILogic;
                if (null != juBao && juBao.isOpen())
                {
                    juBao.InitWinType(JuBaoWinType.scene, roleID);
                }
                break;
            case 10:
                // A proposal needs role data found through Global.FindRoleDataByID. If no role
                // data is found, nothing happens.
                RoleData roleData = Global.FindRoleDataByID(roleID);
                if (null != roleData)
                {
                    MarrySystemUIManager.ShowRequestMarryUI(roleData, RequestMarryUILogic.MarryUIType.RequestMarry);
                }
                break;
        }
        // Every handled button ends by closing the side panel.
        CloseOtherPanel();
    }

    #endregion

    #region 面板

    /// <summary>
    /// 关闭输入框旁边弹出的子面板
    /// </summary>
    private void CloseOtherPanel()
    {
        if (null != m_OtherPanel && m_OtherPanel.activeSelf)
        {
            m_OtherPanel.SetActive(false);
        }
        // The backpack state is reset even when the panel is missing or already hidden.
        curENUM_BeiBaoUIPanel = ENUM_BeiBaoUIPanel.None;
    }

    /// <summary>
    /// 文字输入和语音输入之间切换
    /// </summary>
    private void SwitchTextOrVoice(bool isText)
    {
        if (null != m_Input)
        {
            // Exactly one of the text input and the voice button is visible at a time.
            m_Input.gameObject.SetActive(isText);
        }
        if (null != m_VoiceInput_Button)
        {
            m_VoiceInput_Button.gameObject.SetActive(!isText);
        }
    }

    /// <summary>
    /// 按文字的行数调整气泡背景的高度
    /// </summary>
    private void ReSizeBackGround(NGUIHTML text, UISprite backGround, bool keepWidth = false)
    {
        if (null == text || null == backGround)
        {
            return;
        }
        // 每行的高度和上下留边
        const int lineHeight = 26;
        const int padding = 20;
        // An empty text still counts as one line. Three lines give 3 * 26 + 20 = 98, and zero
        // lines give 26 + 20 = 46.
        int lines = Math.Max(1, text.LineCount);
        backGround.height = lines * lineHeight + padding;
    }

    /// <summary>
    /// 实时语音的房间类型变了: 刷新语音按钮
    /// </summary>
    private void OnRealTimeTypeChange()
    {
        if (null != m_Voice_Button)
        {
            // The button is disabled on the MaiWang and QiangMai tabs and enabled on every other
            // tab.
            m_Voice_Button.isEnabled = !(CurChatUITab == ENUM_ChatUI.MaiWang || CurChatUITab == ENUM_ChatUI.QiangMai);
        }
    }

    /// <summary>
    /// 进入/退出主播房间后刷新主播信息
    /// </summary>
    private void GFMJoinOKHandler()
    {
        RefreshZhuBoInfo();
    }

    private void GFMQuitOKHandler()
    {
        RefreshZhuBoInfo();
    }

    /// <summary>
    /// 主播(麦王频道)的信息
    /// </summary>
    private void RefreshZhuBoInfo()
    {
        if (null == m_ZhuBoObj)
        {
            return;
        }
        // The container is shown only on the MaiWang tab, but its contents are refreshed on any
        // tab.
        m_ZhuBoObj.SetActive(CurChatUITab == ENUM_ChatUI.MaiWang);
        QiangMaiRoleData data = QiangMaiDataManager.QMData;
        // A null QMData shows the empty state and leaves the name label unchanged.
        bool have = null != data;
        if (null != m_HaveZhuBoObj)
        {
            m_HaveZhuBoObj.SetActive(have);
        }
        if (null != m_NoHaveZhuBoObj)
        {
            m_NoHaveZhuBoObj.SetActive(!have);
        }
        if (have && null != m_ZhuBoNameLb)
        {
            m_ZhuBoNameLb.text = data.nameStr;
        }
    }

    /// <summary>
    /// 抢麦频道的信息
    /// </summary>
    public void RefreshQiangMaiUI()
    {
        if (null != m_QiangMaiObj)
        {
            m_QiangMaiObj.SetActive(CurChatUITab == ENUM_ChatUI.QiangMai);
        }
        // The broadcaster block is refreshed only when the current tab is QiangMai or MaiWang.
        UpdateQiangMaiUIInfo();
    }

    /// <summary>
    /// 麦王频道的播放/停止按钮: 在麦王的实时语音房间里显示停止, 否则显示播放
    /// </summary>
    private void RefreshZhuBoPlayOrStop()
    {
        // Stop appears only when the player is in a room and that room is MaiWang. In a QiangMai
        // room this still shows Play.
        bool inRoom = MUVoice.IsInRoom && MUVoice.realTimeRoomType == RealTimeRoomType.MaiWang;
        if (null != m_Play_Button)
        {
            m_Play_Button.gameObject.SetActive(!inRoom);
        }
        if (null != m_Stop_Button)
        {
            m_Stop_Button.gameObject.SetActive(inRoom);
        }
    }

    /// <summary>
    /// 抢麦频道的播放/停止按钮: 在抢麦的实时语音房间里显示停止, 否则显示播放
    /// </summary>
    private void RefreshQMPlayOrStopBtn()
    {
        bool inRoom = MUVoice.IsInRoom && MUVoice.realTimeRoomType == RealTimeRoomType.QiangMai;
        if (null != m_QMPlay_Button)
        {
            m_QMPlay_Button.gameObject.SetActive(!inRoom);
        }
        if (null != m_QMStop_Button)
        {
            m_QMStop_Button.gameObject.SetActive(inRoom);
        }
    }

    /// <summary>
    /// On tabs other than the two mic tabs, this leaves the broadcaster block as it was.
    /// </summary>
    private void UpdateQiangMaiUIInfo()
    {
        if (CurChatUITab == ENUM_ChatUI.QiangMai || CurChatUITab == ENUM_ChatUI.MaiWang)
        {
            RefreshZhuBoInfo();
        }
    }

    /// <summary>
    /// 小喇叭按钮: 点了切换到喇叭输入
    /// </summary>
    private void InitLoudSpeak()
    {
        if (null != m_XiaoLaBa)
        {
            // The handler is assigned rather than added, so calling InitLoudSpeak again does not
            // fire SpeakLoud twice.
            m_XiaoLaBa.MouseLeftButtonUp = delegate(GameObject go)
            {
                SpeakLoud();
            };
        }
    }

    /// <summary>
    /// 用喇叭说话: 切到世界频道的文字输入
    /// </summary>
    public void SpeakLoud()
    {
        // The world tab is selected before the text input is shown and focused.
        SelectedTabDelegate((int)ENUM_ChatUI.World);
        SwitchTextOrVoice(true);
        if (null != m_Input)
        {
            m_Input.isSelected = true;
        }
    }

    /// <summary>
    /// 主界面的喇叭消息同时显示在聊天界面上
    /// </summary>
    public void ShowLaBaTalkMsg(LaBaPanelControl laBaPanel)
    {
        if (null == laBaPanel)
        {
            return;
        }
        // The panel's content is not read; it only has to be non-null, and then the World channel
        // is redrawn.
        GetNewMsg(ENUM_ChatChannel.World);
    }

    #endregion
}
