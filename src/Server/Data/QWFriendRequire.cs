/*
 * Protobuf request carrying a list of id strings plus IosAndroid and QWType, both sent as text.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QWFriendRequire
    {
        [ProtoMember(1)]
        public List<string> ids;

        [ProtoMember(2)]
        public string IosAndroid;

        [ProtoMember(3)]
        public string QWType;
    }
}
