// 游戏服务器的替身(stand-in for the game's servers): 背包和物品: 按位置列出, 使用, 出售, 穿脱,
// 放入/取出仓库, 整理, 鉴定. 物品的数据就是角色RoleData.GoodsDataList(背包, Site 0)和仓库(Site -1000).
// 新物品没有期限(Endtime 为客户端的 ConstGoodsEndTime); Good.xml 给了鉴定价(LieShaPrice)的物品未鉴定, 铭文带上
// Epigraph.xml 里它那一行的随机属性(RandomProps "属性ID,值|…")和套装(SuitID). 激活称号的物品用来激活称号(World.Titles.cs).
// 礼包(GoodsPack.xml 有它的一行, Item "物品ID,数量|…")用来打开: 拿走一个, 里面的物品放进背包(放不下时不开, -3).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 物品ID -> 鉴定要的金币(Good.xml LieShaPrice, 有的才要鉴定)
        /// </summary>
        public Dictionary<int, int> LieShaPrices = new Dictionary<int, int>();

        /// <summary>
        /// 铭文的物品ID -> 随机属性(Epigraph.xml RandomProps)
        /// </summary>
        public Dictionary<int, Dictionary<long, double>> EpigraphRandomProps = new Dictionary<int, Dictionary<long, double>>();

        /// <summary>
        /// 铭文的物品ID -> 铭文套装(Epigraph.xml SuitID)
        /// </summary>
        public Dictionary<int, int> EpigraphSuitIDs = new Dictionary<int, int>();

        /// <summary>
        /// 礼包的物品ID -> 里面的物品(GoodsPack.xml Item "物品ID,数量|…")
        /// </summary>
        public Dictionary<int, List<int[]>> GoodsPacks = new Dictionary<int, List<int[]>>();

        public void LoadGoodsMarks()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Good.xml")))
            {
                if (Int(x, "LieShaPrice") > 0)
                {
                    LieShaPrices[Int(x, "ID")] = Int(x, "LieShaPrice");
                }
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Epigraph.xml")))
            {
                Dictionary<long, double> props = new Dictionary<long, double>();
                foreach (string item in Str(x, "RandomProps").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = item.Split(',');
                    props[long.Parse(f[0])] = double.Parse(f[1], CultureInfo.InvariantCulture);
                }
                EpigraphRandomProps[Int(x, "GoodsID")] = props;
                EpigraphSuitIDs[Int(x, "GoodsID")] = Int(x, "SuitID");
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GoodsPack.xml")))
            {
                List<int[]> items = new List<int[]>();
                foreach (string item in Str(x, "Item").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = item.Split(',');
                    items.Add(new int[] { int.Parse(f[0]), int.Parse(f[1]) });
                }
                GoodsPacks[Int(x, "ID")] = items;
            }
        }
    }

    public partial class World
    {
        public const int SiteBag = 0;
        public const int SiteWarehouse = -1000;

        /// <summary>
        /// 没有期限的物品的开始和结束时间(客户端的 GoodsManager.ConstGoodsEndTime)
        /// </summary>
        public const string NoEndTime = "1900-01-01 12:00:00";

        private void RegisterGoods()
        {
            Tables.LoadGoodsMarks();
            // GETGOODSLISTBYSITE: "RoleID:Site", 回复该位置的List<GoodsData>
            On(TCPGameServerCmds.CMD_GETGOODSLISTBYSITE, GoodsListBySite);
            // USEGOODS: "RoleID:DbID:GoodsID:Count"(DbID为-1时按GoodsID), 回复SC_SprUseGoods
            On(TCPGameServerCmds.CMD_SPR_USEGOODS, UseGoods);
            // NPC_SALEOUT: "RoleID:DbID:NpcID:Site:Param1:Param2:Count",
            // 回复"状态:RoleID:DbID:-1:-1:-1:-1:得到的金币", 再发金币变化(138)
            On(124, SaleGoods);
            // 一键出售(NPC_SALEOUT 一键): "RoleID:类型:DbID,DbID,…:Param", 类型不分: 列出的物品里卖得掉的
            // (没穿着, SaleStatus 允许)整格按出售价卖掉; 每五件回一个124(同出售的格式, 字段2-6是卖掉的DbID,
            // 字段7是这几件得的金币, 客户端按DbID删掉它们), 再发金币; 一件也卖不掉时不回
            On(129, QuickSaleGoods);
            // MOD_GOODS: "RoleID:ModType:DbID:GoodsID:IsUsing:Site:GCount:BagIndex:Extra"
            // (1穿上, 2脱下, 3换位置如放入仓库), 回复SCModGoods
            On(TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoods);
            // RESETBAG: "RoleID", 整理背包, 回复整理后的List<GoodsData>
            On(TCPGameServerCmds.CMD_SPR_RESETBAG, ResetBag);
            // GETGOODSBYDBID: "RoleID:OtherRoleID:DbID", 回复GoodsData
            On(356, GoodsByDbID);
            // EXTBAGNUMBYYUANBAO: "RoleID:格子数:是否用钻石", 回复"RoleID:背包格子数:结果"
            // (钻石每格10个, 不够时-1; 免费开要在线满 格子数*10 分钟, 不到时-2; 最多200格, 超过-3)
            On(411, ExtendBag);
            // IDENTIFIED: "RoleID:DbID", 扣鉴定价的金币, 回复"DbID:0"; 没有这件未鉴定的物品或金币不够回复"DbID:-1"
            On(1926, IdentifyGoods);
        }

        #region 物品的增减

        private long NewGoodsDbID()
        {
            return _NextGoodsDbID++;
        }

        private int FreeBagIndex(RoleState role)
        {
            HashSet<int> used = new HashSet<int>();
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                if (g.Using <= 0)
                {
                    used.Add(g.BagIndex);
                }
            }
            for (int i = 0; i < role.Data.BagNum; i++)
            {
                if (!used.Contains(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 放入背包: 先叠到同样的物品上(每格不超过GridNum, apart 时不叠), 余下的放新格子; 返回最后放入的那格
        /// </summary>
        private GoodsData AddGoods(RoleState role, int goodsID, int count, bool notify, bool apart = false)
        {
            GoodsInfo info = Tables.GetGoods(goodsID);
            int gridNum = null != info ? info.GridNum : 1;
            GoodsData last = null;
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                if (count <= 0)
                {
                    break;
                }
                if (!apart && g.GoodsID == goodsID && g.Using <= 0 && g.Site == SiteBag && g.GCount < gridNum)
                {
                    int add = Math.Min(count, gridNum - g.GCount);
                    g.GCount += add;
                    count -= add;
                    last = g;
                }
            }
            while (count > 0)
            {
                GoodsData g = new GoodsData();
                g.Id = NewGoodsDbID();
                g.GoodsID = goodsID;
                g.GCount = Math.Min(count, gridNum);
                g.Site = SiteBag;
                g.BagIndex = FreeBagIndex(role);
                g.Starttime = NoEndTime;
                g.Endtime = NoEndTime;
                g.GainTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                g.Props = string.Empty;
                g.Jewellist = string.Empty;
                g.nIdentified = Tables.LieShaPrices.ContainsKey(goodsID) ? 0 : 1;
                Dictionary<long, double> randomProps;
                if (Tables.EpigraphRandomProps.TryGetValue(goodsID, out randomProps))
                {
                    g.Epigraph_RandomProps = new Dictionary<long, double>(randomProps);
                    g.Epigraph_SuitId = Tables.EpigraphSuitIDs[goodsID];
                }
                role.Data.GoodsDataList.Add(g);
                count -= g.GCount;
                last = g;
            }
            if (notify && role.Online)
            {
                SendBag(role);
            }
            return last;
        }

        /// <summary>
        /// 背包里的格子数(不算身上穿的)
        /// </summary>
        private int BagUsed(RoleState role)
        {
            int n = 0;
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                if (g.Using <= 0)
                {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// 放得下count个goodsID吗
        /// </summary>
        private bool CanAddGoods(RoleState role, int goodsID, int count)
        {
            return BagUsed(role) + NewCells(role, goodsID, count) <= role.Data.BagNum;
        }

        /// <summary>
        /// 放入count个goodsID要占的新格子数(先叠到已有的上)
        /// </summary>
        private int NewCells(RoleState role, int goodsID, int count)
        {
            GoodsInfo info = Tables.GetGoods(goodsID);
            int gridNum = null != info ? info.GridNum : 1;
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                if (g.GoodsID == goodsID && g.Using <= 0 && g.GCount < gridNum)
                {
                    count -= gridNum - g.GCount;
                }
            }
            if (count <= 0)
            {
                return 0;
            }
            return (count + gridNum - 1) / gridNum;
        }

        private GoodsData FindGoods(List<GoodsData> list, long dbID)
        {
            foreach (GoodsData g in list)
            {
                if (g.Id == dbID)
                {
                    return g;
                }
            }
            return null;
        }

        /// <summary>
        /// 把整个背包发给客户端(RESETBAG, 客户端整个换掉roleData.GoodsDataList)
        /// </summary>
        private void SendBag(RoleState role)
        {
            role.Conn.SendProto((int)TCPGameServerCmds.CMD_SPR_RESETBAG, role.Data.GoodsDataList);
        }

        private void SendMoney(RoleState role)
        {
            if (role.Online)
            {
                role.Conn.SendFields(138, role.RoleID, role.Data.Money1);
            }
        }

        private void SendUserMoney(RoleState role)
        {
            if (role.Online)
            {
                role.Conn.SendFields(169, role.RoleID, role.Data.UserMoney);
            }
        }

        private void SendYinLiang(RoleState role)
        {
            if (role.Online)
            {
                role.Conn.SendFields(170, role.RoleID, role.Data.YinLiang);
            }
        }

        private void SendGold(RoleState role)
        {
            if (role.Online)
            {
                role.Conn.SendFields(398, role.RoleID, role.Data.Gold);
            }
        }

        /// <summary>
        /// 提示(NOTIFYMSG 195: "类型:显示位置:内容:频道", 内容中的':'写成"``")
        /// </summary>
        private void SendHint(RoleState role, string text)
        {
            if (role.Online)
            {
                role.Conn.SendFields(195, (int)ProcessNotifyMsgTypes.SHOW_NOTIFY_MSG, 2, text.Replace(":", "``"), 500);
            }
        }

        #endregion 物品的增减

        private void GoodsListBySite(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int site = req.Int(1);
            List<GoodsData> list = new List<GoodsData>();
            if (site == SiteWarehouse)
            {
                list.AddRange(role.Warehouse);
            }
            else
            {
                foreach (GoodsData g in role.Data.GoodsDataList)
                {
                    if (g.Site == site)
                    {
                        list.Add(g);
                    }
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_GETGOODSLISTBYSITE, list);
        }

        private void UseGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            int goodsID = req.Int(2);
            int count = Math.Max(1, req.Int(3));
            GoodsData goods = null;
            if (dbID >= 0)
            {
                goods = FindGoods(role.Data.GoodsDataList, dbID);
            }
            else
            {
                foreach (GoodsData g in role.Data.GoodsDataList)
                {
                    if (g.GoodsID == goodsID && g.Using <= 0)
                    {
                        goods = g;
                        break;
                    }
                }
            }
            SC_SprUseGoods ret = new SC_SprUseGoods();
            ret.DbId = dbID;
            GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
            if (null == goods || goods.GCount < count || goods.Using > 0)
            {
                ret.Error = -1;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_USEGOODS, ret);
                return;
            }
            if (UseTitleGoods(conn, role, goods, ret))
            {
                return;
            }
            List<int[]> pack;
            if (Tables.GoodsPacks.TryGetValue(goods.GoodsID, out pack))
            {
                OpenGoodsPack(conn, role, goods, count, pack, ret);
                return;
            }
            if (null == info || string.IsNullOrEmpty(info.ExecMagic))
            {
                // 不能使用的物品
                ret.Error = -2;
                ret.DbId = goods.Id;
                ret.Cnt = goods.GCount;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_USEGOODS, ret);
                return;
            }

            TakeUsedGoods(conn, role, goods, count, ret);

            // 物品的效果: ExecMagic "效果,数值"
            string[] magic = info.ExecMagic.Split(',');
            int value = 0;
            if (magic.Length > 1)
            {
                int.TryParse(magic[1], out value);
            }
            switch (magic[0])
            {
                case "ADD_LIFE":
                    role.Data.LifeV = Math.Min(role.Data.MaxLifeV, role.Data.LifeV + value * count);
                    break;
                case "ADD_MAGIC":
                    role.Data.MagicV = Math.Min(role.Data.MaxMagicV, role.Data.MagicV + value * count);
                    break;
                case "ADD_GUOSHI":
                    AddGuoShi(role, value, count);
                    break;
                case "GOTO_MAP":
                    {
                        MapInfo map;
                        if (Tables.Maps.TryGetValue(value, out map))
                        {
                            MoveToMapAndTell(role, map);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 用掉count个物品(用完的移出背包), 回复159 成功和剩下的数量
        /// </summary>
        private void TakeUsedGoods(ClientConnection conn, RoleState role, GoodsData goods, int count, SC_SprUseGoods ret)
        {
            goods.GCount -= count;
            if (goods.GCount <= 0)
            {
                role.Data.GoodsDataList.Remove(goods);
            }
            ret.Error = 0;
            ret.DbId = goods.Id;
            ret.Cnt = Math.Max(0, goods.GCount);
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_USEGOODS, ret);
        }

        /// <summary>
        /// 打开count个礼包: 里面的物品放进背包, 再发整个背包; 放不下(用完的礼包空出的格子也算)时不开, 回复-3
        /// </summary>
        private void OpenGoodsPack(ClientConnection conn, RoleState role, GoodsData goods, int count, List<int[]> pack, SC_SprUseGoods ret)
        {
            int cells = goods.GCount == count ? -1 : 0;
            foreach (int[] item in pack)
            {
                cells += NewCells(role, item[0], item[1] * count);
            }
            ret.DbId = goods.Id;
            if (BagUsed(role) + cells > role.Data.BagNum)
            {
                ret.Error = -3;
                ret.Cnt = goods.GCount;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_USEGOODS, ret);
                return;
            }
            TakeUsedGoods(conn, role, goods, count, ret);
            foreach (int[] item in pack)
            {
                AddGoods(role, item[0], item[1] * count, false);
            }
            SendBag(role);
        }

        private int SalePrice(GoodsData goods)
        {
            GoodsInfo info = Tables.GetGoods(goods.GoodsID);
            if (null == info || info.SaleStatus <= 0)
            {
                return -1;
            }
            return info.Price;
        }

        private void SaleGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            int price = null != goods ? SalePrice(goods) : -1;
            if (null == goods || goods.Using > 0 || price < 0)
            {
                conn.SendFields(124, -1, role.RoleID, dbID, -1, -1, -1, -1, 0);
                return;
            }
            int count = req.Int(6, goods.GCount);
            if (count <= 0 || count > goods.GCount)
            {
                count = goods.GCount;
            }
            long money = (long)price * count;
            goods.GCount -= count;
            long soldDbID = goods.Id;
            if (goods.GCount <= 0)
            {
                role.Data.GoodsDataList.Remove(goods);
            }
            role.Data.Money1 += money;
            // 卖掉一部分时客户端不删除该格, 用整个背包更新数量
            conn.SendFields(124, 0, role.RoleID, goods.GCount <= 0 ? soldDbID : -1, -1, -1, -1, -1, money);
            if (goods.GCount > 0)
            {
                SendBag(role);
            }
            SendMoney(role);
        }

        private void QuickSaleGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<long> sold = new List<long>();
            long money = 0;
            int count = 0;
            foreach (string id in req.Str(2).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                GoodsData goods = FindGoods(role.Data.GoodsDataList, long.Parse(id));
                int price = null != goods ? SalePrice(goods) : -1;
                if (null == goods || goods.Using > 0 || price < 0)
                {
                    continue;
                }
                long got = (long)price * goods.GCount;
                money += got;
                role.Data.Money1 += got;
                role.Data.GoodsDataList.Remove(goods);
                sold.Add(goods.Id);
                count++;
                if (sold.Count == 5)
                {
                    SendQuickSale(conn, role, sold, money);
                    sold.Clear();
                    money = 0;
                }
            }
            if (sold.Count > 0)
            {
                SendQuickSale(conn, role, sold, money);
            }
            if (count > 0)
            {
                SendMoney(role);
            }
        }

        private void SendQuickSale(ClientConnection conn, RoleState role, List<long> sold, long money)
        {
            long[] ids = new long[] { -1, -1, -1, -1, -1 };
            for (int i = 0; i < sold.Count; i++)
            {
                ids[i] = sold[i];
            }
            conn.SendFields(124, 0, role.RoleID, ids[0], ids[1], ids[2], ids[3], ids[4], money);
        }

        private void ModGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || ModPetGoods(conn, role, req) || ModDigGoods(conn, role, req))
            {
                return;
            }
            int modType = req.Int(1);
            long dbID = req.Long(2);
            int isUsing = req.Int(4);
            int site = req.Int(5);
            int bagIndex = req.Int(7);

            SCModGoods ret = new SCModGoods();
            ret.ID = dbID;
            ret.ModType = modType;
            List<GoodsData> from = role.Data.GoodsDataList;
            GoodsData goods = FindGoods(from, dbID);
            if (null == goods)
            {
                from = role.Warehouse;
                goods = FindGoods(from, dbID);
            }
            if (null == goods)
            {
                ret.State = -1;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ret);
                return;
            }

            if (modType == 1)
            {
                // 穿上(本职业且等级够): 同类的先脱下
                GoodsInfo info = Tables.GetGoods(goods.GoodsID);
                if (null == info || !CanWear(role, info))
                {
                    ret.State = -2;
                    conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ret);
                    return;
                }
                foreach (GoodsData other in role.Data.GoodsDataList)
                {
                    GoodsInfo oi = Tables.GetGoods(other.GoodsID);
                    if (other != goods && other.Using > 0 && null != oi && oi.Categoriy == info.Categoriy)
                    {
                        other.Using = 0;
                        other.BagIndex = FreeBagIndex(role);
                        conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(other, 2));
                    }
                }
                goods.Using = 1;
                goods.BagIndex = bagIndex;
            }
            else if (modType == 2)
            {
                if (BagUsed(role) >= role.Data.BagNum)
                {
                    ret.State = -3;
                    conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ret);
                    return;
                }
                goods.Using = 0;
                goods.BagIndex = bagIndex >= 0 ? bagIndex : FreeBagIndex(role);
            }
            else
            {
                // 换位置: 背包和仓库之间
                List<GoodsData> to = site == SiteWarehouse ? role.Warehouse : role.Data.GoodsDataList;
                if (to != from)
                {
                    if (to == role.Data.GoodsDataList && BagUsed(role) >= role.Data.BagNum)
                    {
                        ret.State = -3;
                        conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ret);
                        return;
                    }
                    from.Remove(goods);
                    goods.Using = 0;
                    goods.Site = site;
                    goods.BagIndex = to == role.Warehouse ? to.Count : FreeBagIndex(role);
                    to.Add(goods);
                }
                else if (bagIndex >= 0)
                {
                    goods.BagIndex = bagIndex;
                }
                goods.Using = isUsing;
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(goods, modType));
            // 换装备时客户端先脱下(放进要穿的那件的格子)再穿上: 属性和战力在穿上后一起发(横幅显示换前换后之差)
            if (modType == 1 || (modType == 2 && !SwapTakeOff(role, goods)))
            {
                SendAttribs(role);
            }
        }

        /// <summary>
        /// 换装备的脱下: 脱下的放进了背包里同类的、没穿着的一件的格子(客户端接着穿上那件)
        /// </summary>
        private bool SwapTakeOff(RoleState role, GoodsData goods)
        {
            GoodsInfo info = Tables.GetGoods(goods.GoodsID);
            foreach (GoodsData other in role.Data.GoodsDataList)
            {
                GoodsInfo oi = Tables.GetGoods(other.GoodsID);
                if (other != goods && other.Using <= 0 && other.BagIndex == goods.BagIndex && null != info && null != oi && oi.Categoriy == info.Categoriy)
                {
                    return true;
                }
            }
            return false;
        }

        private static SCModGoods ModGoodsReply(GoodsData goods, int modType)
        {
            SCModGoods ret = new SCModGoods();
            ret.State = 0;
            ret.ID = goods.Id;
            ret.Count = goods.GCount;
            ret.IsUsing = goods.Using;
            ret.Site = goods.Site;
            ret.BagIndex = goods.BagIndex;
            ret.nBinding = goods.Binding;
            ret.ModType = modType;
            return ret;
        }

        private void ResetBag(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            // 整理: 同样的物品合到一起, 再按物品ID排好格子
            List<GoodsData> equipped = new List<GoodsData>();
            Dictionary<int, int> counts = new Dictionary<int, int>();
            List<GoodsData> singles = new List<GoodsData>();
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                GoodsInfo info = Tables.GetGoods(g.GoodsID);
                if (g.Using > 0)
                {
                    equipped.Add(g);
                }
                else if (null != info && info.GridNum > 1)
                {
                    int c;
                    counts.TryGetValue(g.GoodsID, out c);
                    counts[g.GoodsID] = c + g.GCount;
                }
                else
                {
                    singles.Add(g);
                }
            }
            role.Data.GoodsDataList = equipped;
            singles.Sort((a, b) => a.GoodsID.CompareTo(b.GoodsID));
            foreach (GoodsData g in singles)
            {
                g.BagIndex = FreeBagIndex(role);
                role.Data.GoodsDataList.Add(g);
            }
            List<int> ids = new List<int>(counts.Keys);
            ids.Sort();
            foreach (int id in ids)
            {
                AddGoods(role, id, counts[id], false);
            }
            SendBag(role);
        }

        private void GoodsByDbID(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            RoleState owner = GetRole(req.Int(1));
            if (null == role || null == owner)
            {
                return;
            }
            GoodsData g = FindGoods(owner.Data.GoodsDataList, req.Long(2)) ?? FindGoods(owner.Warehouse, req.Long(2));
            if (null != g)
            {
                conn.SendProto(356, g);
            }
        }

        private void IdentifyGoods(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            int price;
            if (null == goods || goods.nIdentified != 0 || !Tables.LieShaPrices.TryGetValue(goods.GoodsID, out price) || role.Data.Money1 < price)
            {
                conn.SendFields(1926, dbID, -1);
                return;
            }
            role.Data.Money1 -= price;
            goods.nIdentified = 1;
            SendMoney(role);
            conn.SendFields(1926, dbID, 0);
        }

        public const int MaxBagNum = 200;

        private void ExtendBag(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int grids = req.Int(1);
            bool useYuanBao = req.Int(2) > 0;
            int result = 0;
            if (grids <= 0 || role.Data.BagNum + grids > MaxBagNum)
            {
                result = -3;
            }
            else if (useYuanBao)
            {
                if (role.Data.UserMoney < grids * 10)
                {
                    result = -1;
                }
                else
                {
                    role.Data.UserMoney -= grids * 10;
                    SendUserMoney(role);
                }
            }
            else if ((DateTime.Now - role.LastFreeBagTime).TotalMinutes < grids * 10)
            {
                result = -2;
            }
            else
            {
                role.LastFreeBagTime = DateTime.Now;
            }
            if (result == 0)
            {
                role.Data.BagNum += grids;
            }
            conn.SendFields(411, role.RoleID, role.Data.BagNum, result);
        }
    }
}
