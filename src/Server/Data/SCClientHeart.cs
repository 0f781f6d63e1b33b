/*
 * Carries a role id, a 64-bit RandToken and an int Ticks, and can decode itself from a slice of a
 * byte buffer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCClientHeart
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public long RandToken;

        [ProtoMember(3)]
        public int Ticks;

        /// <summary>
        /// Reads only count bytes starting at offset; a range past the array's end throws before
        /// any field is set.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SCClientHeart>(ms, this);
            }
        }
    }
}
