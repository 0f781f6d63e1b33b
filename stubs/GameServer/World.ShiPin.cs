// 游戏服务器的替身(stand-in for the game's servers): 饰品回收.
// 回收(30092 SOrnamentSys_CallBack: 角色ID, 饰品DbID列表, 背包/仓库): 背包里的饰品(种类 Ornament, 没有穿戴)逐件拿走,
// 每件按系统参数 ShiPinRecycleShow ("饰品物品ID,粉末|…", 与客户端显示同读)给饰品粉末(RoleData.LingWenOfOrnament).
// 成功时重发背包, 推送粉末(3258 SUPDATE_ORNAMENT_POWDER), 回复3280 (SOrnamentSys_CallBack_Ret: 回收的饰品和数量,
// 客户端按同一参数折成粉末显示); 没选饰品或背包里没有 CallBackNo, 不是饰品 CallBackNo5, 都不拿走任何一件.
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterShiPin()
        {
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_CallBack, OrnamentCallBack);
        }

        private void OrnamentCallBack(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SOrnamentSys_CallBack cmd = req.Proto<SOrnamentSys_CallBack>();
            if (null == role || null == cmd)
            {
                return;
            }
            SOrnamentSys_CallBack_Ret ret = new SOrnamentSys_CallBack_Ret();
            List<GoodsData> taken = new List<GoodsData>();
            if (null == cmd.listItemDBID || 0 == cmd.listItemDBID.Count)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_CallBackNo;
            }
            else
            {
                foreach (long dbID in cmd.listItemDBID)
                {
                    GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
                    GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
                    if (null == goods || goods.Using > 0 || goods.Site != SiteBag)
                    {
                        ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_CallBackNo;
                        break;
                    }
                    if (null == info || info.Categoriy != (int)ItemCategories.Ornament)
                    {
                        ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_CallBackNo5;
                        break;
                    }
                    taken.Add(goods);
                }
            }
            if (ret.nErrCode == (int)ErrCode_OrnamentSys.eErrCode_Success)
            {
                Dictionary<int, int> powders = UIHelper.GetSplitDic(Tables.SystemParams.ContainsKey("ShiPinRecycleShow") ? Tables.SystemParams["ShiPinRecycleShow"] : string.Empty, '|', ',');
                ret.listRetGoods = new List<OramentRetGoods>();
                foreach (GoodsData goods in taken)
                {
                    int powder;
                    powders.TryGetValue(goods.GoodsID, out powder);
                    role.Data.LingWenOfOrnament += powder * goods.GCount;
                    role.Data.GoodsDataList.Remove(goods);
                    ret.listRetGoods.Add(new OramentRetGoods { GoodsID = goods.GoodsID, GoodsNum = goods.GCount, Binging = goods.Binding });
                }
                SendBag(role);
                conn.SendProto(3258, new SUPDATE_ORNAMENT_POWDER { nRole = role.RoleID, nOrnamentPowder = role.Data.LingWenOfOrnament });
            }
            conn.SendProto(3280, ret);
        }
    }
}
