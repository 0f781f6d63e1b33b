/*
 * Protobuf message with twelve fields: nine ints (id, state, buyTimes, remainTime, yeqian,
 * wupinID, goumaicishu, tiaojiancanshu and huobi), the strings zhekou and miaoshu, and jiage.
 * zhekou travels as text, and jiage is the only float.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ZhiGouHuoDongData
    {
        [ProtoMember(1)]
        public int id;

        [ProtoMember(2)]
        public int state;

        [ProtoMember(3)]
        public int buyTimes;

        [ProtoMember(4)]
        public int remainTime;

        [ProtoMember(5)]
        public int yeqian;

        [ProtoMember(6)]
        public int wupinID;

        [ProtoMember(7)]
        public string zhekou;

        [ProtoMember(8)]
        public int goumaicishu;

        [ProtoMember(9)]
        public int tiaojiancanshu;

        [ProtoMember(10)]
        public float jiage;

        [ProtoMember(11)]
        public int huobi;

        [ProtoMember(12)]
        public string miaoshu;
    }
}
