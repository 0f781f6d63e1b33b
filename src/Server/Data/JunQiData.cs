using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class JunQiData
    {
        [ProtoMember(1)]
        public int CurrentLifeV;

        [ProtoMember(2)]
        public int JunQiLevel;

        [ProtoMember(3)]
        public int JunQiID;

        [ProtoMember(4)]
        public string QiName;

        [ProtoMember(5)]
        public int LifeV;
    }
}
