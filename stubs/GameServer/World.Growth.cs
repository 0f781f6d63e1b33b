// 游戏服务器的替身(stand-in for the game's servers): 角色的成长. 转生(EXECUTECHANGELIFE 510): "RoleID",
// 下一次转生的条件读自 src/Res/Config/ZhuanSheng/ZhuanSheng_<职业>.xml (一行一次: ChangeLifeID, Level 要的等级,
// NeedJinBi 要的金币, 先扣绑定金币), 转生次数到系统参数 ChangeLifeMaxValue 为止. 回复"结果:RoleID:转生次数"
// (1 成功, -1 等级不够或已满, -2 金币不足).
// 外观: 穿上(15095) "RoleID:DbID:种类", 同种类只能穿一件(先脱下穿着的, 回复15096), 回复
// "种类:DbID:种类:1:0"; 没有这件或已过期的(结束时间不是 NoEndTime 且已过)回复一个字段 CAN_NOT_FIND_OWNER_GOODS. 脱下(15096) "RoleID:DbID:种类",
// 回复"DbID:物品ID:种类"; 没穿着的回复 CAN_NOT_FIND_UNLOAD_SETTING.
// 修行: 上线时推送修行时间(1027 "RoleID:秒数"); 领取(1028 "RoleID:倍数类型")每秒一点经验, 回复"1:经验",
// 没有修行时间的回复"0:0". 冥想: 两次心跳(29)之间没有走动(120)的角色开始冥想(推送601 "RoleID:1"), 冥想中每次心跳
// 把冥想的秒数加进修行时间并推送; 走动了的在下一次心跳停止冥想(推送601 "RoleID:0").
// 翅膀: 角色到了外观的翅膀页开启的等级(SystemOpen.xml 的 19, 客户端 DalbeNo 的"19翅膀")时得到 1阶0星的翅膀(推送 679
// WingData). 佩戴/卸下(611 "RoleID") 把角色的翅膀换成戴上或卸下, 回复"0:翅膀ID"; 没有翅膀的回复"-3:0".
// 翅膀表 src/Res/Config/wing_<职业>.xml (ID 阶数, Name, StarNum 星数上限, StarJinBi 升一星的金币, JinJieGoods 进阶的材料
// "物品ID,数量"). 升星(609 "RoleID") 扣金币加一星, 回复 SCWingStarUp (-3 没有翅膀或已满星, -9 金币不足); 进阶(610 "RoleID")
// 扣材料(逐堆发新数量)升一阶, 星数从0起, 回复"结果:星数:翅膀ID:失败次数:0" (-3 没有翅膀, -4 材料不足, -8 已是最高阶).
// 坐骑: 升级(1989 "RoleID") 用系统参数 MountsExpGoods 第一项"物品ID,数量"的材料升一级(到 MountMaxLevel 为止),
// 材料逐堆发新数量, 回复 SCMountNewLevelUp (MountsNotSetZero 没有坐骑, MountsLevelNotAllow 已满级, MountsUpFailGoods
// 材料不足). 新角色有第一匹坐骑(1级).
// 圣盾和神格随它们的功能开启(SystemOpen.xml 中 GongNengIDs 的 HolyShield 53, GodHead 30 的等级; 没有行的进入游戏时就开启):
// 圣盾为圣盾表的第一级(护盾满, 升级时推送 737), 神格为 GodHeadRefining.xml 的第一阶(升级时推送 15153 "0:阶数").
// 圣盾: 升级(737 "RoleID") 按圣盾表 src/Res/Config/HolyShield.xml (ID 等级, ShieldHP, NeedJinBi 一次的金币, AddExp 一次的经验)
// 扣金币加经验, 经验到下一级的 ShieldHP 时升级, 回复 HolyShieldResult (IsNotOpen 没有圣盾, IsMaxLv 已满级, NoHaveBind 金币不足).
// 炼制(战盟的炼金): 查询今日次数(670 "RoleID")和炼制(669 "RoleID")都回复 QueryLianZhiData(错误码, 已炼制次数);
// 没有加入战盟的炼制回复错误码 -1000.
// 神格觉醒: 升级(GODHOODOPT 3006 "RoleID:1") 的花费读自 src/Res/Config/JueXingLevelCost.xml (JieShu 阶数, Level 等级,
// JinBi, LingLi), 扣金币和灵力(推送 15157 "RoleID:灵力"), 回复"0:1:阶数:等级" (-1 已满级, -2 金币不足, -3 灵力不足).
// 加点: 四项一级属性(力量, 智力, 敏捷, 体力)新角色各 BasePoint 点, 每升一级多 PointsPerLevel 点可分配(属性里的
// PointsByLevelUp 为总点数, 含新角色的四项); 吃果实加的另计(属性里的 TEMP*), 不算分配的点. 加点(514
// "RoleID:力量:智力:敏捷:体力") 超出未分配的点回复"-1:未分配", 否则回复"0:未分配"并推送属性; 洗点(517 "RoleID")
// 把分配的点退回(四项回到 BasePoint 加果实的), 等级高于系统参数 MianFeiXiDian 时扣 ClearPointCost 钻石, 不够回复
// "-2:未分配". 果实: 使用物品时 ExecMagic "ADD_GUOSHI,属性(0力量 1智力 2敏捷 3体力)"每个加一点, 推送属性.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public class ZhuanShengRow
    {
        public int Level;
        public long NeedJinBi;
    }

    public partial class RoleState
    {
        /// <summary>
        /// 穿着的外观: 种类 -> DbID
        /// </summary>
        public Dictionary<int, long> Surfaces = new Dictionary<int, long>();

        /// <summary>
        /// 修行的秒数, 今日已炼制的次数
        /// </summary>
        public int XiuXingSecs;
        public int LianZhiCount;

        /// <summary>
        /// 上一次心跳以来走动过; 上一次心跳的时间
        /// </summary>
        public bool Moved;
        public DateTime LastHeart = DateTime.MinValue;

        /// <summary>
        /// 神格觉醒的阶数和等级
        /// </summary>
        public int JueXingJieShu = 1;
        public int JueXingLevel = 0;

        /// <summary>
        /// 吃果实加的点数: 力量, 智力, 敏捷, 体力
        /// </summary>
        public int[] GuoShiPoints = new int[4];
    }

    public class WingRow
    {
        public int StarNum;
        public long StarJinBi;
        public int JinJieGoodsID;
        public int JinJieGoodsNum;
    }

    public partial class Tables
    {
        /// <summary>
        /// 职业 -> 翅膀的阶数 -> 升星和进阶
        /// </summary>
        public Dictionary<int, Dictionary<int, WingRow>> Wings = new Dictionary<int, Dictionary<int, WingRow>>();

        /// <summary>
        /// 功能ID -> 开启的等级(SystemOpen.xml 中按等级开启的行)
        /// </summary>
        public Dictionary<int, int> GongNengOpenLevels = new Dictionary<int, int>();

        public void LoadWing()
        {
            for (int occupation = 0; occupation < 4; occupation++)
            {
                Dictionary<int, WingRow> rows = new Dictionary<int, WingRow>();
                foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "wing_" + occupation + ".xml")))
                {
                    WingRow r = new WingRow();
                    r.StarNum = Int(x, "StarNum");
                    r.StarJinBi = Int(x, "StarJinBi");
                    string[] goods = Str(x, "JinJieGoods").Split(',');
                    if (goods.Length > 1)
                    {
                        r.JinJieGoodsID = int.Parse(goods[0]);
                        r.JinJieGoodsNum = int.Parse(goods[1]);
                    }
                    rows[Int(x, "ID")] = r;
                }
                Wings[occupation] = rows;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "SystemOpen.xml")))
            {
                if (1 == Int(x, "TriggerCondition"))
                {
                    GongNengOpenLevels[Int(x, "ID")] = Int(x, "TimeParameters");
                }
            }
        }

        /// <summary>
        /// 职业 -> 第几次转生 -> 条件
        /// </summary>
        public Dictionary<int, Dictionary<int, ZhuanShengRow>> ZhuanShengs = new Dictionary<int, Dictionary<int, ZhuanShengRow>>();

        /// <summary>
        /// "阶数:等级" -> 升到这一级的金币和灵力
        /// </summary>
        public Dictionary<string, long[]> JueXingLevelCosts = new Dictionary<string, long[]>();

        /// <summary>
        /// 圣盾等级 -> ShieldHP, NeedJinBi, AddExp
        /// </summary>
        public Dictionary<int, long[]> HolyShields = new Dictionary<int, long[]>();

        public void LoadHolyShield()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "HolyShield.xml")))
            {
                HolyShields[Int(x, "ID")] = new long[] { Int(x, "ShieldHP"), Int(x, "NeedJinBi"), Int(x, "AddExp") };
            }
        }

        public void LoadJueXingLevelCost()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "JueXingLevelCost.xml")))
            {
                JueXingLevelCosts[Int(x, "JieShu") + ":" + Int(x, "Level")] = new long[] { Int(x, "JinBi"), Int(x, "LingLi") };
            }
        }

        public void LoadZhuanSheng()
        {
            for (int occupation = 0; occupation < 4; occupation++)
            {
                Dictionary<int, ZhuanShengRow> rows = new Dictionary<int, ZhuanShengRow>();
                foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhuanSheng", "ZhuanSheng_" + occupation + ".xml")))
                {
                    ZhuanShengRow r = new ZhuanShengRow();
                    r.Level = Int(x, "Level");
                    r.NeedJinBi = Int(x, "NeedJinBi");
                    rows[Int(x, "ChangeLifeID")] = r;
                }
                ZhuanShengs[occupation] = rows;
            }
        }
    }

    public partial class World
    {
        public const int BasePoint = 20;
        public const int PointsPerLevel = 5;

        /// <summary>
        /// 外观的翅膀页的功能ID (客户端 DalbeNo 的 "19翅膀"), 神格和圣盾的功能ID (客户端 GongNengIDs.GodHead, HolyShield)
        /// </summary>
        public const int WingGongNengID = 19;
        public const int GodHeadGongNengID = 30;
        public const int HolyShieldGongNengID = 53;

        private void RegisterGrowth()
        {
            Tables.LoadZhuanSheng();
            Tables.LoadJueXingLevelCost();
            Tables.LoadHolyShield();
            Tables.LoadWing();
            On(609, WingUpStar);
            On(610, WingUpGrade);
            On(510, ChangeLife);
            On(15095, SurfaceLoad);
            On(15096, SurfaceUnload);
            On(1028, XiuXingAward);
            On(611, WingOffOn);
            On(1989, MountLevelUp);
            On(737, HolyShieldUpgrade);
            On(669, ExecLianZhi);
            On(670, QueryLianZhiCount);
            On(3006, GodHoodLevelUp);
            On(514, AddPropPoints);
            On(517, CleanPropPoints);
        }

        /// <summary>
        /// 属性里的加点部分: 总点数和果实加的
        /// </summary>
        private void SetPropPoints(RoleState role, EquipPropsData data)
        {
            data.PointsByLevelUp = 4 * BasePoint + (role.Data.Level - 1) * PointsPerLevel;
            data.TEMPStrength = role.GuoShiPoints[0];
            data.TEMPIntelligsence = role.GuoShiPoints[1];
            data.TEMPDexterity = role.GuoShiPoints[2];
            data.TEMPConstitution = role.GuoShiPoints[3];
        }

        private int FreePoints(RoleState role)
        {
            int used = role.Strength + role.Intelligence + role.Dexterity + role.Constitution;
            foreach (int n in role.GuoShiPoints)
            {
                used -= n;
            }
            return 4 * BasePoint + (role.Data.Level - 1) * PointsPerLevel - used;
        }

        private void AddPoints(RoleState role, int[] points)
        {
            role.Strength += points[0];
            role.Intelligence += points[1];
            role.Dexterity += points[2];
            role.Constitution += points[3];
        }

        private void AddPropPoints(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int[] points = { req.Int(1), req.Int(2), req.Int(3), req.Int(4) };
            if (points[0] + points[1] + points[2] + points[3] > FreePoints(role))
            {
                conn.SendFields(514, -1, FreePoints(role));
                return;
            }
            AddPoints(role, points);
            conn.SendFields(514, 0, FreePoints(role));
            SendAttribs(role);
        }

        private void CleanPropPoints(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int cost = role.Data.Level > Tables.GetParamInt("MianFeiXiDian", 0) ? Tables.GetParamInt("ClearPointCost", 0) : 0;
            if (role.Data.UserMoney < cost)
            {
                conn.SendFields(517, -2, FreePoints(role));
                return;
            }
            if (cost > 0)
            {
                role.Data.UserMoney -= cost;
                SendUserMoney(role);
            }
            role.Strength = BasePoint + role.GuoShiPoints[0];
            role.Intelligence = BasePoint + role.GuoShiPoints[1];
            role.Dexterity = BasePoint + role.GuoShiPoints[2];
            role.Constitution = BasePoint + role.GuoShiPoints[3];
            conn.SendFields(517, 0, FreePoints(role));
            SendAttribs(role);
        }

        /// <summary>
        /// 吃了 count 个加 prop 属性的果实
        /// </summary>
        private void AddGuoShi(RoleState role, int prop, int count)
        {
            int[] points = new int[4];
            points[prop] = count;
            role.GuoShiPoints[prop] += count;
            AddPoints(role, points);
            SendAttribs(role);
        }

        private void ChangeLife(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Dictionary<int, ZhuanShengRow> rows;
            ZhuanShengRow row = null;
            if (!Tables.ZhuanShengs.TryGetValue(role.Data.Occupation, out rows) || !rows.TryGetValue(role.Data.ChangeLifeCount + 1, out row)
                || role.Data.ChangeLifeCount >= Tables.GetParamInt("ChangeLifeMaxValue", 0) || role.Data.Level < row.Level)
            {
                conn.SendFields(510, -1, role.RoleID, role.Data.ChangeLifeCount);
                return;
            }
            if (role.Data.YinLiang + role.Data.Money1 < row.NeedJinBi)
            {
                conn.SendFields(510, -2, role.RoleID, role.Data.ChangeLifeCount);
                return;
            }
            long bound = row.NeedJinBi < role.Data.YinLiang ? row.NeedJinBi : role.Data.YinLiang;
            role.Data.YinLiang -= bound;
            role.Data.Money1 -= row.NeedJinBi - bound;
            role.Data.ChangeLifeCount++;
            SendYinLiang(role);
            SendMoney(role);
            conn.SendFields(510, 1, role.RoleID, role.Data.ChangeLifeCount);
        }

        private void SurfaceLoad(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int category = req.Int(2);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, req.Long(1));
            GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
            DateTime end;
            if (null == info || info.Categoriy != category || (goods.Endtime != NoEndTime && DateTime.TryParse(goods.Endtime, out end) && end < DateTime.Now))
            {
                conn.SendFields(15095, (int)Surface_Error.CAN_NOT_FIND_OWNER_GOODS);
                return;
            }
            long worn;
            if (role.Surfaces.TryGetValue(category, out worn) && worn != goods.Id)
            {
                GoodsData old = FindGoods(role.Data.GoodsDataList, worn);
                conn.SendFields(15096, worn, null != old ? old.GoodsID : 0, category);
            }
            role.Surfaces[category] = goods.Id;
            conn.SendFields(15095, category, goods.Id, category, 1, 0);
        }

        private void SurfaceUnload(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            int category = req.Int(2);
            long worn;
            if (!role.Surfaces.TryGetValue(category, out worn) || worn != dbID)
            {
                conn.SendFields(15096, (int)Surface_Error.CAN_NOT_FIND_UNLOAD_SETTING);
                return;
            }
            role.Surfaces.Remove(category);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            conn.SendFields(15096, dbID, null != goods ? goods.GoodsID : 0, category);
        }

        private void SendXiuXing(RoleState role)
        {
            role.Conn.SendFields(1027, role.RoleID, role.XiuXingSecs);
        }

        /// <summary>
        /// 心跳: 冥想开始, 记时或停止
        /// </summary>
        private void Meditate(RoleState role)
        {
            DateTime now = DateTime.Now;
            if (role.Moved)
            {
                role.Moved = false;
                if (role.MeditateState > 0)
                {
                    role.MeditateState = 0;
                    role.Conn.SendFields(601, role.RoleID, 0);
                }
            }
            else if (role.MeditateState > 0)
            {
                role.XiuXingSecs += (int)(now - role.LastHeart).TotalSeconds;
                SendXiuXing(role);
            }
            else if (role.LastHeart != DateTime.MinValue)
            {
                role.MeditateState = 1;
                role.Conn.SendFields(601, role.RoleID, 1);
            }
            role.LastHeart = now;
        }

        private void XiuXingAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (role.XiuXingSecs <= 0)
            {
                conn.SendFields(1028, 0, 0);
                return;
            }
            long exp = role.XiuXingSecs;
            role.XiuXingSecs = 0;
            AddExperience(role, exp);
            conn.SendFields(1028, 1, exp);
        }

        private void WingOffOn(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            WingData wing = role.Data.MyWingData;
            if (null == wing || wing.WingID <= 0)
            {
                conn.SendFields(611, -3, 0);
                return;
            }
            wing.Using = 0 == wing.Using ? 1 : 0;
            conn.SendFields(611, 0, wing.WingID);
        }

        /// <summary>
        /// 功能 id 开启了: SystemOpen.xml 没有按等级开启它的行, 或角色到了那一行的等级
        /// </summary>
        private bool GongNengOpen(RoleState role, int id)
        {
            int level;
            return !Tables.GongNengOpenLevels.TryGetValue(id, out level) || role.Data.Level >= level;
        }

        /// <summary>
        /// 功能开启了的成长: 圣盾为圣盾表的第一级(护盾满), 神格为 GodHeadRefining.xml 的第一阶, 翅膀为 1阶0星;
        /// 进入游戏时(tell 为 false)随角色数据发出, 升级时(tell)推送 737, 15153 "0:阶数", 679
        /// </summary>
        private void OpenGrowths(RoleState role, bool tell)
        {
            if (role.Data.HolyShieldID <= 0 && Tables.HolyShields.Count > 0 && GongNengOpen(role, HolyShieldGongNengID))
            {
                int first = int.MaxValue;
                foreach (int id in Tables.HolyShields.Keys)
                {
                    first = Math.Min(first, id);
                }
                role.Data.HolyShieldID = first;
                role.Data.HolyShieldHP = (int)Tables.HolyShields[first][0];
                if (tell && role.Online)
                {
                    role.Conn.SendProto(737, new HolyShieldResult { ID = role.Data.HolyShieldID, Exp = role.Data.HolyShieldExp });
                }
            }
            if (role.Data.GodHeadLevel <= 0 && Tables.GodHeadRefinings.Count > 0 && GongNengOpen(role, GodHeadGongNengID))
            {
                int first = int.MaxValue;
                foreach (int id in Tables.GodHeadRefinings.Keys)
                {
                    first = Math.Min(first, id);
                }
                role.Data.GodHeadLevel = first;
                if (tell && role.Online)
                {
                    role.Conn.SendFields(15153, 0, role.Data.GodHeadLevel);
                }
            }
            Dictionary<int, WingRow> wings;
            if ((null == role.Data.MyWingData || role.Data.MyWingData.WingID <= 0) && Tables.Wings.TryGetValue(role.Data.Occupation, out wings) && wings.ContainsKey(1)
                && GongNengOpen(role, WingGongNengID))
            {
                role.Data.MyWingData = new WingData { WingID = 1 };
                if (tell && role.Online)
                {
                    role.Conn.SendProto(679, role.Data.MyWingData);
                }
            }
        }

        private WingRow WingRowOf(RoleState role)
        {
            Dictionary<int, WingRow> wings;
            WingRow row = null;
            WingData wing = role.Data.MyWingData;
            if (null != wing && Tables.Wings.TryGetValue(role.Data.Occupation, out wings))
            {
                wings.TryGetValue(wing.WingID, out row);
            }
            return row;
        }

        private void WingUpStar(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            WingRow row = WingRowOf(role);
            SCWingStarUp ret = new SCWingStarUp();
            ret.RoleID = role.RoleID;
            if (null == row || role.Data.MyWingData.ForgeLevel >= row.StarNum)
            {
                ret.State = -3;
            }
            else if (role.Data.Money1 < row.StarJinBi)
            {
                ret.State = -9;
            }
            else
            {
                role.Data.Money1 -= row.StarJinBi;
                SendMoney(role);
                role.Data.MyWingData.ForgeLevel++;
                role.Data.MyWingData.StarExp = 0;
                ret.NextStarLevel = role.Data.MyWingData.ForgeLevel;
            }
            conn.SendProto(609, ret);
        }

        private void WingUpGrade(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            WingRow row = WingRowOf(role);
            WingData wing = role.Data.MyWingData;
            int ret = 0;
            if (null == row)
            {
                ret = -3;
            }
            else if (!Tables.Wings[role.Data.Occupation].ContainsKey(wing.WingID + 1))
            {
                ret = -8;
            }
            else if (row.JinJieGoodsID <= 0 || BagCount(role, row.JinJieGoodsID) < row.JinJieGoodsNum)
            {
                ret = -4;
            }
            else
            {
                List<GoodsData> stacks = role.Data.GoodsDataList.FindAll(g => g.GoodsID == row.JinJieGoodsID);
                TakeGoods(role, row.JinJieGoodsID, row.JinJieGoodsNum);
                foreach (GoodsData g in stacks)
                {
                    conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(g, 0));
                }
                wing.WingID++;
                wing.ForgeLevel = 0;
                wing.StarExp = 0;
                wing.JinJieFailedNum = 0;
            }
            conn.SendFields(610, ret, null != wing ? wing.ForgeLevel : 0, null != wing ? wing.WingID : 0, null != wing ? wing.JinJieFailedNum : 0, 0);
        }

        private void MountLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MountsDataV2 mount = role.Data.mountsDataV2;
            string value;
            Tables.SystemParams.TryGetValue("MountsExpGoods", out value);
            string[] cost = (value ?? string.Empty).Split('|')[0].Split(',');
            int goodsID = cost.Length > 1 ? int.Parse(cost[0]) : 0;
            int count = cost.Length > 1 ? int.Parse(cost[1]) : 0;
            int maxLevel = Tables.GetParamInt("MountMaxLevel", 0);
            SCMountNewLevelUp ret = new SCMountNewLevelUp();
            if (null == mount || mount.MountID <= 0)
            {
                ret.Result = (int)MountsUpResult.MountsNotSetZero;
            }
            else if (maxLevel > 0 && mount.Level >= maxLevel)
            {
                ret.Result = (int)MountsUpResult.MountsLevelNotAllow;
            }
            else if (goodsID <= 0 || BagCount(role, goodsID) < count)
            {
                ret.Result = (int)MountsUpResult.MountsUpFailGoods;
            }
            else
            {
                List<GoodsData> stacks = role.Data.GoodsDataList.FindAll(g => g.GoodsID == goodsID);
                TakeGoods(role, goodsID, count);
                foreach (GoodsData g in stacks)
                {
                    conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(g, 0));
                }
                mount.Level++;
                mount.LevelExp = 0;
            }
            if (null != mount)
            {
                ret.Level = mount.Level;
                ret.LevelExp = mount.LevelExp;
            }
            conn.SendProto(1989, ret);
        }

        private void HolyShieldUpgrade(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            HolyShieldResult ret = new HolyShieldResult();
            long[] row;
            if (!Tables.HolyShields.TryGetValue(role.Data.HolyShieldID, out row))
            {
                ret.ErrorCode = (int)HolyShieldErr.IsNotOpen;
            }
            else if (!Tables.HolyShields.ContainsKey(role.Data.HolyShieldID + 1))
            {
                ret.ErrorCode = (int)HolyShieldErr.IsMaxLv;
            }
            else if (role.Data.Money1 < row[1])
            {
                ret.ErrorCode = (int)HolyShieldErr.NoHaveBind;
            }
            else
            {
                role.Data.Money1 -= row[1];
                SendMoney(role);
                role.Data.HolyShieldExp += (int)row[2];
                ret.IncreaseExp = (int)row[2];
                long[] next;
                while (Tables.HolyShields.TryGetValue(role.Data.HolyShieldID + 1, out next) && role.Data.HolyShieldExp >= next[0])
                {
                    role.Data.HolyShieldID++;
                }
            }
            ret.ID = role.Data.HolyShieldID;
            ret.Exp = role.Data.HolyShieldExp;
            conn.SendProto(737, ret);
        }

        private void ExecLianZhi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            QueryLianZhiData data = new QueryLianZhiData();
            if (role.Data.Faction <= 0)
            {
                data.ErrorCode = -1000;
            }
            else
            {
                role.LianZhiCount++;
            }
            data.HadDoCnt = role.LianZhiCount;
            conn.SendProto(669, data);
        }

        private void QueryLianZhiCount(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            QueryLianZhiData data = new QueryLianZhiData();
            data.HadDoCnt = role.LianZhiCount;
            conn.SendProto(670, data);
        }

        private void GodHoodLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long[] cost;
            int ret = 0;
            if (!Tables.JueXingLevelCosts.TryGetValue(role.JueXingJieShu + ":" + (role.JueXingLevel + 1), out cost))
            {
                ret = -1;
            }
            else if (role.Data.Money1 < cost[0])
            {
                ret = -2;
            }
            else if (role.Data.LingLi < cost[1])
            {
                ret = -3;
            }
            if (0 == ret)
            {
                role.Data.Money1 -= cost[0];
                role.Data.LingLi -= (int)cost[1];
                role.JueXingLevel++;
                SendMoney(role);
                conn.SendFields(15157, role.RoleID, role.Data.LingLi);
            }
            conn.SendFields(3006, ret, req.Int(1), role.JueXingJieShu, role.JueXingLevel);
        }
    }
}
