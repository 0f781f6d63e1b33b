using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 缤纷活动的特权首领: 积分到 LimitValue 时可以去地图 MapCode 挑战首领 MonsterID
    /// </summary>
    [ProtoContract]
    public class ColorfulBossTable
    {
        [ProtoMember(1)]
        public int MonsterID;

        [ProtoMember(2)]
        public int MapCode;

        [ProtoMember(3)]
        public int LimitValue;
    }
}
