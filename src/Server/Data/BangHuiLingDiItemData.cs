/*
 * Carries a single BHID under tag 1; a zero value is not written on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiLingDiItemData
    {
        [ProtoMember(1)]
        public int BHID;
    }
}
