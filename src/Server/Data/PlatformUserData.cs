/*
 * Protobuf message carrying one string, pictureLarge, as field one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class PlatformUserData
    {
        [ProtoMember(1)]
        public string pictureLarge;
    }
}
