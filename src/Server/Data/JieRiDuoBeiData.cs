/*
 * Protobuf message with the XmlStrt text, the int-to-int ShengYuNumDic and a Version number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class JieRiDuoBeiData
    {
        [ProtoMember(1)]
        public string XmlStrt;

        [ProtoMember(2)]
        public Dictionary<int, int> ShengYuNumDic;

        [ProtoMember(3)]
        public int Version;
    }
}
