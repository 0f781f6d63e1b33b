// 游戏服务器的替身(stand-in for the game's servers): 角色列表, 创建, 删除, 恢复, 进入游戏, 对时, 进入地图.
//
// 角色列表(81)的回复: "角色数:角色1|角色2|...", 每个角色为
//     "RoleID$RoleSex$Occupation$RoleName$Level$ChangeLifeCount$MapCode$ZoneID"
// 没有角色时为"0:", 已删除的角色不在列表里. 创建(84)的名字为"名字$平台名", 成功回复"1:角色"(同上格式),
// 失败"错误码:"(-2名字已被使用, -3名字不合法, -4角色数已满). 删除角色界面确认后发87, 回复98 "RoleID"
// (-10战盟盟主不能删除); 79回复"RoleID".
using System;
using System.Collections.Generic;
using System.Text;
using AldaRix.GameEngine.Network.Tools;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int MaxRolesPerAccount = 4;

        private void RegisterRoles()
        {
            // ROLE_LIST: "UserID:ServerID"
            On(81, RoleList);
            // CREATE_ROLE: "UserID:RoleSex:Occupation:RoleName:ZoneID"
            On(84, CreateRole);
            // REMOVE_ROLE: "UserID:RoleID"
            On(79, RemoveRole);
            // UNREMOVE_ROLE(删除角色界面确认): "UserID:RoleID"
            On(87, UnRemoveRole);
            // 随机名字: "UserID:RoleSex", 回复"RoleSex:名字"
            On(264, RandomName);
            // 创建角色预检查: "UserID:RoleName", 回复SStoc_CreateRolePreCheckRet(100为可以创建)
            On(3065, CreateRolePreCheck);
            // 选择角色界面的角色外观: "RoleID"(SelectRoleUILogic), 回复RoleData4Selector
            On(513, RoleForSelector);
            // INIT_GAME: "UserID:RoleID|版本|令牌:设备信息", 回复RoleData
            On(86, InitGame);
            // SYNC_TIME: "RoleID:客户端Ticks", 回复"RoleID:客户端Ticks:服务器Ticks"
            On(85, SyncTime);
            // PLAY_GAME: "RoleID", 回复"RoleID"
            On(96, PlayGame);
            // 客户端版本, 设备信息, 设备类型
            Notice(674, 3303);
            On(3304, DeviceType);
        }

        private Account AccountOf(ClientConnection conn, Request req)
        {
            Account account = conn.Account;
            if (null == account || account.UserID != req.Str(0))
            {
                Console.WriteLine("GameServer: command {0} for user {1} on a connection not logged in as it", req.CmdID, req.Str(0));
                return null;
            }
            return account;
        }

        private static string RoleEntry(RoleState role)
        {
            RoleData d = role.Data;
            return string.Format("{0}${1}${2}${3}${4}${5}${6}${7}", d.RoleID, d.RoleSex, d.Occupation, d.RoleName, d.Level, d.ChangeLifeCount, d.MapCode, d.ZoneID);
        }

        private void RoleList(ClientConnection conn, Request req)
        {
            Account account = AccountOf(conn, req);
            if (null == account)
            {
                conn.SendFields(81, -4, "not logged in");
                return;
            }
            // 只列所选区服的角色(没有这个区时为本替身的区)
            int zoneID = HasZone(req.Int(1)) ? req.Int(1) : ZoneID;
            List<string> entries = new List<string>();
            foreach (int roleID in account.RoleIDs)
            {
                RoleState role = GetRole(roleID);
                if (null != role && !role.Deleted && role.Data.ZoneID == zoneID)
                {
                    entries.Add(RoleEntry(role));
                }
            }
            conn.SendFields(81, entries.Count, string.Join("|", entries));
        }

        private static bool ValidRoleName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length > 14)
            {
                return false;
            }
            foreach (char c in name)
            {
                if (char.IsWhiteSpace(c) || char.IsControl(c) || c == '$' || c == '|' || c == ':')
                {
                    return false;
                }
            }
            return true;
        }

        private int CheckNewRoleName(string name)
        {
            if (!ValidRoleName(name))
            {
                return -3;
            }
            if (null != FindRoleByName(name))
            {
                return -2;
            }
            return 0;
        }

        private void CreateRole(ClientConnection conn, Request req)
        {
            Account account = AccountOf(conn, req);
            if (null == account)
            {
                conn.SendFields(84, -4, string.Empty);
                return;
            }
            int sex = req.Int(1);
            int occupation = req.Int(2);
            // "名字$平台名"
            string name = req.Str(3);
            int platPos = name.IndexOf('$');
            if (platPos >= 0)
            {
                name = name.Substring(0, platPos);
            }
            int check = CheckNewRoleName(name);
            if (check < 0)
            {
                conn.SendFields(84, check, string.Empty);
                return;
            }
            int count = 0;
            foreach (int id in account.RoleIDs)
            {
                RoleState r = GetRole(id);
                if (null != r && !r.Deleted)
                {
                    count++;
                }
            }
            if (count >= MaxRolesPerAccount || occupation < 0 || occupation > 3)
            {
                conn.SendFields(84, -4, string.Empty);
                return;
            }

            RoleState role = NewRole(account, name, sex, occupation);
            role.Data.ZoneID = HasZone(req.Int(4)) ? req.Int(4) : ZoneID;
            Console.WriteLine("GameServer: account {0} created role {1} {2} (occupation {3})", account.UserID, role.RoleID, name, occupation);
            conn.SendFields(84, 1, RoleEntry(role));
        }

        private RoleState NewRole(Account account, string name, int sex, int occupation)
        {
            RoleData d = new RoleData();
            d.RoleID = _NextRoleID++;
            d.RoleName = name;
            d.RoleSex = sex;
            d.Occupation = occupation;
            d.Level = 1;
            d.ZoneID = ZoneID;
            d.MapCode = FirstMapCode();
            d.MapInstID = 1;
            MapInfo map;
            if (Tables.Maps.TryGetValue(d.MapCode, out map))
            {
                d.PosX = map.BornX;
                d.PosY = map.BornY;
            }
            d.RoleDirection = 4;
            d.MaxLifeV = 1000;
            d.LifeV = d.MaxLifeV;
            d.MaxMagicV = 300;
            d.MagicV = d.MaxMagicV;
            d.Money1 = 10000;
            d.YinLiang = 10000;
            d.Gold = 500;
            d.UserMoney = 500;
            d.BagNum = 100;
            d.Experience = 0;
            d.LoginNum = 1;
            d.KaifuDaysNum = 1;
            d.TeamID = 0;
            d.Faction = 0;
            d.BHName = string.Empty;
            d.OtherName = string.Empty;
            d.StallName = string.Empty;
            d.UiLevel = string.Empty;
            d.FairyQualityTuJian = string.Empty;
            d.strFeeling = string.Empty;
            d.BattleNameStart = string.Empty;
            d.BattleNameIndex = string.Empty;
            d.GoodsDataList = new List<GoodsData>();
            d.TaskDataList = new List<TaskData>();
            d.SkillDataList = new List<SkillData>();
            d.mountsDataV2 = new MountsDataV2 { MountID = 1, Level = 1 };
            d.BuffDataList = new List<BuffData>();
            d.BufferDataList = new List<BufferData>();
            // 每个装备栏位的数据(强化, 注灵, 附魔), 客户端算装备的战力时按栏位读
            d.RoleEquipPartDataDic = new Dictionary<int, RoleEquipData>();
            for (int pos = (int)AldaRix.GameEngine.Logic.EquipGridIndex.TouKui; pos <= (int)AldaRix.GameEngine.Logic.EquipGridIndex.WuQi; pos++)
            {
                d.RoleEquipPartDataDic[pos] = new RoleEquipData() { enchant_props = new Dictionary<int, double>() };
            }
            // 通用参数: 成就(0)等计数, 客户端(角色界面)总是读到这张表; 贵族特权体验(23)还没有领;
            // 今天改运的次数(61): 角色界面的个人运势点开时读它
            d.RoleCommonUseIntPamams = new Dictionary<int, int>() { { (int)AldaRix.GameEngine.Logic.RoleCommonUseIntParamsIndexs.ChengJiu, 0 }, { (int)AldaRix.GameEngine.Logic.CommonUseIntPamamsEnum.VIPTryHint, 0 }, { YunShiTimesIndex, 0 } };

            RoleState role = new RoleState();
            role.Data = d;
            role.UserID = account.UserID;
            _Roles[d.RoleID] = role;
            account.RoleIDs.Add(d.RoleID);

            // 初始物品: 本职业的武器和布衣(穿在身上), 药水和回城卷轴
            int weaponID = StartWeapon(occupation);
            if (weaponID > 0)
            {
                GoodsData weapon = AddGoods(role, weaponID, 1, false);
                weapon.Using = 1;
            }
            if (null != Tables.GetGoods(1201))
            {
                GoodsData cloth = AddGoods(role, 1201, 1, false);
                cloth.Using = 1;
            }
            AddGoods(role, 1001, 10, false);
            AddGoods(role, 1002, 10, false);
            AddGoods(role, 1003, 2, false);

            // 本职业的技能
            foreach (MagicInfo magic in Tables.Magics.Values)
            {
                if (magic.ToOccupation == occupation || magic.ToOccupation < 0)
                {
                    SkillData skill = new SkillData();
                    skill.DbID = d.SkillDataList.Count + 1;
                    skill.SkillID = magic.ID;
                    skill.SkillLevel = 1;
                    d.SkillDataList.Add(skill);
                    if (d.DefaultSkillID <= 0)
                    {
                        d.DefaultSkillID = magic.ID;
                    }
                }
            }

            NewSkillScheme(d);

            // 第一个主线任务
            int firstTask = Tables.GetParamInt("FirstMainTaskID", 1000);
            if (null != Tables.GetTask(firstTask))
            {
                AddTask(role, firstTask);
            }
            return role;
        }

        private int FirstMapCode()
        {
            int first = int.MaxValue;
            foreach (int id in Tables.Maps.Keys)
            {
                first = Math.Min(first, id);
            }
            return first == int.MaxValue ? 1 : first;
        }

        /// <summary>
        /// 本职业的新手武器: 系统参数里的四把武器中给这个职业用的那把
        /// </summary>
        private int StartWeapon(int occupation)
        {
            string[] names = new string[] { "JianShiGoodsID", "GongJianShouGoodsID", "FaShiGoodsID", "ShengDaoShiGoodsID" };
            foreach (string n in names)
            {
                GoodsInfo g = Tables.GetGoods(Tables.GetParamInt(n, -1));
                if (null != g && g.ToOccupation == occupation)
                {
                    return g.ID;
                }
            }
            return -1;
        }

        private RoleState OwnRole(Account account, int roleID)
        {
            if (null == account || !account.RoleIDs.Contains(roleID))
            {
                return null;
            }
            return GetRole(roleID);
        }

        private void RemoveRole(ClientConnection conn, Request req)
        {
            RoleState role = OwnRole(AccountOf(conn, req), req.Int(1));
            if (null == role || role.Online)
            {
                conn.SendFields(79, -1);
                return;
            }
            role.Deleted = true;
            LeaveTeam(role);
            conn.SendFields(79, role.RoleID);
        }

        /// <summary>
        /// 删除角色界面确认的删除: 角色进回收站, 不再出现在列表里; 战盟盟主不能删除(-10)
        /// </summary>
        private void UnRemoveRole(ClientConnection conn, Request req)
        {
            RoleState role = OwnRole(AccountOf(conn, req), req.Int(1));
            if (null == role || role.Deleted || role.Online)
            {
                return;
            }
            if (role.Data.Faction > 0 && role.Data.BHZhiWu == 1)
            {
                conn.SendFields(98, -10);
                return;
            }
            role.Deleted = true;
            LeaveTeam(role);
            Console.WriteLine("GameServer: account {0} deleted role {1} {2}", role.UserID, role.RoleID, role.Data.RoleName);
            conn.SendFields(98, role.RoleID);
        }

        private static readonly string[] NameHeads = new string[] { "风", "云", "雷", "雪", "星", "月", "炎", "影" };
        private static readonly string[] NameTails = new string[] { "之刃", "行者", "剑客", "游侠", "法师", "守卫", "骑士", "猎人" };

        private void RandomName(ClientConnection conn, Request req)
        {
            string name = null;
            for (int i = 0; i < 50 && null == name; i++)
            {
                string n = NameHeads[_Random.Next(NameHeads.Length)] + NameTails[_Random.Next(NameTails.Length)] + _Random.Next(100, 1000);
                if (null == FindRoleByName(n))
                {
                    name = n;
                }
            }
            conn.SendFields(264, req.Int(1), name ?? string.Empty);
        }

        private void CreateRolePreCheck(ClientConnection conn, Request req)
        {
            SStoc_CreateRolePreCheckRet ret = new SStoc_CreateRolePreCheckRet();
            int check = CheckNewRoleName(req.Str(1));
            ret.nMsgRet = check < 0 ? check : 100;
            ret.strMsg = check == -2 ? "名字已被使用" : (check == -3 ? "名字不合法" : string.Empty);
            conn.SendProto(3065, ret);
        }

        private void RoleForSelector(ClientConnection conn, Request req)
        {
            // 选角色界面问自己的角色, 游戏中(排行榜上)问任何角色
            RoleState role = null != conn.Role ? GetRole(req.Int(req.Count - 1)) : OwnRole(conn.Account, req.Int(req.Count - 1));
            if (null == role)
            {
                return;
            }
            RoleData4Selector s = new RoleData4Selector();
            s.MyWingData = role.Data.MyWingData ?? new WingData();
            s.RoleID = role.RoleID;
            s.RoleName = role.Data.RoleName;
            s.Occupation = role.Data.Occupation;
            s.RoleSex = role.Data.RoleSex;
            s.ZoneID = role.Data.ZoneID;
            s.CombatForce = role.Data.CombatForce;
            conn.SendProto(513, s);
        }

        private void InitGame(ClientConnection conn, Request req)
        {
            Account account = AccountOf(conn, req);
            string[] parts = req.Str(1).Split('|');
            int roleID;
            int.TryParse(parts[0], out roleID);
            RoleState role = OwnRole(account, roleID);
            if (null == role || role.Deleted)
            {
                RoleData err = new RoleData();
                err.RoleID = -1;
                err.RoleName = string.Empty;
                conn.SendProto(86, err);
                return;
            }
            if (role.Online && role.Conn != conn)
            {
                // 顶掉之前的连接
                ClientConnection old = role.Conn;
                LeaveMap(role);
                role.Conn = null;
                old.Role = null;
                old.Close();
            }
            conn.Role = role;
            role.Conn = conn;
            role.JustEntered = true;
            role.Data.LoginNum++;
            // 客户端在副本或活动里退出过: 活动对它已结束, 进入时在离开会回到的地方
            LeaveActivity(role, false);
            Console.WriteLine("GameServer: role {0} {1} enters the game on map {2}", role.RoleID, role.Data.RoleName, role.Data.MapCode);
            // 界面上的等级(没有转生时: N级)
            role.Data.UiLevel = string.Format("{0}级", role.Data.Level);
            OpenGrowths(role, false);
            role.Data.CombatForce = CombatForceOf(RoleProps(role));
            SendVoiceSceneData(conn);
            conn.SendProto(86, role.Data);
        }

        private void SyncTime(ClientConnection conn, Request req)
        {
            conn.SendFields(85, req.Str(0), req.Str(1), MyDateTime.Now().Ticks);
        }

        private void PlayGame(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            conn.SendFields(96, role.RoleID);
            SendAttribs(role);
            EnterMap(role);
            if (role.JustEntered)
            {
                // 登录后第一次进地图(换地图后的PLAY_GAME不算)
                role.JustEntered = false;
                OnRoleOnline(role);
            }
        }

        private void DeviceType(ClientConnection conn, Request req)
        {
            SStocSetControlInfo info = new SStocSetControlInfo();
            info.bBuglyEnable = "false";
            conn.SendProto(3304, info);
        }
    }
}
