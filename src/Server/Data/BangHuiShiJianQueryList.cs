/*
 * Wraps a list of event entries; the list is null on receipt when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiShiJianQueryList
    {
        [ProtoMember(1)]
        public List<BangHuiShiJianData> ShiJianList;
    }
}
