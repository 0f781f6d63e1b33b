/*
 * One chat message with speaker and target names, channel, text or voice details, profile data,
 * state, zones and a 64-bit sTime, sent as one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using AldaRix.GameEngine;

namespace Server.Data
{
    [ProtoContract]
    public class ChatMsg
    {
        [ProtoMember(1)]
        public int ID;

        [ProtoMember(2)]
        public string ToRoleName;

        [ProtoMember(3)]
        public string sSpeakerName;

        /// <summary>
        /// The encoding of eChatType comes from the ENUM_ChatChannel type, not from this class.
        /// </summary>
        [ProtoMember(4)]
        public AldaRix.GameEngine.ENUM_ChatChannel eChatType;

        [ProtoMember(5)]
        public string Content;

        [ProtoMember(6)]
        public bool bIsSelf;

        [ProtoMember(7)]
        public bool bIsVoice;

        [ProtoMember(8)]
        public int roleSex;

        [ProtoMember(9)]
        public int occupation;

        [ProtoMember(10)]
        public int SpeakIdentity;

        [ProtoMember(11)]
        public string sPositionName;

        [ProtoMember(12)]
        public float fVoiceLength;

        [ProtoMember(13)]
        public bool isPlayed;

        [ProtoMember(14)]
        public string strVoiceFileID;

        /// <summary>
        /// msgState travels as the integer position of its ChatMsgState member, so Normal is 0 and
        /// is not written.
        /// </summary>
        [ProtoMember(15)]
        public ChatMsgState msgState;

        [ProtoMember(16)]
        public int vipLevel;

        [ProtoMember(17)]
        public int SpeakZoneID;

        [ProtoMember(18)]
        public string openid;

        [ProtoMember(19)]
        public string headIconURL;

        [ProtoMember(20)]
        public int ListenZoneID;

        [ProtoMember(21)]
        public long sTime;
    }
}
