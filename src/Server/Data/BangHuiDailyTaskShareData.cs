/*
 * Records one share with its 64-bit ID and its time. ShareTime uses protobuf-net's DateTime
 * encoding, so a peer must decode that same encoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiDailyTaskShareData
    {
        [ProtoMember(1)]
        public long ShareID;

        [ProtoMember(2)]
        public DateTime ShareTime;

        /// <summary>
        /// 分享的任务和分享的人
        /// </summary>
        [ProtoMember(3)]
        public int TaskID;

        [ProtoMember(4)]
        public string RoleName;
    }
}
