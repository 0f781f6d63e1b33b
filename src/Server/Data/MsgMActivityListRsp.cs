/*
 * Protobuf response message whose single field, tag one, is a list of MActivityTabItem entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgMActivityListRsp
    {
        [ProtoMember(1)]
        public List<MActivityTabItem> m_list;
    }
}
