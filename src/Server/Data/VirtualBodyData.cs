/*
 * Protobuf contract whose fromBytes decodes count bytes of data, starting at offset, into this
 * existing instance with Serializer.Merge.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class VirtualBodyData
    {
        public void fromBytes(byte[] data, int offset, int count)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data, offset, count))
            {
                Serializer.Merge<VirtualBodyData>(ms, this);
            }
        }
    }
}
