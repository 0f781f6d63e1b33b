/*
 * Protobuf-net notification made of an int Type plus three parameters.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CommonNotifyMsg
    {
        [ProtoMember(1)]
        public int Type;

        [ProtoMember(2)]
        public string ParamStr2;

        [ProtoMember(3)]
        public string ParamStr3;

        /// <summary>
        /// Despite its name, ParamStr1 is an int, and its tag 4 puts it after ParamStr2 and
        /// ParamStr3 on the wire.
        /// </summary>
        [ProtoMember(4)]
        public int ParamStr1;
    }
}
