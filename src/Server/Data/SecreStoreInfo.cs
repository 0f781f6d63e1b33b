/*
 * Protobuf message with four ints (state, errorCode, currStage and isOpen) and a long milTime on
 * tags 1 to 5. The tag numbers, not the field order, fix how it is encoded.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SecreStoreInfo
    {
        [ProtoMember(1)]
        public int state;

        [ProtoMember(2)]
        public int errorCode;

        [ProtoMember(3)]
        public int currStage;

        [ProtoMember(4)]
        public int isOpen;

        /// <summary>
        /// 神秘商店还开着的毫秒数
        /// </summary>
        [ProtoMember(5)]
        public long milTime;
    }
}
