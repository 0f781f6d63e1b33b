using AldaRix.GameEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 聊天文本: one received chat line with its speaker, channel and zones.
    /// </summary>
    public class ChatTextItem
    {
        public int IsRead;
        public int FromRoleID;
        public string FromRoleName;
        public int Status;
        public string ToRoleName;
        public string TextMsg;
        public long Ticks;
        public int occupation;
        public int roleSex;
        public ENUM_ChatChannel ChatIndex;
        public ChatType ChatType;
        public int SpeakZoneID;
        public int ListenZoneID;

        /// <summary>
        /// 说话者身份: 1 for the team leader
        /// </summary>
        public int SpeakIdentity;
    }
}
