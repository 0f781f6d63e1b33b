/*
 * Pairs a Time string with a config string; neither is parsed here.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ClientConfigExchange
    {
        [ProtoMember(1)]
        public string Time;

        [ProtoMember(2)]
        public string config;
    }
}
