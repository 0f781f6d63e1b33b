/*
 * Holds two static ints, Weight and bodyPack, shared by all code in the process.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Protocol
{
    [ProtoContract]
    public class RoleAttributes
    {
        public static int Weight;

        public static int bodyPack;
    }
}
