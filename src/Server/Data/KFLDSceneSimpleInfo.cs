/*
 * Five protobuf fields under tags 1 to 5; takeTick is a long and the rest are ints or a string. A
 * null BangHuiName is not written and reads back as null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 领地争夺场景的信息: 领地, 夺得旗帜的战盟(没有时为空)和夺旗的时刻(毫秒), 场景里的人数和本战盟的人数
    /// </summary>
    [ProtoContract]
    public class KFLDSceneSimpleInfo
    {
        [ProtoMember(1)]
        public int LingDiID;

        [ProtoMember(2)]
        public string BangHuiName;

        [ProtoMember(3)]
        public long takeTick;

        [ProtoMember(4)]
        public int CurrentNum;

        [ProtoMember(5)]
        public int MyNum;
    }
}
