/*
 * Protobuf reply: ErrorCode at tag 1, then FireLevel and XunBaoJiFen; all three are ints and read
 * back as zero when unset.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MoHunFireLogicData
    {
        [ProtoMember(1)]
        public int ErrorCode;

        /// <summary>
        /// 点燃到的等级
        /// </summary>
        [ProtoMember(2)]
        public int FireLevel;

        /// <summary>
        /// 剩下的寻宝积分
        /// </summary>
        [ProtoMember(3)]
        public int XunBaoJiFen;
    }
}
