/*
 * Carries State, role id, the next star level and experience, and IsBaoJi as int tags, decodable
 * from a byte-array slice.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCWingStarUp
    {
        [ProtoMember(1)]
        public int State;

        [ProtoMember(2)]
        public int RoleID;

        [ProtoMember(3)]
        public int NextStarLevel;

        [ProtoMember(4)]
        public int NextStarExp;

        [ProtoMember(5)]
        public int IsBaoJi;

        /// <summary>
        /// If the slice ends in the middle of a field, Merge throws, and the fields read before the
        /// cut stay set on this instance.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SCWingStarUp>(ms, this);
            }
        }
    }
}
