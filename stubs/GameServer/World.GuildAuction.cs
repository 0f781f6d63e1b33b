// 游戏服务器的替身(stand-in for the game's servers): 战盟拍卖. 拍品是战盟活动的产出, 替身里没有这些活动: 控制台命令
// "paimai 角色名 物品ID 数量 起拍价 一口价" 把物品放进这个角色的战盟的拍卖(价格都是钻石).
// 拍品(1469) "RoleID:页" -> BangHuiPaiMaiAllItemInfo(这一页的拍品, 每页 PaiMaiPageSize 件; 自己可领的分红; 页, 页数).
// 竞拍(1470) "RoleID:拍品:看到的现价" -> BangHuiPaiMaiBiddingRes: 出下一口价(现价加起拍价的十分之一, 至少1), 扣钻石,
// 退给原来出价最高的人; 1成功(ItemInfo 新的拍品), -3没有战盟, -4没有这件拍品, -13现价已变, -12下一口价到了一口价,
// -6自己已是出价最高的, -15钻石不够.
// 一口价买(1471) "RoleID:拍品" -> BangHuiPaiMaiBuyRes: 扣一口价, 物品进背包, 退给出价最高的人; 卖的钱平分给战盟的成员作
// 分红(在线的收到1475 BangHuiPaiFenHongInfo); 1成功(ItemInfo 卖出的拍品, State 1), -3, -4, -15, -14背包满.
// 领分红(1473) "RoleID" -> 分红的钻石记给自己, 发1475(0).
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public class PaiMaiLot
    {
        public int ID;
        public int GoodsID;
        public int GoodsNum;
        public int StartPrice;
        public int CurPrice;
        public int MaxPrice;
        public RoleState Bidder;
    }

    public partial class Guild
    {
        /// <summary>
        /// 拍卖中的物品
        /// </summary>
        public List<PaiMaiLot> PaiMai = new List<PaiMaiLot>();
    }

    public partial class RoleState
    {
        /// <summary>
        /// 可领的战盟拍卖分红(钻石)
        /// </summary>
        public int PaiMaiFenHong;
    }

    public partial class World
    {
        public const int PaiMaiPageSize = 8;
        private int _NextPaiMaiID = 1;

        private void RegisterGuildAuction()
        {
            On(1469, PaiMaiInfo);
            On(1470, PaiMaiBid);
            On(1471, PaiMaiBuy);
            On(1473, PaiMaiTakeFenHong);
        }

        /// <summary>
        /// 控制台: "paimai 角色名 物品ID 数量 起拍价 一口价"
        /// </summary>
        private string PaiMaiCommand(string[] words)
        {
            int goodsID, num, start, max;
            if (words.Length != 6 || !int.TryParse(words[2], out goodsID) || !int.TryParse(words[3], out num) || !int.TryParse(words[4], out start)
                || !int.TryParse(words[5], out max) || null == Tables.GetGoods(goodsID) || num <= 0 || start <= 0 || max <= start)
            {
                return "paimai ROLENAME GOODSID COUNT STARTPRICE MAXPRICE";
            }
            lock (_Lock)
            {
                RoleState role = FindRoleByName(words[1]);
                Guild g = null != role ? GuildOf(role) : null;
                if (null == g)
                {
                    return "no role named " + words[1] + " in a guild";
                }
                PaiMaiLot lot = new PaiMaiLot();
                lot.ID = _NextPaiMaiID++;
                lot.GoodsID = goodsID;
                lot.GoodsNum = num;
                lot.StartPrice = start;
                lot.CurPrice = start;
                lot.MaxPrice = max;
                g.PaiMai.Add(lot);
                return "lot " + lot.ID + " in " + g.Name;
            }
        }

        private static BangHuiPaiMaiItemUIInfo PaiMaiItem(PaiMaiLot lot, int state)
        {
            BangHuiPaiMaiItemUIInfo item = new BangHuiPaiMaiItemUIInfo();
            item.ID = lot.ID;
            item.GoodsID = lot.GoodsID;
            item.GoodsNum = lot.GoodsNum;
            item.CurPrice = lot.CurPrice;
            item.NextPrice = lot.CurPrice + Math.Max(1, lot.StartPrice / 10);
            item.MaxPrice = lot.MaxPrice;
            item.BidderName = null != lot.Bidder ? lot.Bidder.Data.RoleName : string.Empty;
            item.State = state;
            return item;
        }

        private void SendPaiMaiFenHong(RoleState role)
        {
            if (role.Online)
            {
                BangHuiPaiFenHongInfo info = new BangHuiPaiFenHongInfo();
                info.fenHongMoney = role.PaiMaiFenHong;
                role.Conn.SendProto(1475, info);
            }
        }

        private void PaiMaiInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            Guild g = null != role ? GuildOf(role) : null;
            if (null == g)
            {
                return;
            }
            BangHuiPaiMaiAllItemInfo info = new BangHuiPaiMaiAllItemInfo();
            info.listItemUIInfo = new List<BangHuiPaiMaiItemUIInfo>();
            info.IndexCount = (g.PaiMai.Count + PaiMaiPageSize - 1) / PaiMaiPageSize;
            info.Index = Math.Max(0, Math.Min(req.Int(1), info.IndexCount - 1));
            for (int i = info.Index * PaiMaiPageSize; i < g.PaiMai.Count && i < (info.Index + 1) * PaiMaiPageSize; i++)
            {
                info.listItemUIInfo.Add(PaiMaiItem(g.PaiMai[i], 0));
            }
            info.fenHongMoney = role.PaiMaiFenHong;
            conn.SendProto(1469, info);
        }

        /// <summary>
        /// 角色战盟里的拍品, 没有时ret为错误码
        /// </summary>
        private PaiMaiLot FindPaiMai(RoleState role, int id, out int ret)
        {
            Guild g = null != role ? GuildOf(role) : null;
            ret = null == g ? -3 : -4;
            if (null != g)
            {
                foreach (PaiMaiLot lot in g.PaiMai)
                {
                    if (lot.ID == id)
                    {
                        ret = 1;
                        return lot;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 原来出价最高的人拿回他的出价
        /// </summary>
        private void PaiMaiRefund(PaiMaiLot lot)
        {
            if (null != lot.Bidder)
            {
                lot.Bidder.Data.UserMoney += lot.CurPrice;
                SendUserMoney(lot.Bidder);
            }
        }

        private void PaiMaiBid(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            BangHuiPaiMaiBiddingRes res = new BangHuiPaiMaiBiddingRes();
            PaiMaiLot lot = FindPaiMai(role, req.Int(1), out res.Ret);
            int price = null != lot ? PaiMaiItem(lot, 0).NextPrice : 0;
            if (null == lot)
            {
            }
            else if (req.Int(2) != lot.CurPrice)
            {
                res.Ret = -13;
            }
            else if (price >= lot.MaxPrice)
            {
                res.Ret = -12;
            }
            else if (lot.Bidder == role)
            {
                res.Ret = -6;
            }
            else if (role.Data.UserMoney < price)
            {
                res.Ret = -15;
            }
            else
            {
                role.Data.UserMoney -= price;
                SendUserMoney(role);
                PaiMaiRefund(lot);
                lot.CurPrice = price;
                lot.Bidder = role;
                res.ItemInfo = PaiMaiItem(lot, 0);
            }
            conn.SendProto(1470, res);
        }

        private void PaiMaiBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            BangHuiPaiMaiBuyRes res = new BangHuiPaiMaiBuyRes();
            PaiMaiLot lot = FindPaiMai(role, req.Int(1), out res.Ret);
            if (null == lot)
            {
            }
            else if (role.Data.UserMoney < lot.MaxPrice)
            {
                res.Ret = -15;
            }
            else if (!CanAddGoods(role, lot.GoodsID, lot.GoodsNum))
            {
                res.Ret = -14;
            }
            else
            {
                Guild g = GuildOf(role);
                role.Data.UserMoney -= lot.MaxPrice;
                SendUserMoney(role);
                PaiMaiRefund(lot);
                AddGoods(role, lot.GoodsID, lot.GoodsNum, true);
                g.PaiMai.Remove(lot);
                foreach (int id in g.Members.Keys)
                {
                    RoleState member = GetRole(id);
                    if (null != member)
                    {
                        member.PaiMaiFenHong += lot.MaxPrice / g.Members.Count;
                        SendPaiMaiFenHong(member);
                    }
                }
                res.ItemInfo = PaiMaiItem(lot, 1);
            }
            conn.SendProto(1471, res);
        }

        private void PaiMaiTakeFenHong(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || role.PaiMaiFenHong <= 0)
            {
                return;
            }
            role.Data.UserMoney += role.PaiMaiFenHong;
            role.PaiMaiFenHong = 0;
            SendUserMoney(role);
            SendPaiMaiFenHong(role);
        }
    }
}
