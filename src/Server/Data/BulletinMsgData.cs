/*
 * Bulletin text with a string MsgID and an int MsgType, in one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BulletinMsgData
    {
        [ProtoMember(1)]
        public string BulletinText;

        [ProtoMember(2)]
        public string MsgID;

        [ProtoMember(3)]
        public int MsgType;
    }
}
