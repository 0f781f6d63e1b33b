using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 一个支线任务的进度
    /// </summary>
    [ProtoContract]
    public class ZhiXianTaskData
    {
        [ProtoMember(1)]
        public int TaskId;

        /// <summary>
        /// 0 进行中，其余为已完成可领奖
        /// </summary>
        [ProtoMember(2)]
        public int Status;

        /// <summary>
        /// 任务的进度（与 ZhiXianVO.NeedValue 比较）
        /// </summary>
        [ProtoMember(3)]
        public int Value;
    }
}
