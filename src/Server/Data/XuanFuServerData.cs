/*
 * Plain class, not a protobuf contract, that holds several lists of BuffServerInfo plus single
 * LastServer and RecommendServer picks. GetServerInfo searches the lists through the static
 * FindServerInfo, and Clear resets the lists and the picks.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public class XuanFuServerData
    {
        public BuffServerInfo LastServer;

        public List<BuffServerInfo> RecordServerInfos = new List<BuffServerInfo>();

        public List<BuffServerInfo> RecommendServerInfos = new List<BuffServerInfo>();

        public BuffServerInfo RecommendServer;

        public int ClientInfo;

        public List<BuffServerInfo> ServerInfos = new List<BuffServerInfo>();

        public List<BuffServerInfo> zhuanShuInfo;

        /// <summary>
        /// Returns null when none of the three lists holds serverID; zhuanShuInfo is never
        /// searched.
        /// </summary>
        public BuffServerInfo GetServerInfo(int serverID)
        {
            // 先找全部服务器，再找登录过的和推荐的
            BuffServerInfo info = FindServerInfo(ServerInfos, serverID);
            if (null == info)
            {
                info = FindServerInfo(RecordServerInfos, serverID);
            }

            if (null == info)
            {
                info = FindServerInfo(RecommendServerInfos, serverID);
            }

            return info;
        }

        /// <summary>
        /// Assigns new lists instead of emptying the old ones, so a list a caller took earlier
        /// keeps its entries; ClientInfo and zhuanShuInfo are left as they are.
        /// </summary>
        public void Clear()
        {
            ServerInfos = new List<BuffServerInfo>();
            RecordServerInfos = new List<BuffServerInfo>();
            RecommendServerInfos = new List<BuffServerInfo>();
            LastServer = null;
            RecommendServer = null;
        }

        /// <summary>
        /// Linear scan that returns the first entry whose nServerID matches; a null list and null
        /// entries are skipped, and the result is null when nothing matches.
        /// </summary>
        public static BuffServerInfo FindServerInfo(List<BuffServerInfo> list, int serverID)
        {
            if (null != list)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (null != list[i] && list[i].nServerID == serverID)
                    {
                        return list[i];
                    }
                }
            }

            return null;
        }
    }
}
