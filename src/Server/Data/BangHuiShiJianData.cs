/*
 * One event entry for a BH: a Type code, a DateTime, and generic int and string slots.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiShiJianData
    {
        [ProtoMember(1)]
        public int bhid;

        [ProtoMember(2)]
        public string StrVal1;

        [ProtoMember(3)]
        public int Type;

        [ProtoMember(4)]
        public DateTime Time;

        [ProtoMember(5)]
        public int IntVal1;

        [ProtoMember(6)]
        public int IntVal2;

        /// <summary>
        /// StrVal2 is tag 7 while StrVal1 is tag 2, so the slot names do not follow tag order.
        /// </summary>
        [ProtoMember(7)]
        public string StrVal2;

        [ProtoMember(8)]
        public int IntVal3;

        [ProtoMember(9)]
        public int IntVal4;
    }
}
