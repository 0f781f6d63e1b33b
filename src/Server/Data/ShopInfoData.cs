/*
 * Protobuf message for one shop's settings: Id, Name, Picture, OpenVal, Cost, Style, an opening
 * window (OpenBeginTime and OpenEndTime), and refresh rules. The refresh rules are given as the
 * ints RefreshTime and RefreshCost and as the strings RefreshTimePointStr and RefreshWeekPointStr.
 * Those strings are carried as raw text and nothing here parses them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ShopInfoData
    {
        [ProtoMember(1)]
        public int Id;

        [ProtoMember(2)]
        public int OpenVal;

        [ProtoMember(3)]
        public string Name;

        [ProtoMember(4)]
        public int Cost;

        [ProtoMember(5)]
        public string Picture;

        [ProtoMember(6)]
        public int RefreshTime;

        [ProtoMember(7)]
        public int Style;

        [ProtoMember(8)]
        public int RefreshCost;

        [ProtoMember(9)]
        public string RefreshTimePointStr;

        [ProtoMember(10)]
        public string RefreshWeekPointStr;

        [ProtoMember(11)]
        public int OpenBeginTime;

        [ProtoMember(12)]
        public int OpenEndTime;
    }
}
