/*
 * Protobuf snapshot for one LingDiID: the holding BangHuiName, ServerID and RoleName, CurrentNum
 * against MinNum, and takeTick.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFLDFightInfo
    {
        [ProtoMember(1)]
        public int LingDiID;

        [ProtoMember(2)]
        public string BangHuiName;

        [ProtoMember(3)]
        public int ServerID;

        [ProtoMember(4)]
        public string RoleName;

        [ProtoMember(5)]
        public int CurrentNum;

        [ProtoMember(6)]
        public int MinNum;

        /// <summary>
        /// takeTick is a long, unlike the int fields around it.
        /// </summary>
        [ProtoMember(7)]
        public long takeTick;
    }
}
