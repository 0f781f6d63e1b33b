/*
 * Holds a role id, X and Y coordinates and Num as int tags, and decodes them in place from a
 * byte-array slice.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCFindMonster
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int X;

        [ProtoMember(3)]
        public int Y;

        [ProtoMember(4)]
        public int Num;

        /// <summary>
        /// With a count of zero the stream is empty, so Merge sets nothing and every field keeps
        /// its prior value.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SCFindMonster>(ms, this);
            }
        }
    }
}
