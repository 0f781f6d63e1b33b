/*
 * Describes one server entry (name, address strings, port and ID, status codes, maintenance window
 * text and online count) as one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BuffServerInfo
    {
        [ProtoMember(1)]
        public string strServerName;

        [ProtoMember(2)]
        public string Forceup;

        [ProtoMember(3)]
        public string CliVersion;

        [ProtoMember(4)]
        public int mStatus;

        /// <summary>
        /// freeport is a string and nServerPort is an int; they are separate fields, and nothing
        /// here links them.
        /// </summary>
        [ProtoMember(5)]
        public string freeport;

        [ProtoMember(6)]
        public string freeip;

        [ProtoMember(7)]
        public string strURL;

        [ProtoMember(8)]
        public int nServerPort;

        [ProtoMember(9)]
        public int nServerID;

        [ProtoMember(10)]
        public string strMaintainStarTime;

        [ProtoMember(11)]
        public string strMaintainTerminalTime;

        [ProtoMember(12)]
        public string strMaintainTxt;

        [ProtoMember(13)]
        public int nOnlineNum;

        [ProtoMember(14)]
        public int nServerOrder;

        /// <summary>
        /// Both mStatus (tag 4) and nStatus (tag 15) are sent, alongside the string fields
        /// newstatus and suggeststatus.
        /// </summary>
        [ProtoMember(15)]
        public int nStatus;

        [ProtoMember(16)]
        public string newstatus;

        [ProtoMember(17)]
        public string suggeststatus;
    }
}
