// 游戏服务器的替身(stand-in for the game's servers): 充值/直购的下单. 直购项读自 src/Res/Config/ZhiGou.xml
// (一行一套价格方案, 用系统参数 ZhiGouPlate 那套, 没有时用第一套; 子元素 Item 为直购项: ID, jiage 价格, type,
// ProductID, Value, StraightBuyID).
// 直购(3292): "RoleID:ProductID:Value:ZhiGouID" (直购商城只发"RoleID:ZhiGouID"), 记下角色的未付订单, 回复TENCENT_PAYTRY(2010)
//     "0:订单号:价格:直购项ID:type"; 没有这个直购项(StraightBuyID)或商品号不对时 "-1::0:ZhiGouID:0".
//     ProductID 为 "clear" 时: 客户端的支付没有成功, 去掉这个直购项的未付订单, 不回复.
// 每日直购: type 1 而没有页签的直购项, 价格为0的免费. 1306 "RoleID" -> DailyZhiGouGiftInfoList(今天买过的次数: 免费的领过为1,
//     要付钱的总是0); 1307 领免费礼包 "RoleID" -> "结果"(0成功, 2今天领过了, 4背包满), 它的物品(Goods)一个放入背包.
// 支付由平台(米大师)确认; 这里没有支付服务, 订单都不会付款, 所以不发钻石也不加VIP经验.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class ZhiGouRow
    {
        public int ID;
        public string Jiage;
        public int Type;
        public string ProductID;
        public int Value;
        public int StraightBuyID;
        // 直购商城的商品(yeqian页签 > 0): 物品, 描述, 限购次数, 等级
        public int Goods;
        public string Des;
        public int YeQian;
        public int GouMaiNum;
        public int Level;
    }

    public partial class Tables
    {
        /// <summary>
        /// 当前价格方案的直购项
        /// </summary>
        public List<ZhiGouRow> ZhiGouItems = new List<ZhiGouRow>();

        public void LoadZhiGou()
        {
            string plate;
            SystemParams.TryGetValue("ZhiGouPlate", out plate);
            List<XElement> plates = Elements(Path.Combine(ResDir, "Config", "ZhiGou.xml"));
            XElement use = plates.Count > 0 ? plates[0] : null;
            foreach (XElement x in plates)
            {
                if (Str(x, "ID") == plate)
                {
                    use = x;
                }
            }
            if (null == use)
            {
                return;
            }
            foreach (XElement x in use.Elements("Item"))
            {
                ZhiGouRow r = new ZhiGouRow();
                r.ID = Int(x, "ID");
                r.Jiage = Str(x, "jiage");
                r.Type = Int(x, "type");
                r.ProductID = Str(x, "ProductID");
                r.Value = Int(x, "Value");
                r.StraightBuyID = Int(x, "StraightBuyID");
                r.Goods = Int(x, "Goods");
                r.Des = Str(x, "Des");
                r.YeQian = Int(x, "yeqian");
                r.GouMaiNum = Int(x, "GouMaiNum", -1);
                r.Level = Int(x, "Level");
                ZhiGouItems.Add(r);
            }
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 未付的订单: 直购项ID -> 订单号
        /// </summary>
        public Dictionary<int, string> PayOrders = new Dictionary<int, string>();
        /// <summary>
        /// 领每日直购免费礼包的日子
        /// </summary>
        public DateTime DailyFreeGiftDay = DateTime.MinValue;
    }

    public partial class World
    {
        private int _NextPayOrder = 1;

        private void RegisterPay()
        {
            Tables.LoadZhiGou();
            On(3292, ZhiGouOrder);
            On(1306, DailyZhiGouInfo);
            On(1307, TakeDailyZhiGouFreeGift);
        }

        /// <summary>
        /// 每日直购的礼包: type 1 而不在直购商城(没有页签)的直购项
        /// </summary>
        private List<ZhiGouRow> DailyZhiGouGifts()
        {
            List<ZhiGouRow> gifts = new List<ZhiGouRow>();
            foreach (ZhiGouRow r in Tables.ZhiGouItems)
            {
                if (r.Type == 1 && r.YeQian <= 0)
                {
                    gifts.Add(r);
                }
            }
            return gifts;
        }

        private void DailyZhiGouInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            DailyZhiGouGiftInfoList list = new DailyZhiGouGiftInfoList();
            list.giftList = new List<DailyZhiGouGiftInfo>();
            foreach (ZhiGouRow r in DailyZhiGouGifts())
            {
                DailyZhiGouGiftInfo gift = new DailyZhiGouGiftInfo();
                gift.GiftID = r.ID;
                gift.IsFree = r.Jiage == "0" ? 1 : 0;
                gift.BuyTimes = gift.IsFree > 0 && role.DailyFreeGiftDay.Date == DateTime.Now.Date ? 1 : 0;
                list.giftList.Add(gift);
            }
            conn.SendProto(1306, list);
        }

        private void TakeDailyZhiGouFreeGift(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ZhiGouRow free = DailyZhiGouGifts().Find(r => r.Jiage == "0");
            if (role.DailyFreeGiftDay.Date == DateTime.Now.Date)
            {
                conn.SendFields(1307, 2);
                return;
            }
            if (!CanAddGoods(role, free.Goods, 1))
            {
                conn.SendFields(1307, 4);
                return;
            }
            role.DailyFreeGiftDay = DateTime.Now;
            AddGoods(role, free.Goods, 1, true);
            conn.SendFields(1307, 0);
        }

        private void ZhiGouOrder(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            string productID = req.Str(1);
            int zhiGouID = req.Int(3);
            if (req.Count == 2)
            {
                // 直购商城(CANBUYZHIGOU)只带直购ID
                zhiGouID = req.Int(1);
                productID = null;
            }
            if (productID == "clear")
            {
                role.PayOrders.Remove(zhiGouID);
                return;
            }
            ZhiGouRow item = null;
            foreach (ZhiGouRow r in Tables.ZhiGouItems)
            {
                if (r.StraightBuyID == zhiGouID && (null == productID || r.ProductID == productID))
                {
                    item = r;
                }
            }
            if (null == item)
            {
                conn.SendFields(2010, -1, string.Empty, 0, zhiGouID, 0);
                return;
            }
            string token = string.Format("{0}_{1}_{2}", ZoneID, role.RoleID, _NextPayOrder++);
            role.PayOrders[item.ID] = token;
            conn.SendFields(2010, 0, token, item.Jiage, item.ID, item.Type);
        }
    }
}
