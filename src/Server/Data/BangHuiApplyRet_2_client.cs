/*
 * A result code plus the list of applied BH IDs; the list is null on receipt when it is sent
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiApplyRet_2_client
    {
        [ProtoMember(1)]
        public int RetCode;

        [ProtoMember(2)]
        public List<int> AppliedBHList;
    }
}
