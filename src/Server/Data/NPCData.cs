/*
 * Protobuf message identifying an NPC by NPCID and ExtensionID on the map named by MapCode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class NPCData
    {
        [ProtoMember(1)]
        public int NPCID;

        [ProtoMember(2)]
        public int ExtensionID;

        [ProtoMember(3)]
        public int MapCode;
    }
}
