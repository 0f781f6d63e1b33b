/*
 * Protobuf-net row for one activity entry: a ButtonType, a StartTime to EndTime window, a JiHuoIDs
 * int-to-int map, LimitType and UILink ints, and two string lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ColorfulActivityTable
    {
        [ProtoMember(1)]
        public int ButtonType;

        [ProtoMember(2)]
        public DateTime StartTime;

        [ProtoMember(3)]
        public DateTime EndTime;

        /// <summary>
        /// Protobuf-net writes nothing for a null or empty collection, so on receipt this map and
        /// both lists come back null and need a null check.
        /// </summary>
        [ProtoMember(4)]
        public Dictionary<int, int> JiHuoIDs;

        [ProtoMember(5)]
        public int LimitType;

        [ProtoMember(6)]
        public List<string> HuoDongTuBiaos;

        [ProtoMember(7)]
        public int UILink;

        [ProtoMember(8)]
        public List<string> HuoDongTips;
    }
}
