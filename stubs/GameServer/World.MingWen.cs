// 游戏服务器的替身(stand-in for the game's servers): 铭文的洗练. 洗练(15060 "RoleID:DbID") 把铭文(种类 MingWen, 背包里的或
// 穿着的)的每个随机属性重新随机到原值的一半到一倍半之间(至少1), 记为未保存, 回复 EpigraphWashResultData(result 0, DbID,
// RandomProps); 失败的 result 为 -1 没有这件物品, -2 不是铭文, -12 没有随机属性可洗. 保存(15061 "RoleID:DbID") 把未保存的
// 换上, 重发背包, 回复"0"; 没有未保存的回复"-18".
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 铭文洗出还没保存的随机属性: DbID -> 属性
        /// </summary>
        public Dictionary<long, Dictionary<long, double>> EpigraphWashes = new Dictionary<long, Dictionary<long, double>>();
    }

    public partial class World
    {
        private void RegisterMingWen()
        {
            On(15060, EpigraphWash);
            On(15061, EpigraphWashSave);
        }

        private void EpigraphWash(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods = FindGoods(role.Data.GoodsDataList, req.Long(1));
            GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
            EpigraphWashResultData ret = new EpigraphWashResultData();
            if (null == info)
            {
                ret.result = -1;
            }
            else if (info.Categoriy != (int)ItemCategories.MingWen)
            {
                ret.result = -2;
            }
            else if (null == goods.Epigraph_RandomProps || 0 == goods.Epigraph_RandomProps.Count)
            {
                ret.result = -12;
            }
            else
            {
                ret.DbID = goods.Id;
                ret.RandomProps = new Dictionary<long, double>();
                foreach (KeyValuePair<long, double> prop in goods.Epigraph_RandomProps)
                {
                    int value = (int)prop.Value;
                    ret.RandomProps[prop.Key] = Math.Max(1, _Random.Next(value / 2, value * 3 / 2 + 1));
                }
                role.EpigraphWashes[goods.Id] = ret.RandomProps;
            }
            conn.SendProto(15060, ret);
        }

        private void EpigraphWashSave(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            Dictionary<long, double> props;
            if (null == goods || !role.EpigraphWashes.TryGetValue(dbID, out props))
            {
                conn.SendFields(15061, -18);
                return;
            }
            goods.Epigraph_RandomProps = props;
            role.EpigraphWashes.Remove(dbID);
            SendBag(role);
            conn.SendFields(15061, 0);
        }
    }
}
