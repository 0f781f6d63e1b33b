/*
 * Two lists of BuffServerInfo (tags 1 and 3), a pause flag, a count and maintenance strings. Both
 * lists arrive null when they are empty, and ServerCount is sent as given, not computed from the
 * lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BuffServerListData
    {
        [ProtoMember(1)]
        public List<BuffServerInfo> ListZhuanShuData;

        [ProtoMember(2)]
        public bool IsAllPause;

        [ProtoMember(3)]
        public List<BuffServerInfo> listServerData;

        [ProtoMember(4)]
        public int ServerCount;

        [ProtoMember(5)]
        public string strMaintainTxt;

        [ProtoMember(6)]
        public string strMaintainStarTime;

        [ProtoMember(7)]
        public string strMaintainTerminalTime;
    }
}
