// 游戏服务器的替身(stand-in for the game's servers): 炼炉的追加.
// 追加的消耗按装备现在的追加等级(AppendPropLev)取系统参数 ZhuiJiaXiaoHaoJinBi ("金币,…", 下标为追加等级) 和
// ZhuiJiaXiaoHaoCaiLiao ("材料ID,数量|…", 同一下标); 参数里没有这一级时已追加满.
// 888 "RoleID:DbID" 回复 EquipZhuiJiaNextLvProps (下一级, 金币, 材料和数量; 已满时下一级为0).
// 867 "RoleID:DbID": 扣金币和材料, 追加等级加1, 发背包和金币, 回复 EquipZhuiJiaGoodsData (ERZ_SUCCESS 和新的装备);
// 没有这件装备 ERZ_COMIT_FAILURE_VALUE_NOT_ENOUGH, 已满 ERZ_COMIT_FAILURE_ALREADY_FULL_COUNT, 材料不足
// ERZ_COMIT_FAILURE_TOOLS_NOGOODS, 金币不足 ERZ_COMIT_FAILURE_JINBINOT_ENOUGH.
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterZhuiJia()
        {
            On(867, ZhuiJia);
            On(888, ZhuiJiaNext);
        }

        /// <summary>
        /// 从追加等级 level 追加一级的消耗, 已满时 null
        /// </summary>
        private EquipZhuiJiaNextLvProps ZhuiJiaCost(GoodsData goods)
        {
            string jinBi;
            string caiLiao;
            Tables.SystemParams.TryGetValue("ZhuiJiaXiaoHaoJinBi", out jinBi);
            Tables.SystemParams.TryGetValue("ZhuiJiaXiaoHaoCaiLiao", out caiLiao);
            string[] jinBis = (jinBi ?? string.Empty).Split(',');
            string[] caiLiaos = (caiLiao ?? string.Empty).Split('|');
            int level = goods.AppendPropLev;
            if (string.IsNullOrEmpty(jinBi) || level >= jinBis.Length || level >= caiLiaos.Length)
            {
                return null;
            }
            string[] goodsAndNum = caiLiaos[level].Split(',');
            EquipZhuiJiaNextLvProps props = new EquipZhuiJiaNextLvProps();
            props.GoodsDbID = goods.Id;
            props.NextLevel = level + 1;
            props.NeedJinBi = int.Parse(jinBis[level]);
            props.NeedGoodsID = int.Parse(goodsAndNum[0]);
            props.NeedGoodsNum = int.Parse(goodsAndNum[1]);
            return props;
        }

        private void ZhuiJiaNext(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            GoodsData goods = null != role ? FindGoods(role.Data.GoodsDataList, req.Long(1)) : null;
            if (null == goods)
            {
                return;
            }
            EquipZhuiJiaNextLvProps props = ZhuiJiaCost(goods);
            conn.SendProto(888, null != props ? props : new EquipZhuiJiaNextLvProps { GoodsDbID = goods.Id });
        }

        private void ZhuiJia(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods = FindGoods(role.Data.GoodsDataList, req.Long(1));
            EquipZhuiJiaNextLvProps cost = null != goods ? ZhuiJiaCost(goods) : null;
            EquipZhuiJiaGoodsData ret = new EquipZhuiJiaGoodsData();
            ret.goodsData = goods;
            if (null == goods)
            {
                ret.ResultType = (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_VALUE_NOT_ENOUGH;
            }
            else if (null == cost)
            {
                ret.ResultType = (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_ALREADY_FULL_COUNT;
            }
            else if (BagCount(role, cost.NeedGoodsID) < cost.NeedGoodsNum)
            {
                ret.ResultType = (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_TOOLS_NOGOODS;
            }
            else if (role.Data.Money1 < cost.NeedJinBi)
            {
                ret.ResultType = (int)ZhuiJiaResultType.ERZ_COMIT_FAILURE_JINBINOT_ENOUGH;
            }
            else
            {
                role.Data.Money1 -= cost.NeedJinBi;
                TakeGoods(role, cost.NeedGoodsID, cost.NeedGoodsNum);
                goods.AppendPropLev = cost.NextLevel;
                SendBag(role);
                SendMoney(role);
                ret.ResultType = (int)ZhuiJiaResultType.ERZ_SUCCESS;
            }
            conn.SendProto(867, ret);
        }
    }
}
