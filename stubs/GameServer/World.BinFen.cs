// 游戏服务器的替身(stand-in for the game's servers): 缤纷活动的商城、兑换和特权首领(活动的时间和积分见 World.Rewards.cs,
// 活动一直开着). 配置(3305 "RoleID:类型", NotifyConfigInfo): 类型2 商城 Dictionary<ID, ColorfulShopTable>, 类型0 兑换
// Dictionary<ID, ColorfulDuiHuanTable>, 类型3 特权首领 ColorfulBossTable(骷髅王, 个人首领的地图, 要200积分).
// 商城已买的次数(3072 "RoleID") -> ColorfulGiftShopLimitRes; 买(3071 "RoleID:ID") -> ColorfulGiftBGRes(0成功, -7 没有这件,
// -8 次数用完, -11 钱不够, -5 背包满), 扣钱给物品.
// 兑换的次数(3070 "RoleID") -> ColorfulGiftEGRes; 兑换(3073 "RoleID:ID") -> ColorfulGiftShopLimitResData(0成功和这一项换过的
// 次数, -2 没有这一项, -4 次数用完, -6 物品不够, -5 背包满), 拿走要的物品给换来的.
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 缤纷商城各商品买过的次数, 各兑换项换过的次数
        /// </summary>
        public Dictionary<int, int> BinFenShopBought = new Dictionary<int, int>();
        public Dictionary<int, int> BinFenExchanged = new Dictionary<int, int>();
    }

    public partial class World
    {
        private static List<GoodsData> BinFenGoods(int goodsID, int count)
        {
            return new List<GoodsData>() { new GoodsData() { GoodsID = goodsID, GCount = count } };
        }

        /// <summary>
        /// 缤纷商城(品阶商城-礼包, 盒子里列礼包的东西): 药水礼包5钻石(原价10)限买3次, 两个药水礼包1000金币(原价2000)限买1次
        /// </summary>
        private static readonly Dictionary<int, ColorfulShopTable> BinFenShop = new Dictionary<int, ColorfulShopTable>()
        {
            { 1, new ColorfulShopTable() { goumaicishu = 3, useMoneyType = (int)MoneyTypes.YuanBao, useMoneyNum = 5, oldMoneyType = (int)MoneyTypes.YuanBao, oldMoneyNum = 10, jiangli = BinFenGoods(1301, 1) } },
            { 2, new ColorfulShopTable() { goumaicishu = 1, useMoneyType = (int)MoneyTypes.TongQian, useMoneyNum = 1000, oldMoneyType = (int)MoneyTypes.TongQian, oldMoneyNum = 2000, jiangli = BinFenGoods(1301, 2) } },
        };

        /// <summary>
        /// 缤纷兑换: 6个小瓶红药水换一个强化石, 每人2次
        /// </summary>
        private static readonly Dictionary<int, ColorfulDuiHuanTable> BinFenExchanges = new Dictionary<int, ColorfulDuiHuanTable>()
        {
            { 1, new ColorfulDuiHuanTable() { NeedGoods = BinFenGoods(1001, 6), NewGoods = BinFenGoods(1401, 1), MaxNum = 2 } },
        };

        private static readonly ColorfulBossTable BinFenBoss = new ColorfulBossTable() { MonsterID = 9101, MapCode = 2030, LimitValue = 200 };

        private void RegisterBinFen()
        {
            On(3070, BinFenExchangeInfo);
            On(3071, BinFenBuy);
            On(3072, BinFenShopInfo);
            On(3073, BinFenExchange);
        }

        /// <summary>
        /// 缤纷活动的配置(商城2, 兑换0, 特权首领3); 别的类型不是这里的
        /// </summary>
        private bool BinFenConfig(NotifyConfigInfo info)
        {
            if (info.ConfigType == 2)
            {
                info.Data = DataHelperEx.ObjectToBytes(BinFenShop);
            }
            else if (info.ConfigType == 0)
            {
                info.Data = DataHelperEx.ObjectToBytes(BinFenExchanges);
            }
            else if (info.ConfigType == 3)
            {
                info.Data = DataHelperEx.ObjectToBytes(BinFenBoss);
            }
            else
            {
                return false;
            }
            return true;
        }

        private static List<ColorfulGiftShopLimitResData> BinFenNums(Dictionary<int, int> nums)
        {
            List<ColorfulGiftShopLimitResData> list = new List<ColorfulGiftShopLimitResData>();
            foreach (KeyValuePair<int, int> kv in nums)
            {
                list.Add(new ColorfulGiftShopLimitResData() { ID = kv.Key, Num = kv.Value });
            }
            return list;
        }

        private void BinFenShopInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(3072, new ColorfulGiftShopLimitRes() { Limits = BinFenNums(role.BinFenShopBought) });
            }
        }

        private void BinFenBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            ColorfulShopTable row;
            int bought;
            role.BinFenShopBought.TryGetValue(id, out bought);
            ColorfulGiftBGRes res = new ColorfulGiftBGRes();
            if (!BinFenShop.TryGetValue(id, out row))
            {
                res.Res = -7;
            }
            else if (bought >= row.goumaicishu)
            {
                res.Res = -8;
            }
            else if (MoneyOf(role, row.useMoneyType) < row.useMoneyNum)
            {
                res.Res = -11;
            }
            else if (!CanAddGoods(role, row.jiangli[0].GoodsID, row.jiangli[0].GCount))
            {
                res.Res = -5;
            }
            else
            {
                TakeMoney(role, row.useMoneyType, row.useMoneyNum);
                AddGoods(role, row.jiangli[0].GoodsID, row.jiangli[0].GCount, true);
                role.BinFenShopBought[id] = bought + 1;
                AddZhiXianValue(role, ZhiXianBinFen);
            }
            conn.SendProto(3071, res);
        }

        private void BinFenExchangeInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(3070, new ColorfulGiftEGRes() { Limits = BinFenNums(role.BinFenExchanged) });
            }
        }

        private void BinFenExchange(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            ColorfulDuiHuanTable row;
            int num;
            role.BinFenExchanged.TryGetValue(id, out num);
            ColorfulGiftShopLimitResData res = new ColorfulGiftShopLimitResData();
            res.ID = id;
            if (!BinFenExchanges.TryGetValue(id, out row))
            {
                res.Res = -2;
            }
            else if (num >= row.MaxNum)
            {
                res.Res = -4;
            }
            else if (BagCount(role, row.NeedGoods[0].GoodsID) < row.NeedGoods[0].GCount)
            {
                res.Res = -6;
            }
            else if (!CanAddGoods(role, row.NewGoods[0].GoodsID, row.NewGoods[0].GCount))
            {
                res.Res = -5;
            }
            else
            {
                TakeGoods(role, row.NeedGoods[0].GoodsID, row.NeedGoods[0].GCount);
                AddGoods(role, row.NewGoods[0].GoodsID, row.NewGoods[0].GCount, false);
                SendBag(role);
                num++;
                role.BinFenExchanged[id] = num;
            }
            res.Num = num;
            conn.SendProto(3073, res);
        }
    }
}
