/*
 * Protobuf message for one JingJi challenge record; the ProtoMember tags 1 to 3 identify the
 * fields on the wire, so renumbering them breaks decoding of existing data.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class JingJiChallengeInfoData
    {
        /// <summary>
        /// 对手的名字
        /// </summary>
        [ProtoMember(1)]
        public string roleName;

        /// <summary>
        /// 自己赢了(1)或输了(0)
        /// </summary>
        [ProtoMember(2)]
        public int isWin;

        /// <summary>
        /// 这一战以后自己的名次
        /// </summary>
        [ProtoMember(3)]
        public int ranking;
    }
}
