/*
 * Three int values sent together; KaoHuoEndTicks is 32-bit, unlike the long EndTicks in
 * BangHuiDaTiData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiKaoHuoData
    {
        [ProtoMember(1)]
        public int KaoHuoEndTicks;

        [ProtoMember(2)]
        public int KaoHuoRoleCnt;

        [ProtoMember(3)]
        public int KaoHuoExpRate;
    }
}
