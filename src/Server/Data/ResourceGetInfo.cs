/*
 * Protobuf description of one resource option: its type, name and leftCount, a long JinBi cost and
 * an int ZuanShi cost, and two string lists, awardJinBi and awardZuanShi.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResourceGetInfo
    {
        [ProtoMember(1)]
        public int type;

        [ProtoMember(2)]
        public string resName;

        [ProtoMember(3)]
        public int leftCount;

        [ProtoMember(4)]
        public long needJinBi;

        [ProtoMember(5)]
        public int needZuanShi;

        [ProtoMember(6)]
        public List<string> awardJinBi;

        [ProtoMember(7)]
        public List<string> awardZuanShi;
    }
}
