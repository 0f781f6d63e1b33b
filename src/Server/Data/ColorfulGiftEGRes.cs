using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ColorfulGiftEGRes
    {
        [ProtoMember(1)]
        public int Res;
    }
}
