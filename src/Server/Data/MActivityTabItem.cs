/*
 * Protobuf description of one activity tab: the display strings Name, Background and Image, Param
 * and StringParam, a FromDate to ToDate range, Group, ActID, RedPoint, UIID and a Switch flag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MActivityTabItem
    {
        [ProtoMember(1)]
        public string Name;

        [ProtoMember(2)]
        public string Background;

        [ProtoMember(3)]
        public string Image;

        [ProtoMember(4)]
        public string Param;

        /// <summary>
        /// DateTime fields use protobuf-net's own DateTime encoding, so both ends must serialize
        /// with protobuf-net or a compatible reader.
        /// </summary>
        [ProtoMember(5)]
        public DateTime FromDate;

        [ProtoMember(6)]
        public DateTime ToDate;

        [ProtoMember(7)]
        public string StringParam;

        [ProtoMember(8)]
        public int Group;

        [ProtoMember(9)]
        public int ActID;

        [ProtoMember(10)]
        public int RedPoint;

        [ProtoMember(11)]
        public int UIID;

        [ProtoMember(12)]
        public bool Switch;
    }
}
