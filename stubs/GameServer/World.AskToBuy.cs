// 游戏服务器的替身(stand-in for the game's servers): 求购(交易行). 求购的人先付钻石(数量*每个的价), 卖给他的人拿到钻石,
// 物品进求购的人的背包. 结果码: 1成功, -1参数错误, -2求购已不存在, -3背包满, -4钻石不够, -5求购已有 AskToBuyMax 个, -6卖给自己.
// 自己的求购(1904) "RoleID" -> CMD_SPR_REQUESTBUY_MYGOODLIST_S2C; 求购(1901) "RoleID:物品ID:数量:每个的钻石"
// -> CMD_SPR_REQUESTBUY_ADDGOOD_S2C(新的求购); 撤掉(1903) "RoleID:求购ID" -> CMD_SPR_REQUESTBUY_REMOVE_S2C(还没收到的退钱);
// 大家的求购(1900) "RoleID" -> CMD_SPR_REQUESTBUY_GOODLIST_S2C(nError 1); 卖给求购(1902) "RoleID:求购ID:数量"
// -> CMD_SPR_REQUESTBUY_SALEGOOD_S2C(收够了的求购就没了).
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public class AskToBuy
    {
        public RoleState Role;
        public RequestBuyGood Good;
    }

    public partial class World
    {
        public const int AskToBuyMax = 5;
        private List<AskToBuy> _AskToBuys = new List<AskToBuy>();
        private long _NextAskToBuyID = 1;

        private void RegisterAskToBuy()
        {
            On(1900, AskToBuyList);
            On(1901, AddAskToBuy);
            On(1902, SellToAskToBuy);
            On(1903, RemoveAskToBuy);
            On(1904, MyAskToBuyList);
        }

        private List<RequestBuyGood> AskToBuyGoods(RoleState role)
        {
            List<RequestBuyGood> list = new List<RequestBuyGood>();
            foreach (AskToBuy ask in _AskToBuys)
            {
                if (null == role || ask.Role == role)
                {
                    list.Add(ask.Good);
                }
            }
            return list;
        }

        private AskToBuy FindAskToBuy(long dbID)
        {
            foreach (AskToBuy ask in _AskToBuys)
            {
                if (ask.Good.nDBID == dbID)
                {
                    return ask;
                }
            }
            return null;
        }

        private void MyAskToBuyList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                CMD_SPR_REQUESTBUY_MYGOODLIST_S2C res = new CMD_SPR_REQUESTBUY_MYGOODLIST_S2C();
                res.nResult = 1;
                res.requestBuyGoodList = AskToBuyGoods(role);
                conn.SendProto(1904, res);
            }
        }

        private void AskToBuyList(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                CMD_SPR_REQUESTBUY_GOODLIST_S2C res = new CMD_SPR_REQUESTBUY_GOODLIST_S2C();
                res.nError = 1;
                res.requestBuyGoodList = AskToBuyGoods(null);
                conn.SendProto(1900, res);
            }
        }

        private void AddAskToBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            CMD_SPR_REQUESTBUY_ADDGOOD_S2C res = new CMD_SPR_REQUESTBUY_ADDGOOD_S2C();
            int goodsID = req.Int(1);
            int num = req.Int(2);
            int price = req.Int(3);
            if (null == Tables.GetGoods(goodsID) || num <= 0 || price <= 0)
            {
                res.nResult = -1;
            }
            else if (AskToBuyGoods(role).Count >= AskToBuyMax)
            {
                res.nResult = -5;
            }
            else if (role.Data.UserMoney < (long)num * price)
            {
                res.nResult = -4;
            }
            else
            {
                role.Data.UserMoney -= num * price;
                SendUserMoney(role);
                AskToBuy ask = new AskToBuy();
                ask.Role = role;
                ask.Good = new RequestBuyGood();
                ask.Good.nGoodID = goodsID;
                ask.Good.nDBID = _NextAskToBuyID++;
                ask.Good.nNumBuy = num;
                ask.Good.nPrice = price;
                ask.Good.strRoleName = role.Data.RoleName;
                _AskToBuys.Add(ask);
                res.nResult = 1;
                res.requestBuyGood = ask.Good;
            }
            conn.SendProto(1901, res);
        }

        private void RemoveAskToBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            CMD_SPR_REQUESTBUY_REMOVE_S2C res = new CMD_SPR_REQUESTBUY_REMOVE_S2C();
            AskToBuy ask = FindAskToBuy(req.Long(1));
            res.nDBID = req.Int(1);
            if (null == ask || ask.Role != role)
            {
                res.nResult = -2;
            }
            else
            {
                _AskToBuys.Remove(ask);
                role.Data.UserMoney += (ask.Good.nNumBuy - ask.Good.nCurNumBuy) * ask.Good.nPrice;
                SendUserMoney(role);
                res.nResult = 1;
            }
            conn.SendProto(1903, res);
        }

        private void SellToAskToBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            CMD_SPR_REQUESTBUY_SALEGOOD_S2C res = new CMD_SPR_REQUESTBUY_SALEGOOD_S2C();
            AskToBuy ask = FindAskToBuy(req.Long(1));
            int count = req.Int(2);
            if (null == ask)
            {
                res.nResult = -2;
            }
            else if (ask.Role == role)
            {
                res.nResult = -6;
            }
            else if (count <= 0 || count > ask.Good.nNumBuy - ask.Good.nCurNumBuy || BagCount(role, ask.Good.nGoodID) < count)
            {
                res.nResult = -1;
            }
            else if (!CanAddGoods(ask.Role, ask.Good.nGoodID, count))
            {
                res.nResult = -3;
            }
            else
            {
                TakeGoods(role, ask.Good.nGoodID, count);
                SendBag(role);
                role.Data.UserMoney += count * ask.Good.nPrice;
                SendUserMoney(role);
                AddGoods(ask.Role, ask.Good.nGoodID, count, true);
                ask.Good.nCurNumBuy += count;
                if (ask.Good.nCurNumBuy >= ask.Good.nNumBuy)
                {
                    _AskToBuys.Remove(ask);
                }
                res.nResult = 1;
            }
            conn.SendProto(1902, res);
        }
    }
}
