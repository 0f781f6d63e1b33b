/*
 * Protobuf reply with an ErrorCode at tag 1 and an int counter at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KF_Info
    {
        [ProtoMember(1)]
        public int ErrorCode;

        /// <summary>
        /// 今天已完成的深渊赏金任务次数
        /// </summary>
        [ProtoMember(2)]
        public int FinishTimes;
    }
}
