/*
 * A result code plus the RequestBuyGood entry it concerns, as a nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CMD_SPR_REQUESTBUY_ADDGOOD_S2C
    {
        [ProtoMember(1)]
        public int nResult;

        [ProtoMember(2)]
        public RequestBuyGood requestBuyGood;
    }
}
