using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SevenDaysActivityData2Client
    {
        /// <summary>
        /// 目标 (XinFuKuangHuanGoalVO 的 ID)
        /// </summary>
        [ProtoMember(1)]
        public int ID;

        /// <summary>
        /// 进度
        /// </summary>
        [ProtoMember(2)]
        public int Param;

        /// <summary>
        /// 0 未达到, 1 可领, 2 已领
        /// </summary>
        [ProtoMember(3)]
        public int State;
    }
}
