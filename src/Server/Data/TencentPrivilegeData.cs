/*
 * Protobuf message of seven fields: five ints, including nRoleID, and two strings, strUserID and
 * strPicURL. Tags 1 to 7 follow the declaration order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class TencentPrivilegeData
    {
        [ProtoMember(1)]
        public int nIOSAndroid;

        [ProtoMember(2)]
        public int nQWType;

        [ProtoMember(3)]
        public int nQQVip;

        [ProtoMember(4)]
        public int nRoleID;

        [ProtoMember(5)]
        public string strUserID;

        [ProtoMember(6)]
        public string strPicURL;

        [ProtoMember(7)]
        public int TencentVedioVip;
    }
}
