/*
 * Describes one hole by its index, the SOrnamentSys_OranmentInfo held in it (omitted on the wire
 * when null) and an int unlock flag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_HoleInfo
    {
        [ProtoMember(1)]
        public int nIndex;

        [ProtoMember(2)]
        public SOrnamentSys_OranmentInfo ItemInfo;

        [ProtoMember(3)]
        public int nIsUnLocked;
    }
}
