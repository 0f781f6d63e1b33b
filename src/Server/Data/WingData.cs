/*
 * Protobuf message with WingID, a Using int, StarExp, ForgeLevel and JinJieFailedNum, all on tags
 * 1 to 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class WingData
    {
        [ProtoMember(1)]
        public int WingID;

        [ProtoMember(2)]
        public int Using;

        [ProtoMember(3)]
        public int StarExp;

        [ProtoMember(4)]
        public int ForgeLevel;

        [ProtoMember(5)]
        public int JinJieFailedNum;
    }
}
