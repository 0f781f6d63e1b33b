using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 搜索或推荐到的角色 (ONEKEYFINDFRIEND 的回复), 每人一条 FriendData (还没有 DbID)
    /// </summary>
    [ProtoContract]
    public class SearchFriendData
    {
        [ProtoMember(1)]
        public List<FriendData> FriendDataList;
    }
}
