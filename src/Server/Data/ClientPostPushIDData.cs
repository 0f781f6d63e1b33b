/*
 * A push ID string with a 64-bit lTime and a strMD5 string, sent together.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ClientPostPushIDData
    {
        [ProtoMember(1)]
        public string strPushID;

        [ProtoMember(2)]
        public long lTime;

        [ProtoMember(3)]
        public string strMD5;
    }
}
