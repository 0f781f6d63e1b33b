// 游戏服务器的替身(stand-in for the game's servers): 区服列表. 本替身开的区(ZoneID)和设置(--zones)再列出的区
// 都在同一个端口上; 角色属于建立它的区, 登录选哪个区就进哪个区(角色列表只列这个区的角色).
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 列出的区服: 区号 -> 区名, 第一个是ZoneID; 都由本替身在同一个端口上回答
        /// </summary>
        private SortedDictionary<int, string> _Zones = new SortedDictionary<int, string>();

        /// <summary>
        /// 再列出一个区服(与ZoneID在同一个端口上)
        /// </summary>
        public void AddZone(int zoneID, string zoneName)
        {
            lock (_Lock)
            {
                _Zones[zoneID] = zoneName;
            }
        }

        private bool HasZone(int zoneID)
        {
            return _Zones.ContainsKey(zoneID);
        }

        public List<BuffServerInfo> GetZoneInfos(List<int> onlyIDs)
        {
            List<BuffServerInfo> list = new List<BuffServerInfo>();
            lock (_Lock)
            {
                foreach (KeyValuePair<int, string> zone in _Zones)
                {
                    if (null != onlyIDs && !onlyIDs.Contains(zone.Key))
                    {
                        continue;
                    }
                    BuffServerInfo info = new BuffServerInfo();
                    info.nServerID = zone.Key;
                    info.strServerName = zone.Value;
                    info.strURL = Host;
                    info.nServerPort = Port;
                    info.nServerOrder = zone.Key;
                    info.nOnlineNum = OnlineCount(zone.Key);
                    // 5/6: 畅通
                    info.mStatus = 6;
                    info.nStatus = 6;
                    info.Forceup = "0";
                    info.CliVersion = "0";
                    info.freeip = string.Empty;
                    info.freeport = string.Empty;
                    info.newstatus = "0";
                    info.suggeststatus = "0";
                    info.strMaintainTxt = string.Empty;
                    info.strMaintainStarTime = string.Empty;
                    info.strMaintainTerminalTime = string.Empty;
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 该账号有角色的区服ID, 以','分隔
        /// </summary>
        public string GetZoneIDsWithRoles(string userID)
        {
            lock (_Lock)
            {
                List<string> ids = new List<string>();
                Account account = FindAccount(userID);
                if (null != account)
                {
                    foreach (int roleID in account.RoleIDs)
                    {
                        RoleState role = GetRole(roleID);
                        if (null != role && !role.Deleted && !ids.Contains(role.Data.ZoneID.ToString()))
                        {
                            ids.Add(role.Data.ZoneID.ToString());
                        }
                    }
                }
                return string.Join(",", ids);
            }
        }

        private int OnlineCount(int zoneID)
        {
            int count = 0;
            foreach (RoleState role in _Roles.Values)
            {
                if (role.Online && role.Data.ZoneID == zoneID)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
