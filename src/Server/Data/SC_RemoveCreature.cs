/*
 * Holds three lists of int ids (others, goods packs and decos) and decodes them in place from a
 * byte slice.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SC_RemoveCreature
    {
        [ProtoMember(1)]
        public List<int> otherIds;

        [ProtoMember(2)]
        public List<int> goodsPackIds;

        [ProtoMember(3)]
        public List<int> decoIds;

        /// <summary>
        /// Merge appends decoded ids to any lists already present, so reusing one instance
        /// accumulates ids from every call.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SC_RemoveCreature>(ms, this);
            }
        }
    }
}
