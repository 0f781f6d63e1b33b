// 游戏服务器的替身(stand-in for the game's servers): 入口界面打开的炼炉强化和道具合成.
// 强化的花费读自 src/Res/Config/CQQiangHua.xml (一行一个强化等级 Level: Money, Prop_0 "材料ID,数量",
// Chance_0 成功几率). 866: "RoleID:DbID", 把装备从Forge_level强化到Forge_level+1, 回复
// "结果:DbID:强化等级:材料消耗:绑定" (0 成功, 2 失败(花费照扣), 3 不是装备, 4 没有装备, 5 已到上限,
// 8 材料不足, 9 金币不足).
// 合成读自 src/Res/Config/HeCheng.xml (ID, GoodsID 合成出的物品, NeedGoods "材料ID,数量", Money).
// GET_MERGENEWGOODS(132): "RoleID:ID", 回复"RoleID:结果:新物品DbID:0" (0 成功, -1 没有这个合成,
// -2 材料不足, -3 金币不足, -4 背包满).
// 神格: 15152 "RoleID", 回复"主神格ID:战力:已保存表:未保存表"(表为"神格ID,值|神格ID,值"); 战力为各神格
// 已保存的精炼值乘 src/Res/Config/Divinity.xml 的 RoleProperty("属性ID,每点的值;...")每点的值之和.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class QiangHuaRow
    {
        public int Level;
        public long Money;
        public int PropID;
        public int PropCount;
        public double Chance;
    }

    public class HeChengRow
    {
        public int ID;
        public int GoodsID;
        public int NeedGoodsID;
        public int NeedGoodsCount;
        public long Money;
    }

    public partial class RoleState
    {
        /// <summary>
        /// 主神格ID和各神格已保存的精炼值
        /// </summary>
        public int GodHeadMain;
        public Dictionary<int, int> GodHeadProps = new Dictionary<int, int>();
    }

    public partial class Tables
    {
        /// <summary>
        /// 神格ID -> 一点精炼值的各属性值之和
        /// </summary>
        public Dictionary<int, double> DivinityPoints = new Dictionary<int, double>();

        public void LoadDivinity()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Divinity.xml")))
            {
                double sum = 0;
                foreach (string item in Str(x, "RoleProperty").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    double value;
                    double.TryParse(item.Split(',')[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                    sum += value;
                }
                DivinityPoints[Int(x, "ID")] = sum;
            }
        }

        public Dictionary<int, HeChengRow> HeChengs = new Dictionary<int, HeChengRow>();

        public void LoadHeCheng()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "HeCheng.xml")))
            {
                HeChengRow r = new HeChengRow();
                r.ID = Int(x, "ID");
                r.GoodsID = Int(x, "GoodsID");
                string[] need = Str(x, "NeedGoods").Split(',');
                r.NeedGoodsID = int.Parse(need[0]);
                r.NeedGoodsCount = int.Parse(need[1]);
                r.Money = Int(x, "Money");
                HeChengs[r.ID] = r;
            }
        }

        public Dictionary<int, QiangHuaRow> QiangHuas = new Dictionary<int, QiangHuaRow>();

        public void LoadQiangHua()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "CQQiangHua.xml")))
            {
                QiangHuaRow r = new QiangHuaRow();
                r.Level = Int(x, "Level");
                r.Money = Int(x, "Money");
                string[] prop = Str(x, "Prop_0").Split('|')[0].Split(',');
                if (prop.Length == 2)
                {
                    r.PropID = int.Parse(prop[0]);
                    r.PropCount = int.Parse(prop[1]);
                }
                double.TryParse(Str(x, "Chance_0"), NumberStyles.Float, CultureInfo.InvariantCulture, out r.Chance);
                QiangHuas[r.Level] = r;
            }
        }
    }

    public partial class World
    {
        private void RegisterScreensB()
        {
            Tables.LoadQiangHua();
            Tables.LoadHeCheng();
            Tables.LoadDivinity();
            On(866, QiangHua);
            On(132, MergeNewGoods);
            On(15152, GodHeadData);
        }

        private int BagCount(RoleState role, int goodsID)
        {
            int count = 0;
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                if (g.GoodsID == goodsID && g.Using <= 0 && g.Site == SiteBag)
                {
                    count += g.GCount;
                }
            }
            return count;
        }

        /// <summary>
        /// 从背包里拿走count个goodsID(调用前已核对够数)
        /// </summary>
        private void TakeGoods(RoleState role, int goodsID, int count)
        {
            foreach (GoodsData g in role.Data.GoodsDataList.ToArray())
            {
                if (count > 0 && g.GoodsID == goodsID && g.Using <= 0 && g.Site == SiteBag)
                {
                    int take = Math.Min(count, g.GCount);
                    g.GCount -= take;
                    count -= take;
                    if (g.GCount <= 0)
                    {
                        role.Data.GoodsDataList.Remove(g);
                    }
                }
            }
        }

        private void QiangHua(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
            QiangHuaRow row = null;
            int ret = 0;
            if (null == goods || null == info)
            {
                ret = 4;
            }
            else if (info.Categoriy < 0 || info.Categoriy >= 33)
            {
                ret = 3;
            }
            else if (!Tables.QiangHuas.TryGetValue(goods.Forge_level + 1, out row))
            {
                ret = 5;
            }
            else if (BagCount(role, row.PropID) < row.PropCount)
            {
                ret = 8;
            }
            else if (role.Data.Money1 < row.Money)
            {
                ret = 9;
            }
            if (0 != ret)
            {
                conn.SendFields(866, ret, dbID, null != goods ? goods.Forge_level : 0, 0, null != goods ? goods.Binding : 0);
                return;
            }

            role.Data.Money1 -= row.Money;
            TakeGoods(role, row.PropID, row.PropCount);
            ret = _Random.NextDouble() < row.Chance ? 0 : 2;
            if (0 == ret)
            {
                goods.Forge_level++;
            }
            SendBag(role);
            conn.SendFields(866, ret, dbID, goods.Forge_level, row.PropCount, goods.Binding);
            SendMoney(role);
        }

        private void MergeNewGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            HeChengRow row;
            int ret = 0;
            if (!Tables.HeChengs.TryGetValue(req.Int(1), out row))
            {
                ret = -1;
            }
            else if (BagCount(role, row.NeedGoodsID) < row.NeedGoodsCount)
            {
                ret = -2;
            }
            else if (role.Data.Money1 < row.Money)
            {
                ret = -3;
            }
            else if (!CanAddGoods(role, row.GoodsID, 1))
            {
                ret = -4;
            }
            if (0 != ret)
            {
                conn.SendFields(132, role.RoleID, ret, -1, 0);
                return;
            }
            role.Data.Money1 -= row.Money;
            TakeGoods(role, row.NeedGoodsID, row.NeedGoodsCount);
            GoodsData goods = AddGoods(role, row.GoodsID, 1, true);
            conn.SendFields(132, role.RoleID, 0, goods.Id, 0);
            SendMoney(role);
        }

        private void GodHeadData(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            string props;
            string force = GodHeadForce(role, out props);
            conn.SendFields(15152, role.GodHeadMain, force, props, string.Empty);
        }
    }
}
