using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KuaFuZhanPaiHangBangData
    {
        [ProtoMember(1)]
        public Dictionary<int, PlayDatas> AllData = new Dictionary<int, PlayDatas>();
    }
}
