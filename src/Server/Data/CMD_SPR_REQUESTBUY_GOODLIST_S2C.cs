/*
 * An error code and a list of RequestBuyGood entries; the list is null on receipt when it is
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CMD_SPR_REQUESTBUY_GOODLIST_S2C
    {
        [ProtoMember(1)]
        public int nError;

        /// <summary>
        /// 大家的求购
        /// </summary>
        [ProtoMember(2)]
        public List<RequestBuyGood> requestBuyGoodList;
    }
}
