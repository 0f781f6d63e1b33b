/*
 * Four int fields (role, npc, task and state) that decode in place from a byte-buffer slice.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCCompTask
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int npcID;

        [ProtoMember(3)]
        public int taskID;

        [ProtoMember(4)]
        public int state;

        /// <summary>
        /// One instance can be reused across messages, but a field absent from a later message
        /// keeps the earlier message's value.
        /// </summary>
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<SCCompTask>(ms, this);
            }
        }
    }
}
