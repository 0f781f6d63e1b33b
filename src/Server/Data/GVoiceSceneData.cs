/*
 * Protobuf-net message carrying two ints, SDKGameID and SDKKey.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GVoiceSceneData
    {
        [ProtoMember(1)]
        public int SDKGameID;

        [ProtoMember(2)]
        public int SDKKey;
    }
}
