/*
 * Protobuf message holding an integer activity state plus the StartFightSecs and EndSecs timings,
 * as fields one to three.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MyBabelTowerFuBenData
    {
        [ProtoMember(1)]
        public int ActivityState;

        [ProtoMember(2)]
        public int StartFightSecs;

        [ProtoMember(3)]
        public int EndSecs;
    }
}
