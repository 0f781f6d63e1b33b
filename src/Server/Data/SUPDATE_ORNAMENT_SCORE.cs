/*
 * Carries only a 64-bit ornament score under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SUPDATE_ORNAMENT_SCORE
    {
        [ProtoMember(1)]
        public long nOrnamentScore;
    }
}
