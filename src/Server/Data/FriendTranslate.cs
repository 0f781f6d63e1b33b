/*
 * Protobuf-net request: nOpType, the acting nRoleID, and nTargetRoleIDs, so one request can cover
 * several target roles.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 处理好友申请：nOpType 0 同意，1 拒绝
    /// </summary>
    [ProtoContract]
    public class FriendTranslate
    {
        [ProtoMember(1)]
        public int nOpType;

        [ProtoMember(2)]
        public int nRoleID;

        [ProtoMember(3)]
        public List<int> nTargetRoleIDs;
    }
}
