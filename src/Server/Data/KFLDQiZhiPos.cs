/*
 * Protobuf triple of Id plus integer PosX and PosY coordinates; each reads back as zero when it is
 * absent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 领地争夺场景里旗帜的位置
    /// </summary>
    [ProtoContract]
    public class KFLDQiZhiPos
    {
        [ProtoMember(1)]
        public int Id;

        [ProtoMember(2)]
        public int PosX;

        [ProtoMember(3)]
        public int PosY;
    }
}
