/*
 * Bundles two admire counters, a list of AdmireAdwardInfo entries, a BH name and a nested
 * RoleData4Selector message; listAwardInfo is null after reading when no entries were sent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class AdmireInfo
    {
        [ProtoMember(1)]
        public int CurAdmireCount;

        [ProtoMember(2)]
        public int MaxAdmireCount;

        [ProtoMember(3)]
        public List<AdmireAdwardInfo> listAwardInfo;

        [ProtoMember(4)]
        public string BHName;

        [ProtoMember(5)]
        public RoleData4Selector RoleData;
    }
}
