// 游戏服务器的替身(stand-in for the game's servers): 合成界面的进阶. 进阶的花费和进阶成的物品是合成表
// src/Res/Config/HeCheng.xml 的一行(GoodsID 进阶成的, NeedGoods "材料ID,数量", Money 金币), 行ID为物品表 Good.xml
// 的 NewJinJie(装备进阶) / JinJie(大天使), 铭文表 Epigraph.xml 的 JinJieID(铭文进阶). 都从背包里的一件进阶, 扣材料
// 和金币, 发背包(236)和金币(138).
// 装备进阶(HECHENG_EQUIP 715): "RoleID:DbID", 换成一件新的(保留强化等级), 回复"1:0:新DbID"; 失败回复"结果:0:-1"
// (HeChengEquipResult: NotFoundItem 没有这件, LackConfig 不能进阶, LackCailiao 材料不足, NotHaveGold 金币不足).
// 大天使(MUEQUIPUPGRADE 608): "RoleID:DbID", 就地换成进阶成的物品, 回复"0:0:DbID" (-1 没有这件, -2 不能进阶,
// -3 材料不足, -4 金币不足).
// 铭文进阶(CMD_EPIGRAPH_ADVANCE 15145): "RoleID:DbID", 换成一件新的, 回复"0:新DbID" (-1 没有这件, -5 不能进阶,
// -16 材料不足, -15 金币不足).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 物品ID -> 装备进阶(NewJinJie) / 大天使(JinJie) / 铭文进阶(Epigraph.xml 的 JinJieID) 的合成ID
        /// </summary>
        public Dictionary<int, int> NewJinJies = new Dictionary<int, int>();
        public Dictionary<int, int> JinJies = new Dictionary<int, int>();
        public Dictionary<int, int> EpigraphJinJies = new Dictionary<int, int>();

        public void LoadJinJie()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Good.xml")))
            {
                NewJinJies[Int(x, "ID")] = Int(x, "NewJinJie");
                JinJies[Int(x, "ID")] = Int(x, "JinJie");
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Epigraph.xml")))
            {
                EpigraphJinJies[Int(x, "GoodsID")] = Int(x, "JinJieID");
            }
        }
    }

    public partial class World
    {
        private void RegisterHeCheng()
        {
            Tables.LoadJinJie();
            On(715, HeChengEquip);
            On(608, DaTianShiUpgrade);
            On(15145, EpigraphAdvance);
        }

        /// <summary>
        /// 扣背包里这件进阶的材料和金币: 0 已扣, 1 没有这件, 2 不能进阶, 3 材料不足, 4 金币不足
        /// </summary>
        private int PayJinJie(RoleState role, long dbID, Dictionary<int, int> jinJies, out GoodsData goods, out HeChengRow row)
        {
            goods = FindGoods(role.Data.GoodsDataList, dbID);
            row = null;
            int heChengID;
            if (null == goods || goods.Using > 0)
            {
                return 1;
            }
            if (!jinJies.TryGetValue(goods.GoodsID, out heChengID) || !Tables.HeChengs.TryGetValue(heChengID, out row))
            {
                return 2;
            }
            if (BagCount(role, row.NeedGoodsID) < row.NeedGoodsCount)
            {
                return 3;
            }
            if (role.Data.Money1 < row.Money)
            {
                return 4;
            }
            role.Data.Money1 -= row.Money;
            TakeGoods(role, row.NeedGoodsID, row.NeedGoodsCount);
            return 0;
        }

        /// <summary>
        /// 把进阶的这件换成一件进阶成的物品(同一格子, 保留强化等级), 返回新的一件
        /// </summary>
        private GoodsData ReplaceGoods(RoleState role, GoodsData goods, int goodsID)
        {
            role.Data.GoodsDataList.Remove(goods);
            GoodsData made = AddGoods(role, goodsID, 1, false);
            made.BagIndex = goods.BagIndex;
            made.Forge_level = goods.Forge_level;
            made.Binding = goods.Binding;
            return made;
        }

        private void HeChengEquip(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods;
            HeChengRow row;
            int ret = PayJinJie(role, req.Long(1), Tables.NewJinJies, out goods, out row);
            if (0 != ret)
            {
                HeChengEquipResult[] results = { HeChengEquipResult.NotFoundItem, HeChengEquipResult.LackConfig, HeChengEquipResult.LackCailiao, HeChengEquipResult.NotHaveGold };
                conn.SendFields(715, (int)results[ret - 1], 0, -1);
                return;
            }
            GoodsData made = ReplaceGoods(role, goods, row.GoodsID);
            SendBag(role);
            SendMoney(role);
            conn.SendFields(715, 1, 0, made.Id);
        }

        private void DaTianShiUpgrade(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods;
            HeChengRow row;
            long dbID = req.Long(1);
            int ret = PayJinJie(role, dbID, Tables.JinJies, out goods, out row);
            if (0 != ret)
            {
                conn.SendFields(608, -ret, 0, dbID);
                return;
            }
            goods.GoodsID = row.GoodsID;
            SendBag(role);
            SendMoney(role);
            conn.SendFields(608, 0, 0, dbID);
        }

        private void EpigraphAdvance(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods;
            HeChengRow row;
            int ret = PayJinJie(role, req.Long(1), Tables.EpigraphJinJies, out goods, out row);
            if (0 != ret)
            {
                int[] results = { -1, -5, -16, -15 };
                conn.SendFields(15145, results[ret - 1], -1);
                return;
            }
            GoodsData made = ReplaceGoods(role, goods, row.GoodsID);
            SendBag(role);
            SendMoney(role);
            conn.SendFields(15145, 0, made.Id);
        }
    }
}
