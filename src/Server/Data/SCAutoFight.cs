/*
 * Four int fields under tags 1–4 that can be filled in place from part of a received byte buffer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCAutoFight
    {
        [ProtoMember(1)]
        public int State;

        [ProtoMember(2)]
        public int RoleID;

        [ProtoMember(3)]
        public int FightType;

        [ProtoMember(4)]
        public int Tag;

        /// <summary>
        /// Merges rather than replaces: a field whose tag is missing from the slice keeps its
        /// current value.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SCAutoFight>(ms, this);
            }
        }
    }
}
