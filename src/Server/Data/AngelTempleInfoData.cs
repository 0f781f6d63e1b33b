/*
 * Carries a stage number, a dead flag and three float values as one protobuf-net message; the
 * floats are sent at single precision.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class AngelTempleInfoData
    {
        [ProtoMember(1)]
        public bool m_BossIsDead;

        [ProtoMember(2)]
        public float m_MillSecTime;

        [ProtoMember(3)]
        public float m_CurBossHp;

        [ProtoMember(4)]
        public float m_BossHp;

        [ProtoMember(5)]
        public int m_Stage;
    }
}
