// 游戏服务器的替身(stand-in for the game's servers): 面对面交易. 请求 171 (GOODSEXCHANGE) "RoleID:对方RoleID:类型:交易ID:参数",
// 回复 171 "结果:做这件事的角色:另一方:类型", 发给双方(结果为负时只发给做的人):
//   1 请求(对方要在线且在同一张地图, 否则-1; 对方在交易中-2, 自己在交易中-10): 结果为新的交易ID;
//   2 拒绝, 3 同意(交易开始, 双方收到空的交易内容), 4 撤销(交易结束, 双方收到背包);
//   5 放入物品(参数为DbID, 背包里的、没穿着、没绑定的; 放入的人收到 173 MOVEGOODSDATA "0:DbID", 客户端把它从背包拿掉),
//   6 取回物品(放入的人收到背包), 7 放入金币(参数, 不超过身上的), 9 确认; 5, 6, 7 之后双方都要重新确认, 每次都推送交易内容
//   (172 EXCHANGEDATA, ExchangeData). 双方都确认时交换: 结果 11 "结果:发起者:同意者:11" 发给双方:
//   0 完成, 1 双方都没放东西, -11/-111 发起者/同意者的背包放不下, -2/-12 发起者/同意者的金币不够; 完成时双方收到背包(236)和金币(138).
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 进行中的面对面交易(-1 没有)
        /// </summary>
        public int ExchangeID = -1;
    }

    /// <summary>
    /// 一次面对面交易: 发起者, 同意者, 是否已开始(对方同意了), 交易内容
    /// </summary>
    public class ExchangeSession
    {
        public RoleState Requester;
        public RoleState Agree;
        public bool Started = false;
        public ExchangeData Data = new ExchangeData();
    }

    public partial class World
    {
        private Dictionary<int, ExchangeSession> _Exchanges = new Dictionary<int, ExchangeSession>();
        private int _NextExchangeID = 1;

        private void RegisterExchange()
        {
            On(171, GoodsExchange);
        }

        private void GoodsExchange(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState other = GetRole(req.Int(1));
            int type = req.Int(2);
            if (type == 1)
            {
                RequestExchange(role, other);
                return;
            }
            ExchangeSession session;
            if (!_Exchanges.TryGetValue(req.Int(3), out session) || (session.Requester != role && session.Agree != role))
            {
                return;
            }
            other = session.Requester == role ? session.Agree : session.Requester;
            switch (type)
            {
                case 2:
                    if (!session.Started && session.Agree == role)
                    {
                        EndExchange(session);
                        TellExchange(role, other, 0, 2);
                    }
                    break;
                case 3:
                    if (!session.Started && session.Agree == role)
                    {
                        if (role.ExchangeID > 0)
                        {
                            conn.SendFields(171, -10, role.RoleID, other.RoleID, 3);
                            return;
                        }
                        session.Started = true;
                        role.ExchangeID = req.Int(3);
                        TellExchange(role, other, req.Int(3), 3);
                        SendExchangeData(session);
                    }
                    break;
                case 4:
                    EndExchange(session);
                    TellExchange(role, other, 0, 4);
                    SendBag(role);
                    if (other.Online)
                    {
                        SendBag(other);
                    }
                    break;
                case 5:
                case 6:
                case 7:
                    if (session.Started && ChangeExchange(session, role, type, req.Long(4)))
                    {
                        session.Data.RequestDone = 0;
                        session.Data.AgreeDone = 0;
                        SendExchangeData(session);
                    }
                    break;
                case 9:
                    if (session.Started)
                    {
                        if (session.Requester == role)
                        {
                            session.Data.RequestDone = 1;
                        }
                        else
                        {
                            session.Data.AgreeDone = 1;
                        }
                        SendExchangeData(session);
                        if (session.Data.RequestDone > 0 && session.Data.AgreeDone > 0)
                        {
                            FinishExchange(session);
                        }
                    }
                    break;
            }
        }

        private void RequestExchange(RoleState role, RoleState other)
        {
            int result = 0;
            if (null == other || !other.Online || !other.InMap || other.Data.MapCode != role.Data.MapCode || other == role)
            {
                result = -1;
            }
            else if (other.ExchangeID > 0)
            {
                result = -2;
            }
            else if (role.ExchangeID > 0)
            {
                result = -10;
            }
            if (result < 0)
            {
                role.Conn.SendFields(171, result, role.RoleID, null != other ? other.RoleID : 0, 1);
                return;
            }
            int id = _NextExchangeID++;
            ExchangeSession session = new ExchangeSession() { Requester = role, Agree = other };
            session.Data.ExchangeID = id;
            session.Data.RequestRoleID = role.RoleID;
            session.Data.AgreeRoleID = other.RoleID;
            session.Data.RequestGoodsList = new List<GoodsData>();
            session.Data.AgreeGoodsList = new List<GoodsData>();
            _Exchanges[id] = session;
            role.ExchangeID = id;
            TellExchange(role, other, id, 1);
        }

        /// <summary>
        /// "结果:做的人:另一方:类型" 发给双方
        /// </summary>
        private void TellExchange(RoleState role, RoleState other, int result, int type)
        {
            role.Conn.SendFields(171, result, role.RoleID, other.RoleID, type);
            if (other.Online)
            {
                other.Conn.SendFields(171, result, role.RoleID, other.RoleID, type);
            }
        }

        private void SendExchangeData(ExchangeSession session)
        {
            foreach (RoleState r in new RoleState[] { session.Requester, session.Agree })
            {
                if (r.Online)
                {
                    r.Conn.SendProto(172, session.Data);
                }
            }
        }

        private void EndExchange(ExchangeSession session)
        {
            _Exchanges.Remove(session.Data.ExchangeID);
            session.Requester.ExchangeID = -1;
            session.Agree.ExchangeID = -1;
        }

        /// <summary>
        /// 放入或取回物品, 放入金币; 不能时false
        /// </summary>
        private bool ChangeExchange(ExchangeSession session, RoleState role, int type, long param)
        {
            bool isRequester = session.Requester == role;
            List<GoodsData> list = isRequester ? session.Data.RequestGoodsList : session.Data.AgreeGoodsList;
            if (type == 7)
            {
                if (param < 0 || param > role.Data.Money1)
                {
                    return false;
                }
                if (isRequester)
                {
                    session.Data.RequestMoney = (int)param;
                }
                else
                {
                    session.Data.AgreeMoney = (int)param;
                }
                return true;
            }
            GoodsData inTrade = FindGoods(list, param);
            if (type == 6)
            {
                if (null == inTrade)
                {
                    return false;
                }
                list.Remove(inTrade);
                SendBag(role);
                return true;
            }
            GoodsData goods = FindGoods(role.Data.GoodsDataList, param);
            if (null == goods || null != inTrade || goods.Using > 0 || goods.Binding > 0)
            {
                return false;
            }
            list.Add(goods);
            role.Conn.SendFields(173, 0, goods.Id);
            return true;
        }

        /// <summary>
        /// 双方都确认了: 交换物品和金币
        /// </summary>
        private void FinishExchange(ExchangeSession session)
        {
            RoleState req = session.Requester;
            RoleState agree = session.Agree;
            ExchangeData d = session.Data;
            int result = 0;
            if (d.RequestGoodsList.Count == 0 && d.AgreeGoodsList.Count == 0 && d.RequestMoney == 0 && d.AgreeMoney == 0)
            {
                result = 1;
            }
            else if (BagUsed(req) - d.RequestGoodsList.Count + d.AgreeGoodsList.Count > req.Data.BagNum)
            {
                result = -11;
            }
            else if (BagUsed(agree) - d.AgreeGoodsList.Count + d.RequestGoodsList.Count > agree.Data.BagNum)
            {
                result = -111;
            }
            else if (req.Data.Money1 < d.RequestMoney)
            {
                result = -2;
            }
            else if (agree.Data.Money1 < d.AgreeMoney)
            {
                result = -12;
            }
            EndExchange(session);
            if (result == 0)
            {
                MoveExchangeGoods(req, agree, d.RequestGoodsList);
                MoveExchangeGoods(agree, req, d.AgreeGoodsList);
                req.Data.Money1 += d.AgreeMoney - d.RequestMoney;
                agree.Data.Money1 += d.RequestMoney - d.AgreeMoney;
            }
            foreach (RoleState r in new RoleState[] { req, agree })
            {
                if (r.Online)
                {
                    r.Conn.SendFields(171, result, req.RoleID, agree.RoleID, 11);
                    SendBag(r);
                    SendMoney(r);
                }
            }
        }

        private void MoveExchangeGoods(RoleState from, RoleState to, List<GoodsData> goodsList)
        {
            foreach (GoodsData goods in goodsList)
            {
                from.Data.GoodsDataList.Remove(goods);
                goods.BagIndex = FreeBagIndex(to);
                to.Data.GoodsDataList.Add(goods);
            }
        }
    }
}
