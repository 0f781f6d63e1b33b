/*
 * Protobuf wrapper carrying a list of QWUnit friend entries as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QWFriendData
    {
        [ProtoMember(1)]
        public List<QWUnit> friends;
    }
}
