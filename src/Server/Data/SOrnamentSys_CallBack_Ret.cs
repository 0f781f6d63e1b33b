/*
 * Answers with an error code, the returned goods as OramentRetGoods entries and the resulting
 * ornament powder value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_CallBack_Ret
    {
        [ProtoMember(1)]
        public int nErrCode;

        [ProtoMember(2)]
        public List<OramentRetGoods> listRetGoods;

        [ProtoMember(3)]
        public int nOrnamentPowderValue;
    }
}
