/*
 * Derives weapon stance, default weapon, guild label, team flag, active title, city-lord status
 * and ShenQi goods from a role's RoleData. The central path is GetWeaponState, which tries four
 * sources in turn: equipped fashion weapons tied to active surface entries, then awakening weapons
 * from the GHA stage and skin parameters, then ordinary worn gear filtered through CanCoexist, and
 * finally the per-occupation default from GetDefaultWeaponData. The class's one static field,
 * DefaultWeapons, is a cache filled on the first request for each occupation.
 * GetRoleCommonUseIntParams and IsTeamate read the global Global.Data rather than a passed role.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;

namespace AldaRix.GameEngine.GameCore
{
    public static class RoleDataHelper
    {
        /// <summary>
        /// Cache of synthetic default weapons keyed by occupation. GetDefaultWeaponData fills it
        /// lazily and nothing in this class removes entries, so the first result for an occupation
        /// is reused for the life of the process, even one with no GoodsID set.
        /// </summary>
        private static Dictionary<int, GoodsData> DefaultWeapons = new Dictionary<int, GoodsData>();

        /// <summary>
        /// Looks up the role's ShenQi level, which is 0 when the parameter is absent, and finds the
        /// DaTianShiLevelUp row whose Occupation and Level both match. It returns that row's
        /// GoodsOne and GoodsTwo IDs, or null when the parameter dictionary, the XML, its node list
        /// or a matching row is missing.
        /// </summary>
        public static List<int> GetShenQiData(RoleData roleData)
        {
            if (roleData.RoleCommonUseIntPamams == null)
            {
                return null;
            }

            int sLevel = 0;
            if (roleData.RoleCommonUseIntPamams.ContainsKey((int)RoleCommonUseIntParamsIndexs.ShenQiDengJI))
            {
                sLevel = roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.ShenQiDengJI];
            }

            XmlNodeData dt = null;
            XmlNodeData _dt = XmlDataManager.GetXmlData("Config/ShenQi/DaTianShiLevelUp.xml");
            if (_dt == null)
            {
                return null;
            }
            if (_dt.NodeList == null)
            {
                return null;
            }
            // The loop does not stop on a match, so if the XML holds duplicate rows for one
            // occupation and level, the last one wins.
            for (int i = 0; i < _dt.NodeList.Count; i++)
            {
                int tar_occup = _dt.NodeList[i].GetInt("Occupation");
                int tar_level = _dt.NodeList[i].GetInt("Level");
                if (roleData.Occupation == tar_occup && tar_level == sLevel)
                {
                    dt = _dt.NodeList[i];
                }
            }
            if (dt == null)
            {
                return null;
            }
            int one = dt.GetInt("GoodsOne");
            int two = dt.GetInt("GoodsTwo");

            List<int> idList = new List<int>();

            // Equal IDs collapse to one entry: GoodsOne 5001 and GoodsTwo 5001 give [5001], while
            // 5001 and 5002 give [5001, 5002].
            if (one == two)
            {
                idList.Add(one);
            }
            else
            {
                idList.Add(one);
                idList.Add(two);
            }

            return idList;
        }
        /// <summary>
        /// Returns true as soon as one worn item (Using &gt; 0) has a config entry with a category
        /// from 11 up to but not including 33, a HandType above -1 and a positive ActionType. Items
        /// with no config entry are skipped rather than failing the check.
        /// </summary>
        public static bool HasWeaponEquiped(RoleData roleData)
        {
            if (roleData.GoodsDataList == null)
            {
                return false;
            }

            List<GoodsData> dataList = roleData.GoodsDataList;
            for (int i = 0; i < dataList.Count; ++i)
            {
                if (dataList[i].Using <= 0)
                {
                    continue;
                }

                GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(dataList[i].GoodsID);
                if (vo == null)
                {
                    continue;
                }

                if (vo.Categoriy < 11 || vo.Categoriy >= 33 || vo.HandType <= -1 || vo.ActionType<=0)
                {
                    continue;
                }

                if (dataList[i].Using > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public static WeaponStates GetWeaponState(RoleData roleData)
        {
            // No stance yet: the equipped-goods and default-weapon passes below run while states is None.
            WeaponStates states = WeaponStates.None;
            // Holds the fashion weapons currently shown through active surface entries. The
            // ordinary-gear pass also passes this list to CanCoexist, so these weapons can veto
            // worn gear that shares their bag slot or that Super.CanCoexist rejects.
            List<GoodsData> curData = new List<GoodsData>();
            if (roleData.surfaceList != null && roleData.GoodsDataList != null)
            {
                for (int i = 0; i < roleData.surfaceList.Count; i++)
                {
                    // Only surface entries with a positive state and goods id count. Each one is
                    // matched against worn goods by GoodsData.Id, so an item is added once for
                    // every surface entry that points at it.
                    if (roleData.surfaceList[i].state <= 0 || roleData.surfaceList[i].goods_dbid <= 0)
                    {
                        continue;
                    }
                    for (int j = 0; j < roleData.GoodsDataList.Count; j++)
                    {
                        if (roleData.GoodsDataList[j] == null || roleData.GoodsDataList[j].Using <= 0)
                        {
                            continue;
                        }
                        GoodVO gv = ConfigVO<GoodVO>.Instance.GetData(roleData.GoodsDataList[j].GoodsID);
                        if (gv == null)
                        {
                            continue;
                        }
                        if (!GoodsManager.IsFashionWeapon(gv))
                        {
                            continue;
                        }
                        if (roleData.surfaceList[i].goods_dbid == roleData.GoodsDataList[j].Id && roleData.surfaceList[i].state > 0)
                        {
                            curData.Add(roleData.GoodsDataList[j]);
                        }
                    }
                }
                // Takes the stance from the first fashion weapon that is not an accessory. A D
                // that follows an earlier D becomes SD, and any stance other than D stops the scan
                // at once.
                for (int i = 0; i < curData.Count; ++i)
                {
                    GoodVO tmv = ConfigVO<GoodVO>.Instance.GetData(curData[i].GoodsID);

                    int vo_type = tmv.Categoriy;
                    // When the goods is also an outfit, the outfit's category decides whether it
                    // counts as an accessory to skip. The stance itself still comes from the
                    // goods' ActionType.
                    OutFitVO fashion = OutFitVO.GetOutFitVOByGoodID(tmv.ID);
                    if (fashion != null)
                    {
                        vo_type = fashion.Categoriy;
                    }
                    switch (vo_type)
                    {
                        case (int)GoodCategory.Ring:
                        case (int)GoodCategory.WZFabao:
                        case (int)GoodCategory.Talisman:
                        case (int)GoodCategory.JFTrump:
                            continue;
                    }

                    WeaponStates _state = (WeaponStates)tmv.ActionType;
                    if (i > 0 && _state == WeaponStates.D && states == WeaponStates.D)
                    {
                        states = WeaponStates.SD;
                        break;
                    }
                    else
                    {
                        states = _state;
                        if (states != WeaponStates.D)
                        {
                            break;
                        }
                    }
                }
            }

            //幻兵器
            GHAStageType stageType = GHAStageType.None;
            // The GHA stage and skin index default to None and 0 when their parameters are absent.
            if (roleData.RoleCommonUseIntPamams.ContainsKey((int)RoleCommonUseIntParamsIndexs.GHAStageType))
            {
                stageType = (GHAStageType)roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.GHAStageType];
            }

            int skinID = 0;
            if (roleData.RoleCommonUseIntPamams.ContainsKey((int)RoleCommonUseIntParamsIndexs.GHASkinIndex))
            {
                skinID = roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.GHASkinIndex];
            }

            // Awakening weapons override the fashion result: a stance other than D replaces it.
            // Unlike the fashion loop there is no i > 0 condition, so a D here combines with a D
            // already held from the fashion pass into SD. Example: the fashion pass ends on D and
            // the first awakening weapon is D, giving SD.
            List<GoodsData> jueXingWeaponGoodsDataList = ShenGeJueXingManager.GetJueXingWeaponGoodsDataList(skinID, stageType, (Occupation)roleData.Occupation);
            if (jueXingWeaponGoodsDataList.Count > 0)
            {
                for (int i = 0; i < jueXingWeaponGoodsDataList.Count; ++i)
                {
                    GoodVO tmv = ConfigVO<GoodVO>.Instance.GetData(jueXingWeaponGoodsDataList[i].GoodsID);
                    if (tmv == null)
                    {
                        continue;
                    }

                    int vo_type = tmv.Categoriy;                   
                    switch (vo_type)
                    {
                        case (int)GoodCategory.Ring:
                        case (int)GoodCategory.WZFabao:
                        case (int)GoodCategory.Talisman:
                        case (int)GoodCategory.JFTrump:
                            continue;
                    }

                    WeaponStates _state = (WeaponStates)tmv.ActionType;
                    // Entries with a None stance are skipped so they cannot clear a stance the
                    // fashion pass already found.
                    if (_state == WeaponStates.None)
                    {
                        continue;
                    }
                    if (_state == WeaponStates.D && states == WeaponStates.D)
                    {
                        states = WeaponStates.SD;
                        break;
                    }
                    else
                    {
                        states = _state;
                        if (states != WeaponStates.D)
                        {
                            break;
                        }
                    }
                }
            }

            // Ordinary worn gear is consulted only when neither earlier pass produced a stance.
            // This loop returns directly: the first weapon with a stance other than D wins
            // outright, a second D weapon returns SD, and a lone D is kept, which also skips the
            // default-weapon fallback.
            if (states == WeaponStates.None && roleData.GoodsDataList != null)
            {
                for (int i = 0; i < roleData.GoodsDataList.Count; ++i)
                {
                    if (roleData.GoodsDataList[i] == null || roleData.GoodsDataList[i].Using <= 0)
                    {
                        continue;
                    }
                    GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(roleData.GoodsDataList[i].GoodsID);
                    if (vo == null)
                    {
                        continue;
                    }
                    int type = vo.Categoriy;
                    // Only categories 11 through 24 count here, minus the four accessory
                    // categories. This is narrower than the window of 11 up to 33 used by
                    // HasWeaponEquiped.
                    if (type < 11 || type > 24 || type == (int)GoodCategory.Ring || type == (int)GoodCategory.WZFabao || type == (int)GoodCategory.Talisman || type == (int)GoodCategory.JFTrump)
                    {
                        continue;
                    }
                    // Gear that clashes with a displayed fashion weapon is ignored. For example, a
                    // fashion weapon in bag slot 1 hides the real weapon in slot 1.
                    if (!CanCoexist(vo.ActionType, vo.HandType, curData, roleData.GoodsDataList[i].BagIndex))
                    {
                        continue;
                    }
                    if(vo.ActionType == -1)
                    {
                        continue;
                    }
                    WeaponStates _state = (WeaponStates)vo.ActionType;
                    if (_state != WeaponStates.D)
                    {
                        return _state;
                    }
                    else if (states == WeaponStates.D)
                    {
                        return WeaponStates.SD;
                    }
                    else
                    {
                        states = _state;
                    }
                }
            }

            //无装备武器，用缺省武器
            if (states == WeaponStates.None)
            {
                // Used only when nothing else produced a stance. It accepts categories 11 to 24
                // except Ring, and an ActionType of -1 leaves the stance None.
                GoodsData defaultWeapon = GetDefaultWeaponData(roleData.Occupation);
                if (defaultWeapon != null)
                {
                    GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(defaultWeapon.GoodsID);
                    if (vo == null)
                    {
                        return states;
                    }

                    int type = vo.Categoriy;
                    if (type < 11 || type > 24 || type == (int)GoodCategory.Ring)
                    {
                        return states;
                    }
                    if(vo.ActionType == -1)
                    {
                        return states;
                    }
                    states = (WeaponStates)vo.ActionType;
                }
            }

            return states;
        }

        /// <summary>
        /// Builds a worn item (Using 1) in bag slot 1 whose GoodsID is read from the
        /// comma-separated MoRenWuQi system parameter at the occupation's index, so occupation 2
        /// reads the third value. If the parameter is missing or too short, GoodsID keeps its
        /// default and that object is still cached.
        /// </summary>
        public static GoodsData GetDefaultWeaponData(int occupation)
        {
            GoodsData data;
            if (DefaultWeapons.TryGetValue(occupation, out data))
            {
                return data;
            }

            data = new GoodsData();
            data.Using = 1;
            data.BagIndex = 1;

            int[] defaultWeaponIDs = ConfigSystemParam.GetSystemParamIntArrayByName("MoRenWuQi", ',');
            if (defaultWeaponIDs != null && defaultWeaponIDs.Length > occupation)
            {
                data.GoodsID = defaultWeaponIDs[occupation];
            }

            DefaultWeapons.Add(occupation, data);
            return data;
        }

        /// <summary>
        /// 判断能不能兼容
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="handType"></param>
        /// <param name="fashionList"></param>
        /// <returns></returns>
        public static bool CanCoexist(int actionType, int handType, List<GoodsData> fashionList, int bagIndex)
        {
            // Returns false if any fashion item shares bag slot 0 or 1 with the candidate, or if
            // Super.CanCoexist rejects the pairing. A null or empty list always allows
            // coexistence. Example: a candidate with bagIndex 1 against a fashion item with
            // BagIndex 1 is rejected whatever Super.CanCoexist says; for other bag indices only
            // Super.CanCoexist decides.
            if (fashionList != null && fashionList.Count > 0)
            {
                for (int i = 0; i < fashionList.Count; ++i)
                {
                    bool flag = Super.CanCoexist(actionType, handType, fashionList[i]);
                    if (bagIndex == 1 && fashionList[i].BagIndex == 1)
                    {
                        return false;
                    }
                    if (bagIndex == 0 && fashionList[i].BagIndex == 0)
                    {
                        return false;
                    }
                    if (!flag)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取角色显示名
        /// </summary>
        /// <param name="roleData"></param>
        /// <returns></returns>
        public static string GetRoleDisplayName(RoleData roleData)
        {
            // ZoneID 0 returns the stored name unchanged; any other zone passes it through
            // TMTools.GetString.
            if (roleData.ZoneID == 0)
            {
                return roleData.RoleName;
            }
            return TMTools.GetString(roleData.RoleName);
        }

        /// <summary>
        /// 获取角色的帮会名
        /// </summary>
        public static string GetBangHuiName(RoleData roleData)
        {
            // Positions 1 to 3 append a localized "•" separator and the position title from
            // Global.GetBHZhiWu. For example, BHZhiWu 2 gives the name, the separator and the
            // title for position 2. Other values, including 0, show the bare guild name.
            string bhName = roleData.BHZhiWu > 0 && roleData.BHZhiWu < 4 ? TMTools.GetString(roleData.BHName, Global.GetLang("•"), Global.GetBHZhiWu(roleData.BHZhiWu)) : roleData.BHName;
            return bhName;
        }

        /// <summary>
        /// 获取队长标记
        /// </summary>
        public static FlagsTypes GetTeamFlag(RoleData roleData)
        {
            // A TeamID of 0 or below means no team, whatever TeamLeaderRoleID holds.
            if (roleData.TeamID <= 0)
            {
                return FlagsTypes.TeamNone;
            }
            if (roleData.TeamLeaderRoleID == roleData.RoleID)
            {
                return FlagsTypes.TeamLeader;
            }
            return FlagsTypes.TeamMember;
        }

        /// <summary>
        /// 获取称号
        /// </summary>
        /// <param name="roleData"></param>
        public static int GetAchievementID(RoleData roleData)
        {
            if (roleData.TitleDatas == null || roleData.TitleDatas.Count <= 0)
            {
                return -1;
            }
            // The first title with a nonzero IsUse wins. A result of -1 means there is no title
            // list or no active title.
            for (int i = 0; i < roleData.TitleDatas.Count; i++)
            {
                TitleData title = roleData.TitleDatas[i];
                if (title.IsUse != 0)
                {
                    return title.ID;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取是不是城主
        /// </summary>
        /// <param name="roleData"></param>
        public static bool IsCityLord(RoleData roleData)
        {
            if (roleData.BangHuiLingDiItemsDict == null)
            {
                return false;
            }

            BangHuiLingDiItemData shixin_info;
            // City lordship needs a non-null ShiXin entry in the territory dictionary, a faction
            // (Faction > 0) and the Huizhang position. A missing dictionary or entry gives false.
            if (!roleData.BangHuiLingDiItemsDict.TryGetValue((int)LingDiItemIDs.ShiXin, out shixin_info))
            {
                return false;
            }
            if (shixin_info == null)
            {
                return false;
            }
            return roleData.Faction > 0 && roleData.BHZhiWu == (int)AuthorityType.Huizhang;
        }

        /// <summary>
        /// Reads from the current player's data in Global.Data, not from a passed role. A missing
        /// key yields 0, because TryGetValue resets the out value to its default.
        /// </summary>
        public static int GetRoleCommonUseIntParams(RoleCommonUseIntParamsIndexs index)
        {
            int _index = (int)index;
            int _value = 0;
            if (Global.Data.roleData.RoleCommonUseIntPamams.TryGetValue(_index, out _value))
            {
                return _value;
            }
            return _value;
        }

        /// <summary>
        /// 是不是队友
        /// </summary>
        public static bool IsTeamate(int roleID)
        {
            // Membership is checked only against the current copy team roster, by a linear search
            // on RoleID. No copy team or no roster gives false.
            if (Global.Data.CurrentCopyTeamData == null)
            {
                return false;
            }
            List<CopyTeamMemberData> _teamMember = Global.Data.CurrentCopyTeamData.TeamRoles;
            if (_teamMember == null)
            {
                return false;
            }
            for (int i = 0; i < _teamMember.Count; i++)
            {
                if (_teamMember[i].RoleID == roleID)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
