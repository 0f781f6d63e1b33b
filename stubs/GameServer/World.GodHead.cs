// 游戏服务器的替身(stand-in for the game's servers): 神格的精炼, 进阶和炼灵. 本阶(角色的 GodHeadLevel)的花费和各神格的精炼上限读自
// src/Res/Config/GodHeadRefining.xml (ID 阶数, JinBi, LingLi, ZuanShi, RefiningLimit "神格ID,上限;...").
// 精炼(15146 "RoleID:方式", 1 金币, 2 和 3 钻石)扣灵力和金币或钻石(推送 15157 "RoleID:灵力"和货币), 每个神格的
// 精炼值随机变 -1 到 +2 (不低于 0, 不超过上限), 记为未保存, 回复"0:方式:战力:已保存表:未保存表"(表为"神格ID,值|...");
// 失败回复"结果:方式" (-1 没有本阶, -2 灵力不足, -3 金币不足, -4 钻石不足). 保存(15147 "RoleID") 把未保存的加到已保存上,
// 回复"0:战力:已保存表" (-1 没有未保存的). 进阶(15153 "RoleID") 按 src/Res/Config/GodHeadAdvanced.xml 本阶的一行(ID 阶数,
// DivinityLimit, LingLi): 已保存的精炼值之和超过 DivinityLimit 时扣灵力升一阶, 回复"0:新阶数:战力" (-1 已是最高阶, -2 精炼值不够,
// -3 灵力不足). 炼灵(15154 "RoleID:DbID") 把一个器灵物品(src/Res/Config/GoodsSpirit.xml: ID 物品ID, LingLi 一个炼成的灵力)炼成
// 灵力, 重发背包, 回复"0:灵力" (-1 没有这件器灵物品). 经验炼灵(15156 "RoleID") 用本级在 Experience.xml 里升级经验的
// 十分之一炼成 10 灵力(十分之一和 10 都是占位的数, 没有表给出), 推送经验(141), 回复"0:灵力" (-1 经验不足), 记一条记录;
// 炼灵记录(15161 "RoleID") 回复每条记录一个字段.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class GodHeadRefiningRow
    {
        public long JinBi;
        public int LingLi;
        public int ZuanShi;
        public Dictionary<int, int> Limits = new Dictionary<int, int>();
    }

    public partial class RoleState
    {
        /// <summary>
        /// 神格精炼未保存的变化: 神格ID -> 变化量
        /// </summary>
        public Dictionary<int, int> GodHeadNoSave = new Dictionary<int, int>();

        /// <summary>
        /// 炼灵的记录, 每条一句
        /// </summary>
        public List<string> LianLingRecords = new List<string>();
    }

    public partial class Tables
    {
        /// <summary>
        /// 阶数 -> 精炼的花费和上限
        /// </summary>
        public Dictionary<int, GodHeadRefiningRow> GodHeadRefinings = new Dictionary<int, GodHeadRefiningRow>();

        /// <summary>
        /// 阶数 -> 进阶要超过的精炼值之和, 要的灵力
        /// </summary>
        public Dictionary<int, int[]> GodHeadAdvanceds = new Dictionary<int, int[]>();

        /// <summary>
        /// 器灵物品ID -> 一个炼成的灵力
        /// </summary>
        public Dictionary<int, int> GoodsSpirits = new Dictionary<int, int>();

        public void LoadGodHeadAdvanced()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GodHeadAdvanced.xml")))
            {
                GodHeadAdvanceds[Int(x, "ID")] = new int[] { Int(x, "DivinityLimit"), Int(x, "LingLi") };
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GoodsSpirit.xml")))
            {
                GoodsSpirits[Int(x, "ID")] = Int(x, "LingLi");
            }
        }

        public void LoadGodHeadRefining()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GodHeadRefining.xml")))
            {
                GodHeadRefiningRow r = new GodHeadRefiningRow();
                r.JinBi = Int(x, "JinBi");
                r.LingLi = Int(x, "LingLi");
                r.ZuanShi = Int(x, "ZuanShi");
                foreach (string item in Str(x, "RefiningLimit").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = item.Split(',');
                    r.Limits[int.Parse(f[0])] = int.Parse(f[1]);
                }
                GodHeadRefinings[Int(x, "ID")] = r;
            }
        }
    }

    public partial class World
    {
        private void RegisterGodHead()
        {
            Tables.LoadGodHeadRefining();
            Tables.LoadGodHeadAdvanced();
            On(15146, GodHeadRefine);
            On(15147, GodHeadRefineSave);
            On(15153, GodHeadAdvance);
            On(15154, GoodsLianLing);
            On(15156, ExpLianLing);
            On(15161, LianLingRecord);
        }

        /// <summary>
        /// 神格的战力(各神格已保存的精炼值乘每点的属性值之和)和属性表"神格ID,值|..."
        /// </summary>
        private string GodHeadForce(RoleState role, out string props)
        {
            double force = 0;
            List<string> list = new List<string>();
            foreach (KeyValuePair<int, int> kv in role.GodHeadProps)
            {
                double points;
                Tables.DivinityPoints.TryGetValue(kv.Key, out points);
                force += kv.Value * points;
                list.Add(kv.Key + "," + kv.Value);
            }
            props = string.Join("|", list);
            return force.ToString(CultureInfo.InvariantCulture);
        }

        private void GodHeadRefine(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(1);
            GodHeadRefiningRow row;
            int ret = 0;
            if (!Tables.GodHeadRefinings.TryGetValue(role.Data.GodHeadLevel, out row))
            {
                ret = -1;
            }
            else if (role.Data.LingLi < row.LingLi)
            {
                ret = -2;
            }
            else if (1 == type && role.Data.Money1 < row.JinBi)
            {
                ret = -3;
            }
            else if (1 != type && role.Data.UserMoney < row.ZuanShi)
            {
                ret = -4;
            }
            if (0 != ret)
            {
                conn.SendFields(15146, ret, type);
                return;
            }
            role.Data.LingLi -= row.LingLi;
            conn.SendFields(15157, role.RoleID, role.Data.LingLi);
            if (1 == type)
            {
                role.Data.Money1 -= row.JinBi;
                SendMoney(role);
            }
            else
            {
                role.Data.UserMoney -= row.ZuanShi;
                SendUserMoney(role);
            }
            role.GodHeadNoSave.Clear();
            List<string> noSave = new List<string>();
            foreach (KeyValuePair<int, int> kv in row.Limits)
            {
                int have;
                role.GodHeadProps.TryGetValue(kv.Key, out have);
                int change = Math.Max(-have, Math.Min(kv.Value - have, _Random.Next(-1, 3)));
                role.GodHeadNoSave[kv.Key] = change;
                noSave.Add(kv.Key + "," + change);
            }
            string props;
            string force = GodHeadForce(role, out props);
            conn.SendFields(15146, 0, type, force, props, string.Join("|", noSave));
        }

        private void GodHeadRefineSave(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (0 == role.GodHeadNoSave.Count)
            {
                conn.SendFields(15147, -1);
                return;
            }
            foreach (KeyValuePair<int, int> kv in role.GodHeadNoSave)
            {
                int have;
                role.GodHeadProps.TryGetValue(kv.Key, out have);
                role.GodHeadProps[kv.Key] = have + kv.Value;
            }
            role.GodHeadNoSave.Clear();
            string props;
            string force = GodHeadForce(role, out props);
            conn.SendFields(15147, 0, force, props);
        }

        private void GodHeadAdvance(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int[] adv;
            int count = 0;
            foreach (int points in role.GodHeadProps.Values)
            {
                count += points;
            }
            int ret = 0;
            if (!Tables.GodHeadAdvanceds.TryGetValue(role.Data.GodHeadLevel, out adv) || !Tables.GodHeadRefinings.ContainsKey(role.Data.GodHeadLevel + 1))
            {
                ret = -1;
            }
            else if (count <= adv[0])
            {
                ret = -2;
            }
            else if (role.Data.LingLi < adv[1])
            {
                ret = -3;
            }
            if (0 != ret)
            {
                conn.SendFields(15153, ret);
                return;
            }
            role.Data.LingLi -= adv[1];
            conn.SendFields(15157, role.RoleID, role.Data.LingLi);
            role.Data.GodHeadLevel++;
            string props;
            conn.SendFields(15153, 0, role.Data.GodHeadLevel, GodHeadForce(role, out props));
        }

        private void GoodsLianLing(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods = FindGoods(role.Data.GoodsDataList, req.Long(1));
            int lingLi;
            if (null == goods || goods.Using > 0 || !Tables.GoodsSpirits.TryGetValue(goods.GoodsID, out lingLi))
            {
                conn.SendFields(15154, -1);
                return;
            }
            goods.GCount--;
            if (goods.GCount <= 0)
            {
                role.Data.GoodsDataList.Remove(goods);
            }
            role.Data.LingLi += lingLi;
            SendBag(role);
            conn.SendFields(15154, 0, role.Data.LingLi);
        }

        private void ExpLianLing(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            // 占位: 本级升级经验的十分之一炼成 10 灵力
            long exp = (long)(Tables.LevelUpExperience(role.Data.Level, role.Data.ChangeLifeCount) / 10);
            if (exp <= 0 || role.Data.Experience < exp)
            {
                conn.SendFields(15156, -1);
                return;
            }
            role.Data.Experience -= exp;
            role.Data.LingLi += 10;
            role.LianLingRecords.Add(string.Format("经验{0}炼成灵力10", exp));
            SendLevel(role, false);
            conn.SendFields(15156, 0, role.Data.LingLi);
        }

        private void LianLingRecord(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            conn.SendFields(15161, role.LianLingRecords.ToArray());
        }
    }
}
