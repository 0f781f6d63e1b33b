/*
 * Reports today's total, the level and the money, plus GetJuanXianAwardList and JuanXianDict; both
 * collections are null on receipt when they are sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiQueryJuanXianData
    {
        [ProtoMember(1)]
        public int BangHuiTodayTotalJuanXian;

        [ProtoMember(2)]
        public int BangHuiLvl;

        [ProtoMember(3)]
        public int BangHuiTotalMoney;

        [ProtoMember(4)]
        public List<int> GetJuanXianAwardList;

        [ProtoMember(5)]
        public Dictionary<int, int> JuanXianDict;
    }
}
