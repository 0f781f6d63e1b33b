/*
 * Protobuf pair of date strings, fromDate and toDate, which are kept as text and not parsed here.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class NewYearOpenTime
    {
        [ProtoMember(1)]
        public string fromDate;

        [ProtoMember(2)]
        public string toDate;
    }
}
