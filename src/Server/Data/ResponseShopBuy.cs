/*
 * Protobuf reply to a shop purchase, carrying a result code, the shop tab id and a strCustom
 * string.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResponseShopBuy
    {
        [ProtoMember(1)]
        public int nResult;

        [ProtoMember(2)]
        public int nShopTabID;

        [ProtoMember(3)]
        public string strCustom;
    }
}
