// 游戏服务器的替身(stand-in for the game's servers): 商店. 商店和商品读自 src/Res/Config/ShopInfo.xml
// (一行一个商店, 即发给客户端的ShopInfoData) 和 ShopGoods.xml (一行一个商品: ID即商城ID(ShopDataID/SalesID),
// ShopID, PlacesID(有分页的商店为ShangChengFenYe的FenYeID), GoodsID, MoneyType, Price, GouMaiNum(-1不限)...).
// 限购次数按角色记, 在商店的刷新点(RefreshTime秒的周期, 每周RefreshWeekPoint, 每日RefreshTimePoint)或付费刷新后清零.
// 所有商店(2020): "RoleID", 回复AllShopInfoData.
// 查询商店(1920): "RoleID:ShopID", 回复RespondFreshShopItemsData(没有这个商店nResult -2, 不在开放时间-3).
// 付费刷新(1921): "RoleID:ShopID", 扣RefreshCost(商店的Cost货币, 不够时-1; 不能刷新-2), 清零限购次数, 回复同1920.
// 购买(1922): "RoleID:MallID:Num:SalesID:StoreType", 回复ResponseShopBuy: 没有这个商品-1, 次数不够-2, 背包满-3,
//     钱不够-5; 成功时先发背包(236)和这种钱的变化, 再回复0(strCustom "物品ID,数量").
// 常用物品(2021): "RoleID", 回复在商店买过的物品ID(买得多的在前), 以':'连接.
// 直购商城(3291): "RoleID", 回复ZhiGouHuoDongList: ZhiGou.xml当前方案里有页签(yeqian)的直购项, 价格以分计,
//     角色等级不到Level时state 3(否则1); 只有付了款才算买过, 这里没有付款, 买过的次数总是0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public class ShopGoodsRow
    {
        public int ID;
        public int ShopID;
        public int PlacesID;
        public ShopGoodsInfo Info = new ShopGoodsInfo();
        public string JSMall;
        public string GSMall;
        public string FSMall;
        public string SDMall;
    }

    public partial class Tables
    {
        public List<ShopInfoData> Shops = new List<ShopInfoData>();
        public List<ShopGoodsRow> ShopGoods = new List<ShopGoodsRow>();

        public void LoadStore()
        {
            string config = Path.Combine(ResDir, "Config");
            foreach (XElement x in Elements(Path.Combine(config, "ShopInfo.xml")))
            {
                ShopInfoData s = new ShopInfoData();
                s.Id = Int(x, "ID");
                s.OpenVal = Int(x, "OpenVal");
                s.Name = Str(x, "Name");
                s.Cost = Int(x, "Cost");
                s.Picture = Str(x, "Picture");
                s.RefreshTime = Int(x, "RefreshTime");
                s.Style = Int(x, "Style");
                s.RefreshCost = Int(x, "RefreshCost");
                s.RefreshTimePointStr = Str(x, "RefreshTimePoint");
                s.RefreshWeekPointStr = Str(x, "RefreshWeekPoint");
                s.OpenBeginTime = Int(x, "OpenBeginTime");
                s.OpenEndTime = Int(x, "OpenEndTime");
                Shops.Add(s);
            }
            foreach (XElement x in Elements(Path.Combine(config, "ShopGoods.xml")))
            {
                ShopGoodsRow r = new ShopGoodsRow();
                r.ID = Int(x, "ID");
                r.ShopID = Int(x, "ShopID");
                r.PlacesID = Int(x, "PlacesID");
                r.Info.GoodsID = Int(x, "GoodsID");
                r.Info.ZhanMengLv = Int(x, "ZhanMengLv", -1);
                r.Info.MoneyType = Int(x, "MoneyType");
                r.Info.Price = Int(x, "Price");
                r.Info.GouMaiNum = Int(x, "GouMaiNum", -1);
                r.Info.Discount = Int(x, "Discount");
                r.Info.BangDing = Int(x, "BangDing");
                r.Info.ServerBuyMaxNum = Int(x, "ServerBuyMaxNum");
                // 按职业的商品(战士, 弓箭手, 法师, 圣导师), 没有时都是这个物品
                r.JSMall = OrGoods(Str(x, "JSMall"), r.Info.GoodsID);
                r.GSMall = OrGoods(Str(x, "GSMall"), r.Info.GoodsID);
                r.FSMall = OrGoods(Str(x, "FSMall"), r.Info.GoodsID);
                r.SDMall = OrGoods(Str(x, "SDMall"), r.Info.GoodsID);
                ShopGoods.Add(r);
            }
        }

        private static string OrGoods(string value, int goodsID)
        {
            return string.IsNullOrEmpty(value) ? goodsID.ToString() : value;
        }

        public ShopInfoData GetShop(int shopID)
        {
            foreach (ShopInfoData s in Shops)
            {
                if (s.Id == shopID)
                {
                    return s;
                }
            }
            return null;
        }

        public ShopGoodsRow GetShopGoods(int mallID)
        {
            foreach (ShopGoodsRow r in ShopGoods)
            {
                if (r.ID == mallID)
                {
                    return r;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 一个商品买过的次数, 和最后一次买的时间(早于商店的刷新点时作废)
    /// </summary>
    public class ShopBuyRecord
    {
        public int Count;
        public DateTime Time;
    }

    public partial class RoleState
    {
        /// <summary>
        /// 商城ID -> 限购期内买过的次数
        /// </summary>
        public Dictionary<int, ShopBuyRecord> ShopBuys = new Dictionary<int, ShopBuyRecord>();
        /// <summary>
        /// 商店ID -> 最后一次付费刷新的时间
        /// </summary>
        public Dictionary<int, DateTime> ShopRefreshed = new Dictionary<int, DateTime>();
        /// <summary>
        /// 物品ID -> 在商店买过的总数
        /// </summary>
        public Dictionary<int, int> ShopBoughtGoods = new Dictionary<int, int>();
    }

    public partial class World
    {
        private void RegisterStore()
        {
            Tables.LoadStore();
            On(2020, AllShops);
            On(1920, StoreList);
            On(1921, StoreRefresh);
            On(1922, StoreBuy);
            On(2021, FrequentlyBoughtGoods);
            On(3291, ZhiGouStoreList);
        }

        #region 刷新点和次数

        /// <summary>
        /// 商店这一期的开始: 限购次数从这时起算
        /// </summary>
        private static DateTime ShopPeriodStart(ShopInfoData shop, DateTime now)
        {
            DateTime weekStart = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
            if (shop.RefreshTime > 0)
            {
                long cycles = (long)((now - weekStart).TotalSeconds / shop.RefreshTime);
                return weekStart.AddSeconds(cycles * shop.RefreshTime);
            }
            TimeSpan point;
            if (!TimeSpan.TryParse(string.IsNullOrEmpty(shop.RefreshTimePointStr) ? "0:00" : shop.RefreshTimePointStr, out point))
            {
                point = TimeSpan.Zero;
            }
            int weekDay;
            if (int.TryParse(shop.RefreshWeekPointStr, out weekDay) && weekDay >= 1 && weekDay <= 7)
            {
                DateTime start = weekStart.AddDays(weekDay - 1) + point;
                return start <= now ? start : start.AddDays(-7);
            }
            if (!string.IsNullOrEmpty(shop.RefreshTimePointStr))
            {
                DateTime start = now.Date + point;
                return start <= now ? start : start.AddDays(-1);
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// 这一期(上次刷新点或付费刷新之后)买过的次数
        /// </summary>
        private int ShopBuyTimes(RoleState role, ShopInfoData shop, ShopGoodsRow row)
        {
            ShopBuyRecord rec;
            if (!role.ShopBuys.TryGetValue(row.ID, out rec))
            {
                return 0;
            }
            DateTime start = ShopPeriodStart(shop, DateTime.Now);
            DateTime refreshed;
            if (role.ShopRefreshed.TryGetValue(shop.Id, out refreshed) && refreshed > start)
            {
                start = refreshed;
            }
            return rec.Time >= start ? rec.Count : 0;
        }

        private static bool ShopInTime(ShopInfoData shop)
        {
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return (shop.OpenBeginTime <= 0 || now >= shop.OpenBeginTime) && (shop.OpenEndTime <= 0 || now < shop.OpenEndTime);
        }

        #endregion 刷新点和次数

        #region 货币

        /// <summary>
        /// 角色有多少这种钱; 商店不收的钱为-1
        /// </summary>
        private static long MoneyOf(RoleState role, int moneyType)
        {
            switch ((MoneyTypes)moneyType)
            {
                case MoneyTypes.TongQian:
                    return role.Data.Money1;
                case MoneyTypes.YinLiang:
                    return role.Data.YinLiang;
                case MoneyTypes.YuanBao:
                    return role.Data.UserMoney;
                case MoneyTypes.BindYuanBao:
                    return role.Data.Gold;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// 扣钱并告诉客户端
        /// </summary>
        private void TakeMoney(RoleState role, int moneyType, long amount)
        {
            switch ((MoneyTypes)moneyType)
            {
                case MoneyTypes.TongQian:
                    role.Data.Money1 -= amount;
                    SendMoney(role);
                    break;
                case MoneyTypes.YinLiang:
                    role.Data.YinLiang -= (int)amount;
                    SendYinLiang(role);
                    break;
                case MoneyTypes.YuanBao:
                    role.Data.UserMoney -= (int)amount;
                    role.ConsumedZuanShi += (int)amount;
                    SendUserMoney(role);
                    break;
                case MoneyTypes.BindYuanBao:
                    role.Data.Gold -= (int)amount;
                    SendGold(role);
                    break;
            }
        }

        #endregion 货币

        private void AllShops(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            AllShopInfoData ret = new AllShopInfoData();
            ret.ShopInfoList.AddRange(Tables.Shops);
            conn.SendProto(2020, ret);
        }

        private RespondFreshShopItemsData ShopItems(RoleState role, int shopID)
        {
            RespondFreshShopItemsData ret = new RespondFreshShopItemsData();
            ret.nShopType = shopID;
            ret.shopItemDatas = new List<ShopItemData>();
            ShopInfoData shop = Tables.GetShop(shopID);
            if (null == shop || shop.OpenVal <= 0)
            {
                ret.nResult = -2;
                return ret;
            }
            if (!ShopInTime(shop))
            {
                ret.nResult = -3;
                return ret;
            }
            foreach (ShopGoodsRow row in Tables.ShopGoods)
            {
                if (row.ShopID != shopID)
                {
                    continue;
                }
                ShopItemData item = new ShopItemData();
                item.PlacesID = row.PlacesID;
                item.ShopDataID = row.ID;
                item.SalesID = row.ID;
                item.BuyTimes = ShopBuyTimes(role, shop, row);
                item.goodsInfo = row.Info;
                item.JSMall = row.JSMall;
                item.GSMall = row.GSMall;
                item.FSMall = row.FSMall;
                item.SDMall = row.SDMall;
                ret.shopItemDatas.Add(item);
            }
            ret.nResult = 0;
            return ret;
        }

        private void StoreList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            conn.SendProto(1920, ShopItems(role, req.Int(1)));
        }

        private void StoreRefresh(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int shopID = req.Int(1);
            ShopInfoData shop = Tables.GetShop(shopID);
            if (null == shop || shop.RefreshCost <= 0 || MoneyOf(role, shop.Cost) < 0)
            {
                RespondFreshShopItemsData none = new RespondFreshShopItemsData();
                none.nShopType = shopID;
                none.nResult = -2;
                conn.SendProto(1921, none);
                return;
            }
            if (MoneyOf(role, shop.Cost) < shop.RefreshCost)
            {
                RespondFreshShopItemsData poor = new RespondFreshShopItemsData();
                poor.nShopType = shopID;
                poor.nResult = -1;
                conn.SendProto(1921, poor);
                return;
            }
            TakeMoney(role, shop.Cost, shop.RefreshCost);
            role.ShopRefreshed[shopID] = DateTime.Now;
            conn.SendProto(1921, ShopItems(role, shopID));
        }

        private void StoreBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int mallID = req.Int(1);
            int num = req.Int(2);
            ResponseShopBuy ret = new ResponseShopBuy();
            ret.strCustom = string.Empty;
            ShopGoodsRow row = Tables.GetShopGoods(mallID);
            ShopInfoData shop = null != row ? Tables.GetShop(row.ShopID) : null;
            ret.nShopTabID = null != shop ? shop.Id : 0;
            if (null == shop || shop.OpenVal <= 0 || !ShopInTime(shop) || num <= 0 || MoneyOf(role, row.Info.MoneyType) < 0)
            {
                ret.nResult = -1;
                conn.SendProto(1922, ret);
                return;
            }
            int bought = ShopBuyTimes(role, shop, row);
            if (row.Info.GouMaiNum >= 0 && bought + num > row.Info.GouMaiNum)
            {
                ret.nResult = -2;
                conn.SendProto(1922, ret);
                return;
            }
            long cost = (long)row.Info.Price * num;
            if (MoneyOf(role, row.Info.MoneyType) < cost)
            {
                ret.nResult = -5;
                conn.SendProto(1922, ret);
                return;
            }
            if (!CanAddGoods(role, row.Info.GoodsID, num))
            {
                ret.nResult = -3;
                conn.SendProto(1922, ret);
                return;
            }
            ShopBuyRecord rec = new ShopBuyRecord();
            rec.Count = bought + num;
            rec.Time = DateTime.Now;
            role.ShopBuys[row.ID] = rec;
            int total;
            role.ShopBoughtGoods.TryGetValue(row.Info.GoodsID, out total);
            role.ShopBoughtGoods[row.Info.GoodsID] = total + num;
            AddGoods(role, row.Info.GoodsID, num, false);
            SendBag(role);
            // 钱先到, 客户端收到购买成功时按新的余额重新标价格的颜色
            TakeMoney(role, row.Info.MoneyType, cost);
            ret.nResult = 0;
            ret.strCustom = row.Info.GoodsID + "," + num;
            conn.SendProto(1922, ret);
        }

        private void FrequentlyBoughtGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<int> ids = new List<int>(role.ShopBoughtGoods.Keys);
            ids.Sort((a, b) => role.ShopBoughtGoods[b] != role.ShopBoughtGoods[a] ? role.ShopBoughtGoods[b].CompareTo(role.ShopBoughtGoods[a]) : a.CompareTo(b));
            List<object> fields = new List<object>();
            foreach (int id in ids)
            {
                fields.Add(id);
            }
            conn.SendFields(2021, fields.ToArray());
        }

        private void ZhiGouStoreList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ZhiGouHuoDongList ret = new ZhiGouHuoDongList();
            ret.zhiGouList = new List<ZhiGouHuoDongData>();
            foreach (ZhiGouRow r in Tables.ZhiGouItems)
            {
                if (r.YeQian <= 0)
                {
                    continue;
                }
                ZhiGouHuoDongData d = new ZhiGouHuoDongData();
                d.id = r.StraightBuyID;
                d.state = role.Data.Level < r.Level ? 3 : 1;
                d.tiaojiancanshu = r.Level;
                d.yeqian = r.YeQian;
                d.wupinID = r.Goods;
                d.zhekou = "-1";
                d.goumaicishu = r.GouMaiNum;
                d.jiage = float.Parse(r.Jiage, System.Globalization.CultureInfo.InvariantCulture) * 100;
                d.miaoshu = r.Des;
                ret.zhiGouList.Add(d);
            }
            conn.SendProto(3291, ret);
        }
    }
}
