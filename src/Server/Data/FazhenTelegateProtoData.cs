/*
 * Serialized as an element of FazhenMapProtoData.listTelegate, and its two fields keep proto tags
 * 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 罗兰法阵的一个传送点：传送点编号与通往的地图
    /// </summary>
    [ProtoContract]
    public class FazhenTelegateProtoData
    {
        [ProtoMember(1)]
        public int gateId;

        [ProtoMember(2)]
        public int destMapCode;
    }
}
