/*
 * Protobuf message carrying a platform user ID, an int lTime, strCM and strToken strings, and two
 * further strings for account details. Changing a tag number would break decoding on the other
 * end.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ServerVerifySIDData
    {
        [ProtoMember(1)]
        public string strPlatformUserID;

        [ProtoMember(2)]
        public int lTime;

        [ProtoMember(3)]
        public string strCM;

        [ProtoMember(4)]
        public string strToken;

        [ProtoMember(5)]
        public string QQ;

        [ProtoMember(6)]
        public string strAccountName;
    }
}
