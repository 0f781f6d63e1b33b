/*
 * Protobuf message for one party record, with its five fields on tags 1 to 5. Changing a tag
 * number makes the two ends disagree on the wire format.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Tools
{
    /// <summary>
    /// 一场婚宴: 办的人(新郎)的ID, 婚宴的种类 (WeddingPartyType), 新郎新娘的名字, 已参加的人次
    /// </summary>
    [ProtoContract]
    public class MarryPartyData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int PartyType;

        [ProtoMember(3)]
        public string ManName;

        [ProtoMember(4)]
        public string WoManName;

        [ProtoMember(5)]
        public int JoinCount;
    }
}
