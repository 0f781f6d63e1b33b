/*
 * Wraps m_records, a list of MsgGodTreasureBroadCast; it is null on read when it was sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 众神宝藏的抽奖记录: 谁抽到了什么, 最近的在前
    /// </summary>
    [ProtoContract]
    public class MsgGodTreasureDrawRecordRsp
    {
        [ProtoMember(1)]
        public List<MsgGodTreasureBroadCast> m_records;
    }
}
