/*
 * Carries State, the new map instance and code, a role id, TeleportID and the target X, Y and
 * direction as eight int tags, decodable from a byte slice.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMapChange
    {
        [ProtoMember(1)]
        public int State;

        [ProtoMember(2)]
        public int NewMapInstID;

        [ProtoMember(3)]
        public int NewMapCode;

        [ProtoMember(4)]
        public int RoleID;

        [ProtoMember(5)]
        public int TeleportID;

        [ProtoMember(6)]
        public int ToNewMapX;

        [ProtoMember(7)]
        public int ToNewMapY;

        [ProtoMember(8)]
        public int ToNewDiection;

        /// <summary>
        /// A sender omits fields whose value is zero, so after Merge such a field keeps whatever
        /// this instance held before; a reused object, for example, keeps an old ToNewMapX.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SCMapChange>(ms, this);
            }
        }
    }
}
