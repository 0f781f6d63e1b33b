/*
 * Recommended and full server lists plus ClientInfo text; tag 2 is a list here but a bool in
 * BuffServerListData.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BuffServerListDataEx
    {
        [ProtoMember(1)]
        public List<BuffServerInfo> RecommendListServerData;

        [ProtoMember(2)]
        public List<BuffServerInfo> ListServerData;

        [ProtoMember(3)]
        public string ClientInfo;
    }
}
