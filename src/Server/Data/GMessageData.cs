/*
 * Protobuf-net contract with no members; it serializes as an empty message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GMessageData
    {
    }
}
