/*
 * Keeps the client's chat state in one lazily created instance. Channel messages and per-partner
 * private messages live in lists created on first request. Recent partners let the player's own
 * private lines be mapped back to a partner ID. A talk record is saved to and loaded from
 * PlayerPrefs, and further queues and lists serve the UI. GetInstance loads the record once, and
 * Clear drops the role's chats at logout but keeps the record.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 聊天管理: the messages of each channel (at most MSGLIST_LENGTH kept), the private chats
    /// (current partner, recent partners, unread senders), the loudspeaker queue, the player's own
    /// sent lines (TalkRecord, kept in PlayerPrefs) and the goods asked for in the market.
    /// </summary>
    public class ChatManager
    {
        /// <summary>
        /// 每个频道保留的消息数
        /// </summary>
        public const int MSGLIST_LENGTH = 50;

        /// <summary>
        /// 发言记录条数
        /// </summary>
        private const int TALKRECORD_LENGTH = 20;

        private const string TALKRECORD_KEY = "ChatTalkRecord";

        private static ChatManager s_Instance = null;

        /// <summary>
        /// Keyed by channel; each list is created on first lookup and then kept.
        /// </summary>
        private Dictionary<ENUM_ChatChannel, List<ChatMsg>> m_ChannelMsgs = new Dictionary<ENUM_ChatChannel, List<ChatMsg>>();
        /// <summary>
        /// Keyed by the other role's ID; the -1 key holds the list used while no partner is chosen.
        /// </summary>
        private Dictionary<int, List<ChatMsg>> m_PrivateMsgs = new Dictionary<int, List<ChatMsg>>();

        /// <summary>
        /// 当前私聊对象
        /// </summary>
        public int CurPrivateChatRoleID = -1;

        /// <summary>
        /// 当前私聊对象的名字: 最近私聊里角色ID为CurPrivateChatRoleID的那个
        /// </summary>
        public string CurPrivateChatName
        {
            get
            {
                // Linear search that returns an empty string when the current partner is not in
                // RecentList, which includes the -1 default.
                for (int i = 0; i < RecentList.Count; i++)
                {
                    if (RecentList[i] != null && RecentList[i].RoleID == CurPrivateChatRoleID)
                    {
                        return Global.FormatRoleName(RecentList[i]);
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 最近私聊的玩家
        /// </summary>
        public List<RoleData> RecentList = new List<RoleData>();

        /// <summary>
        /// 有未读私聊的玩家
        /// </summary>
        public List<int> unReadList = new List<int>();

        /// <summary>
        /// 喇叭消息 (shown one after another on the main screen)
        /// </summary>
        public Queue<ChatMsg> LaBaQueue = new Queue<ChatMsg>();

        /// <summary>
        /// 自己的发言记录
        /// </summary>
        public List<string> TalkRecord = new List<string>();

        /// <summary>
        /// 交易行求购物品 (shown by the chat's goods list)
        /// </summary>
        public List<RequestBuyGood> requestGoodList = new List<RequestBuyGood>();

        /// <summary>
        /// 私聊需要的等级
        /// </summary>
        public int MinLevelForSendPrivateMessage
        {
            get
            {
                int level = ConfigSystemParam.GetSystemParamIntNumByName("MinLevelForSendPrivateMessage");
                // A missing or non-positive setting falls back to level 1, so 0 gives 1.
                return level > 0 ? level : 1;
            }
        }

        public static ChatManager GetInstance()
        {
            if (s_Instance == null)
            {
                // Created on the first call only; the saved talk record is read here and nowhere
                // else in this class.
                s_Instance = new ChatManager();
                s_Instance.LoadChatRecord();
            }
            return s_Instance;
        }

        /// <summary>
        /// 是否是好友
        /// </summary>
        public static bool isFriend(int roleID)
        {
            List<FriendData> friends = Global.Data != null ? Global.Data.FriendDataList : null;
            if (friends == null)
            {
                return false;
            }
            for (int i = 0; i < friends.Count; i++)
            {
                // Only entries with FriendType 0 count as friends; with no player data or no
                // friend list the answer is false.
                if (friends[i] != null && friends[i].FriendType == 0 && friends[i].OtherRoleID == roleID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 频道的消息
        /// </summary>
        public List<ChatMsg> GetList(ENUM_ChatChannel channel)
        {
            List<ChatMsg> list;
            // A miss creates an empty list and stores it, so messages added to the returned list
            // are kept.
            if (!m_ChannelMsgs.TryGetValue(channel, out list))
            {
                list = new List<ChatMsg>();
                m_ChannelMsgs[channel] = list;
            }
            return list;
        }

        /// <summary>
        /// 与当前私聊对象的消息
        /// </summary>
        public List<ChatMsg> GetCurPrivateList()
        {
            List<ChatMsg> list;
            // Same create-on-miss, keyed by the current partner's ID.
            if (!m_PrivateMsgs.TryGetValue(CurPrivateChatRoleID, out list))
            {
                list = new List<ChatMsg>();
                m_PrivateMsgs[CurPrivateChatRoleID] = list;
            }
            return list;
        }

        /// <summary>
        /// 频道最新的一条消息
        /// </summary>
        public ChatMsg GetNewMsg(ENUM_ChatChannel channel)
        {
            List<ChatMsg> list = GetList(channel);
            return list.Count > 0 ? list[list.Count - 1] : null;
        }

        /// <summary>
        /// 频道名
        /// </summary>
        public string GetNameStrByChatChannel(ENUM_ChatChannel channel)
        {
            // The key is built from the enum name in upper case: World looks up
            // "STR_CHAT_CHANNEL_WORLD".
            return TMLocalization.Get("STR_CHAT_CHANNEL_" + channel.ToString().ToUpper());
        }

        /// <summary>
        /// 频道颜色 (NGUI colour code)
        /// </summary>
        public string GetHtmlCorlorStrByChatChannel(ENUM_ChatChannel channel)
        {
            // System and Bulletin share one colour, and any channel not listed gets white.
            switch (channel)
            {
                case ENUM_ChatChannel.World:
                    return "[ffc259]";
                case ENUM_ChatChannel.Team:
                    return "[89c1f5]";
                case ENUM_ChatChannel.System:
                case ENUM_ChatChannel.Bulletin:
                    return "[f94f4f]";
                case ENUM_ChatChannel.Private:
                    return "[ff77ac]";
                case ENUM_ChatChannel.Faction:
                    return "[88f2a6]";
                case ENUM_ChatChannel.Map:
                    return "[c982f8]";
                default:
                    return "[ffffff]";
            }
        }

        /// <summary>
        /// 加入最近私聊; false when the player was already there.
        /// </summary>
        public bool AddRecentChat(RoleData roleData)
        {
            if (roleData == null)
            {
                return false;
            }
            // Returns true when the role is already listed and leaves the list unchanged. A new
            // role goes to the front and the method returns false.
            for (int i = 0; i < RecentList.Count; i++)
            {
                if (RecentList[i] != null && RecentList[i].RoleID == roleData.RoleID)
                {
                    return true;
                }
            }
            RecentList.Insert(0, roleData);
            return false;
        }

        /// <summary>
        /// 一条私聊: 记入与对方的消息; 别人发来的, 发言人加入最近私聊
        /// </summary>
        public void AddPrivateMsg(ChatMsg msg)
        {
            int roleID = msg.ID;
            // The player's own messages carry its own ID, so the partner is found by matching
            // ToRoleName against the formatted names of recent partners. The loop does not stop at
            // a match, so the last match wins, and with no match the line is filed under the
            // player's own ID.
            if (msg.ID == Global.Data.RoleID)
            {
                // 自己发出的: 对方是最近私聊里发给的那个名字
                for (int i = 0; i < RecentList.Count; i++)
                {
                    if (RecentList[i] != null && Global.FormatRoleName(RecentList[i]) == msg.ToRoleName)
                    {
                        roleID = RecentList[i].RoleID;
                    }
                }
            }
            else
            {
                // Incoming lines add the sender as a minimal RoleData that holds only the ID and
                // the name.
                RoleData roleData = new RoleData();
                roleData.RoleID = msg.ID;
                roleData.RoleName = msg.sSpeakerName;
                AddRecentChat(roleData);
            }
            List<ChatMsg> list;
            if (!m_PrivateMsgs.TryGetValue(roleID, out list))
            {
                list = new List<ChatMsg>();
                m_PrivateMsgs[roleID] = list;
            }
            list.Add(msg);
            // One message is added per call, so dropping the oldest once keeps each list at
            // MSGLIST_LENGTH; the 51st message removes the first.
            if (list.Count > MSGLIST_LENGTH)
            {
                list.RemoveAt(0);
            }
        }

        /// <summary>
        /// 记录自己的发言 (the oldest goes when the record is full)
        /// </summary>
        public void AddChatRecord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            // Removing first moves a repeated line to the end instead of storing it twice. Past
            // TALKRECORD_LENGTH the oldest lines go, so a 21st distinct line drops the first.
            TalkRecord.Remove(text);
            TalkRecord.Add(text);
            while (TalkRecord.Count > TALKRECORD_LENGTH)
            {
                TalkRecord.RemoveAt(0);
            }
        }

        public void SaveChatRecord()
        {
            // Lines are joined with "\n", the same separator LoadChatRecord splits on.
            PlayerPrefs.SetString(TALKRECORD_KEY, string.Join("\n", TalkRecord.ToArray()));
            PlayerPrefs.Save();
        }

        private void LoadChatRecord()
        {
            TalkRecord.Clear();
            string saved = PlayerPrefs.GetString(TALKRECORD_KEY, string.Empty);
            // An empty saved string leaves the record empty instead of holding one blank entry
            // from Split.
            if (!string.IsNullOrEmpty(saved))
            {
                TalkRecord.AddRange(saved.Split('\n'));
            }
        }

        /// <summary>
        /// 退出游戏: the role's chats go (the own talk record stays).
        /// </summary>
        public void Clear()
        {
            m_ChannelMsgs.Clear();
            m_PrivateMsgs.Clear();
            RecentList.Clear();
            unReadList.Clear();
            LaBaQueue.Clear();
            // The goods list is replaced, not cleared, so a reference taken earlier still sees the
            // old items.
            requestGoodList = new List<RequestBuyGood>();
            CurPrivateChatRoleID = -1;
        }
    }
}
