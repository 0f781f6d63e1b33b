/*
 * Protobuf result: ranked LeaguePKResultInfo rows, the AddJinBi, AddExp and AddZhanGong amounts,
 * and an overall Result code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LeaguePKResult
    {
        [ProtoMember(1)]
        public List<LeaguePKResultInfo> rankList;

        [ProtoMember(2)]
        public int AddJinBi;

        [ProtoMember(3)]
        public int AddExp;

        [ProtoMember(4)]
        public int AddZhanGong;

        [ProtoMember(5)]
        public int Result;
    }
}
