/*
 * Carries a single fenHongMoney amount under tag 1 as a one-field protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiPaiFenHongInfo
    {
        [ProtoMember(1)]
        public int fenHongMoney;
    }
}
