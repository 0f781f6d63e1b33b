/*
 * Protobuf message with a user id string, integer sender and receiver role ids, and nRecvUserID,
 * which is a string.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QWGiveReward
    {
        [ProtoMember(1)]
        public string userID;

        [ProtoMember(2)]
        public int nSendRoleID;

        [ProtoMember(3)]
        public int nRecvRoleID;

        [ProtoMember(4)]
        public string nRecvUserID;
    }
}
