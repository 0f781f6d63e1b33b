/*
 * Adds surface, platform-friend and guild-relation data to the shared GData state. Every surface
 * method goes through GetSurfaceList, which resolves a role id to the leader's roleData or an
 * OtherRoles entry. Only UpdateSurfaceData creates a missing list; the other methods treat a
 * missing list as nothing to do. Platform friend roles sit in a two-level dictionary keyed by
 * platform and then openId. SetPlatServerData fills it and FindPlatServerRoleData reads it. Guild
 * relations are found by a linear scan of mBangHuiEnemyListData that falls back to NormalBangHui.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 游戏数据: 外观, 平台好友, 战盟关系等需要计算的部分
    /// </summary>
    public partial class GData
    {
        #region 外观

        /// <summary>
        /// Finds roleID's surface list, checking the leader's roleData first and then OtherRoles.
        /// It returns null for an unknown role. With create true, a known role whose list is null
        /// gets a new empty list stored on it, so later calls share that list.
        /// </summary>
        private List<SurfaceData> GetSurfaceList(int roleID, bool create)
        {
            RoleData rd = null;
            // The leader wins even if OtherRoles also holds the same id.
            if (null != roleData && roleData.RoleID == roleID)
            {
                rd = roleData;
            }
            else if (null != OtherRoles)
            {
                // TryGetValue leaves rd null when the id is absent, and the next check turns that
                // into a null result.
                OtherRoles.TryGetValue(roleID, out rd);
            }

            if (null == rd)
            {
                // Even with create true, no list is made for an unknown role.
                return null;
            }

            if (null == rd.surfaceList && create)
            {
                rd.surfaceList = new List<SurfaceData>();
            }
            // The stored list itself is returned, so callers' changes edit the role's data
            // directly.
            return rd.surfaceList;
        }

        /// <summary>
        /// 按物品DbID找角色的外观
        /// </summary>
        public SurfaceData GetSurfaceData(int roleID, long dbID)
        {
            // Lookups pass create false, so a role without surfaces yields null instead of gaining
            // an empty list.
            List<SurfaceData> list = GetSurfaceList(roleID, false);
            if (null == list)
            {
                return null;
            }
            // A linear scan by goods_dbid that returns the first match. SetSurfaceDataState and
            // RemoveSurfaceData match goodId instead.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].goods_dbid == dbID)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 更新角色的外观: 按部位和背包位置找到那一格, 没有就加一格
        /// </summary>
        public void UpdateSurfaceData(int roleID, long dbID, int categoriy, bool state, int goodId, bool keepOldGoods, int bagIndex, int forgeStar)
        {
            // create is true, so a known role always has a list after this call; only an unknown
            // roleID returns early.
            List<SurfaceData> list = GetSurfaceList(roleID, true);
            if (null == list)
            {
                return;
            }

            SurfaceData data = null;
            for (int i = 0; i < list.Count; i++)
            {
                // A slot matches by the same dbID or by the same category and bag index. So an
                // item placed where another sits updates that slot instead of adding a second one.
                // For example, slot (categoriy 3, bagIndex 0, dbID 100) and a call with dbID 200,
                // categoriy 3, bagIndex 0 update that slot.
                if (list[i].goods_dbid == dbID || (list[i].categoriy == categoriy && list[i].bagIndex == bagIndex))
                {
                    data = list[i];
                    break;
                }
            }

            if (null == data)
            {
                // The item is added before its fields are set. The list holds the same reference,
                // so the assignments below still reach the stored item.
                data = new SurfaceData();
                list.Add(data);
                data.goods_dbid = dbID;
                data.goodId = goodId;
                data.rid = roleID;
            }

            // Goods fields are overwritten when dbID is positive, or whenever keepOldGoods is
            // false. For example, dbID 0 with keepOldGoods true on a slot holding dbID 100 keeps
            // 100, while categoriy, bagIndex, state and forgeStar still change.
            if (dbID > 0 || !keepOldGoods)
            {
                data.goods_dbid = dbID;
                data.goodId = goodId;
                data.rid = roleID;
            }

            data.categoriy = categoriy;
            data.bagIndex = bagIndex;
            // state is stored as an int, 1 for true and 0 for false, matching SetSurfaceDataState.
            data.state = state ? 1 : 0;
            data.forgeStar = forgeStar;
        }

        /// <summary>
        /// 去掉角色的某个外观(按物品ID)
        /// </summary>
        public void RemoveSurfaceData(int roleID, long goodId)
        {
            // Matches goodId, not the dbID used by GetSurfaceData and UpdateSurfaceData, so every
            // surface with that item id is removed.
            List<SurfaceData> list = GetSurfaceList(roleID, false);
            if (null == list)
            {
                return;
            }
            // Walking backwards keeps the remaining indexes valid after RemoveAt. A forward loop
            // would skip the element that follows each removed one.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].goodId == goodId)
                {
                    list.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 设置外观是否显示(按物品ID)
        /// </summary>
        public void SetSurfaceDataState(int roleID, long goodId, bool state)
        {
            List<SurfaceData> list = GetSurfaceList(roleID, false);
            if (null == list)
            {
                return;
            }
            // Every surface with this goodId gets the same state. If none matches, nothing changes
            // and no entry is created.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].goodId == goodId)
                {
                    list[i].state = state ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// 用服务器发来的全部外观替换主角的外观
        /// </summary>
        public void SetWardRobeAndFacadeData(List<SurfaceData> list)
        {
            if (null != roleData)
            {
                // The received list is stored by reference, not copied, so later edits through
                // these methods change it. null becomes an empty list. Nothing happens before
                // roleData exists.
                roleData.surfaceList = (null != list) ? list : new List<SurfaceData>();
            }
        }

        #endregion 外观

        #region 平台好友

        /// <summary>
        /// 平台好友信息(按openId)
        /// </summary>
        private Dictionary<string, Msdk.PersonInfo> PlatformFriendInfos = new Dictionary<string, Msdk.PersonInfo>();

        /// <summary>
        /// 平台好友在各服务器上的角色(平台 -> openId -> 角色)
        /// </summary>
        private Dictionary<PlatformType, Dictionary<string, PlatServerRoleData>> PlatServerRoles = new Dictionary<PlatformType, Dictionary<string, PlatServerRoleData>>();

        /// <summary>
        /// Entries with a null or empty openId are ignored. A later info with the same openId
        /// replaces the earlier one.
        /// </summary>
        public void SetPlatformFriendInfo(Msdk.PersonInfo info)
        {
            if (null == info || string.IsNullOrEmpty(info.openId))
            {
                return;
            }
            PlatformFriendInfos[info.openId] = info;
        }

        public Msdk.PersonInfo GetPlatformFriendInfo(string openId)
        {
            Msdk.PersonInfo info = null;
            // null is checked first because Dictionary.TryGetValue throws on a null key. Unknown
            // ids give null.
            if (null != openId)
            {
                PlatformFriendInfos.TryGetValue(openId, out info);
            }
            return info;
        }

        /// <summary>
        /// 清空平台好友的角色数据
        /// </summary>
        public void ClearPlatFriendData()
        {
            // Clears only the per-platform role data; PlatformFriendInfos is left as it is.
            PlatServerRoles.Clear();
        }

        /// <summary>
        /// 记下一个平台好友的角色
        /// </summary>
        /// <param name="updateTick">是否记录为现在拉取的(从本地文件读出的不记录)</param>
        public void SetPlatServerData(QWUnit unit, bool updateTick)
        {
            if (null == unit || string.IsNullOrEmpty(unit.uid))
            {
                return;
            }

            // QWType为平台的编号("1", "2")
            PlatformType platform = (PlatformType)Global.SafeConvertToInt32(unit.QWType);
            Dictionary<string, PlatServerRoleData> dict = null;
            // The inner dictionary for a platform is created on first use.
            if (!PlatServerRoles.TryGetValue(platform, out dict))
            {
                dict = new Dictionary<string, PlatServerRoleData>();
                PlatServerRoles[platform] = dict;
            }

            PlatServerRoleData data = null;
            // There is one PlatServerRoleData per uid per platform, reused on later calls, so
            // repeated units for the same uid go to the same object.
            if (!dict.TryGetValue(unit.uid, out data))
            {
                data = new PlatServerRoleData();
                dict[unit.uid] = data;
            }
            // With updateTick false the tick is DateTime.MinValue, the same value
            // GetServerRoleTick returns when nothing is stored.
            data.SetData(unit, updateTick ? DateTime.Now : DateTime.MinValue);
        }

        public QWUnit GetServerRoleData(string openId, PlatformType platform, OSType os)
        {
            PlatServerRoleData data = FindPlatServerRoleData(openId, platform);
            // Null when the platform or openId is unknown; otherwise the per-OS entry of the
            // stored PlatServerRoleData.
            return (null != data) ? data.GetData(os) : null;
        }

        /// <summary>
        /// 角色数据拉取的时间, 没有时为DateTime.MinValue
        /// </summary>
        public DateTime GetServerRoleTick(string openId, PlatformType platform, OSType os)
        {
            PlatServerRoleData data = FindPlatServerRoleData(openId, platform);
            return (null != data) ? data.GetTick(os) : DateTime.MinValue;
        }

        private PlatServerRoleData FindPlatServerRoleData(string openId, PlatformType platform)
        {
            Dictionary<string, PlatServerRoleData> dict = null;
            PlatServerRoleData data = null;
            // A null openId is rejected before the inner TryGetValue, which would throw on a null
            // key. An unknown platform or openId yields null.
            if (null != openId && PlatServerRoles.TryGetValue(platform, out dict))
            {
                dict.TryGetValue(openId, out data);
            }
            return data;
        }

        public Dictionary<PlatformType, Dictionary<string, PlatServerRoleData>>.Enumerator GetPlatServerRoleDataEnum()
        {
            // Returns a live struct enumerator over the outer dictionary. The caller must finish
            // with it before any SetPlatServerData that adds an entry, or before
            // ClearPlatFriendData, or MoveNext throws.
            return PlatServerRoles.GetEnumerator();
        }

        /// <summary>
        /// On false, the out enumerator is default and must not be used. On true, it walks that
        /// platform's openId entries under the same rule against changes during iteration.
        /// </summary>
        public bool TryGetPlatEnumerator(PlatformType platform, out Dictionary<string, PlatServerRoleData>.Enumerator enumerator)
        {
            Dictionary<string, PlatServerRoleData> dict = null;
            if (PlatServerRoles.TryGetValue(platform, out dict))
            {
                enumerator = dict.GetEnumerator();
                return true;
            }
            enumerator = default(Dictionary<string, PlatServerRoleData>.Enumerator);
            return false;
        }

        #endregion 平台好友

        #region 战盟关系

        /// <summary>
        /// 是否显示敌对战盟的标记(主角有战盟时)
        /// </summary>
        public bool CanShowBaoHuiEmemyFlag()
        {
            // True only when the leader's Faction is above 0 and both the enemy list object and
            // its inner list exist. An empty inner list still returns true.
            return null != roleData && roleData.Faction > 0 && null != mBangHuiEnemyListData && null != mBangHuiEnemyListData.listBangHuiEnemyData;
        }

        /// <summary>
        /// 本战盟与某战盟的关系
        /// </summary>
        public BangHuiRelationShip GetBangHuiRelationShip(int bhid, int zoneID)
        {
            // Matches both guild id and zone id, so the same bhid in another zone counts as a
            // different guild.
            if (null != mBangHuiEnemyListData && null != mBangHuiEnemyListData.listBangHuiEnemyData)
            {
                List<BangHuiEnemyData> list = mBangHuiEnemyListData.listBangHuiEnemyData;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].nEnemyBHID == bhid && list[i].nZoneID == zoneID)
                    {
                        // The first match wins, and later duplicates are never read.
                        return list[i].RelationShip;
                    }
                }
            }
            // Also returned when the enemy data is missing, so no data reads as a normal relation.
            return BangHuiRelationShip.NormalBangHui;
        }

        public bool IsBangHuiEnemy(int bhid, int zoneID)
        {
            // Ids of 0 or below are never enemies, and the list is not scanned for them.
            if (bhid <= 0)
            {
                return false;
            }
            BangHuiRelationShip relation = GetBangHuiRelationShip(bhid, zoneID);
            // Only BangHui_Enemy and BangHuiHostile count; BangHuiAllied, BangHuiWarApply and the
            // rest do not.
            return relation == BangHuiRelationShip.BangHui_Enemy || relation == BangHuiRelationShip.BangHuiHostile;
        }

        public void ClearBangHuiRelationData()
        {
            // Clears enemy, league and position data together. CanShowBaoHuiEmemyFlag then returns
            // false until enemy data is set again.
            mBangHuiEnemyListData = null;
            mBangHuiLeagueData = null;
            BangHuiZhiWeiData = null;
        }

        #endregion 战盟关系

        #region 活动

        /// <summary>
        /// 节日活动的开放时间(活动类型 -> 时间), 由服务器的活动列表填入
        /// </summary>
        public Dictionary<int, NewYearOpenTime> NewYearOpenTimes = new Dictionary<int, NewYearOpenTime>();

        public NewYearOpenTime GetOpenTime(int activityType)
        {
            NewYearOpenTime openTime = null;
            // Unknown activity types give null, so callers must check the result before use.
            NewYearOpenTimes.TryGetValue(activityType, out openTime);
            return openTime;
        }

        /// <summary>
        /// 清除"不再提示"的消息框记录
        /// </summary>
        public void ClearMsgLock()
        {
            // Resets every MessageBoxIsHint entry to 0 in place; the array's length is not
            // changed.
            for (int i = 0; i < Super.MessageBoxIsHint.Length; i++)
            {
                Super.MessageBoxIsHint[i] = 0;
            }
        }

        #endregion 活动
    }
}
