/*
 * Protobuf pair of an integer property id and its value, stored as a double so fractional values
 * are kept.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 随机出的一条属性（时装附灵等）：属性ID与数值
    /// </summary>
    [ProtoContract]
    public class RandomOutProp
    {
        [ProtoMember(1)]
        public int PropID;

        [ProtoMember(2)]
        public double PropValue;
    }
}
