// 游戏服务器的替身(stand-in for the game's servers): 排行榜和膜拜.
// 263 "RoleID:类型" -> PaiHangData: 没删除的角色按这一类的数值从大到小(数值相同时先建的在前), 最多100名.
// 类型(客户端的ITopListUI.RankType): 0等级, 1战力(Val1为数值); 2竞技场(按竞技场的名次表JingJiRanks, 只有进过
// 竞技场的人; Val1为名次, Val2为战力); 3翅膀(Val1为阶 WingID, Val2为星 ForgeLevel); 其余类型(试炼, 击杀, 声望,
// 神格, 万魔塔, 跨服, 鲜花...)替身不计算: 数值取自角色的RankValues(没有时为0), Val1为数值, Val2为名次.
// 膜拜(529) "RoleID:对方ID" -> "结果:0:对方ID:自己今天膜拜的次数:对方被膜拜的次数:0": 1成功(自己的AdorationCount
// 加一), -1没有这个人或是自己, -101今天已经膜拜过他, -10今天的次数(MaxAdmirePerDay)用完; 次数每天重算.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 替身不计算的排行(类型 -> 数值)
        /// </summary>
        public Dictionary<int, long> RankValues = new Dictionary<int, long>();
        /// <summary>
        /// 今天膜拜过的人
        /// </summary>
        public HashSet<int> AdmiredToday = new HashSet<int>();
        public DateTime AdmireDay = DateTime.MinValue;
        /// <summary>
        /// 被膜拜的次数
        /// </summary>
        public int AdmiredCount;
    }

    public partial class World
    {
        public const int MaxAdmirePerDay = 10;

        private void RegisterAdmire()
        {
            On(529, Admire);
        }

        #region 排行

        private void PaiHang(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(1);
            List<RoleState> roles = new List<RoleState>();
            foreach (RoleState r in _Roles.Values)
            {
                if (!r.Deleted && (2 != type || JingJiRanks.Contains(r.RoleID)))
                {
                    roles.Add(r);
                }
            }
            roles.Sort((a, b) =>
            {
                int c = RankValue(b, type).CompareTo(RankValue(a, type));
                return 0 != c ? c : a.RoleID.CompareTo(b.RoleID);
            });
            PaiHangData data = new PaiHangData();
            data.PaiHangType = type;
            data.PaiHangList = new List<PaiHangItemData>();
            for (int i = 0; i < roles.Count && i < 100; i++)
            {
                RoleState r = roles[i];
                PaiHangItemData item = new PaiHangItemData();
                item.RoleID = r.RoleID;
                item.RoleName = r.Data.RoleName;
                item.Occupation = r.Data.Occupation;
                item.Val1 = (int)Math.Min(int.MaxValue, RankValue(r, type));
                item.Val2 = i + 1;
                switch (type)
                {
                    case 2:
                        item.Val1 = i + 1;
                        item.Val2 = r.Data.CombatForce;
                        break;
                    case 3:
                        item.Val1 = null == r.Data.MyWingData ? 0 : r.Data.MyWingData.WingID;
                        item.Val2 = null == r.Data.MyWingData ? 0 : r.Data.MyWingData.ForgeLevel;
                        break;
                }
                item.ServerID = ZoneID;
                item.FactionName = r.Data.BHName ?? string.Empty;
                data.PaiHangList.Add(item);
            }
            conn.SendProto(263, data);
        }

        private long RankValue(RoleState r, int type)
        {
            long value;
            switch (type)
            {
                case 0:
                    return r.Data.Level;
                case 1:
                    return r.Data.CombatForce;
                case 2:
                    // 名次在前的数值大
                    return -JingJiRanks.IndexOf(r.RoleID);
                case 3:
                    return null == r.Data.MyWingData ? 0 : r.Data.MyWingData.WingID * 100L + r.Data.MyWingData.ForgeLevel;
                default:
                    return r.RankValues.TryGetValue(type, out value) ? value : 0;
            }
        }

        #endregion 排行

        #region 膜拜

        private void Admire(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState other = GetRole(req.Int(1));
            if (role.AdmireDay != DateTime.Today)
            {
                role.AdmireDay = DateTime.Today;
                role.AdmiredToday.Clear();
                role.Data.AdorationCount = 0;
            }
            int result = 1;
            if (null == other || other.Deleted || other == role)
            {
                result = -1;
            }
            else if (role.AdmiredToday.Contains(other.RoleID))
            {
                result = -101;
            }
            else if (role.Data.AdorationCount >= MaxAdmirePerDay)
            {
                result = -10;
            }
            else
            {
                role.AdmiredToday.Add(other.RoleID);
                role.Data.AdorationCount++;
                other.AdmiredCount++;
            }
            conn.SendFields(529, result, 0, req.Int(1), role.Data.AdorationCount, null == other ? 0 : other.AdmiredCount, 0);
        }

        #endregion 膜拜
    }
}
