/*
 * Protobuf reply giving an activity m_id with its m_beginDate and m_endDate as DateTime values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgMActivityDateRsp
    {
        [ProtoMember(1)]
        public int m_id;

        [ProtoMember(2)]
        public DateTime m_beginDate;

        [ProtoMember(3)]
        public DateTime m_endDate;
    }
}
