// 游戏服务器的替身(stand-in for the game's servers): 饰品回收.
// 回收(30092 SOrnamentSys_CallBack: 角色ID, 饰品DbID列表, 背包/仓库): 背包里的饰品(种类 Ornament, 没有穿戴)逐件拿走,
// 每件按系统参数 ShiPinRecycleShow ("饰品物品ID,粉末|…", 与客户端显示同读)给饰品粉末(RoleData.LingWenOfOrnament).
// 成功时重发背包, 推送粉末(3258 SUPDATE_ORNAMENT_POWDER), 回复3280 (SOrnamentSys_CallBack_Ret: 回收的饰品和数量,
// 客户端按同一参数折成粉末显示); 没选饰品或背包里没有 CallBackNo, 不是饰品 CallBackNo5, 都不拿走任何一件.
// 解锁栏位(30087 SOrnamentSys_UnLockHole → 3268): 第 n 个栏位花 (n-1) * OrnamentHoleJinBi 金币(占位 placeholder, 没有表);
// 没有这个栏位 InlayNo3, 已解锁 UnLocked, 金币不足 NotMoney.
// 升级(30090 SOrnamentSys_LevelUp → 3276)和升星(30091 SOrnamentSys_GradeUp → 3278)栏位里的饰品, 同客户端的
// ShiPinManager.CanLevelUp / CanGradeUp: 等级(Forge_level)升到下一级按 ShiPinLevel.xml 花金币和灵纹(推送3258), 没有下一级
// LevelUpNo4, 不超过角色等级 LevelUpNo5, 金币不足 LevelUpNo3, 灵纹不足 LevelUpNo6; 阶(AppendPropLev)升到下一阶按
// ShiPinShuXing.xml 的 JinJieID 取 ShiPinJinJie.xml 的一行花金币和材料(重发背包), 没有下一阶 GradeUpNo5, 金币不足 GradeUpNo4,
// 材料不足 GradeUpNo3; 栏位里没有饰品 LevelUpNo / GradeUpNo. 成功时扣金币(138), 回复各栏位和栏位号.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 饰品升到的等级 -> {金币, 灵纹}
        /// </summary>
        public Dictionary<int, int[]> ShiPinLevels = new Dictionary<int, int[]>();

        /// <summary>
        /// 饰品物品ID -> 进阶组
        /// </summary>
        public Dictionary<int, int> ShiPinJinJieIDs = new Dictionary<int, int>();

        /// <summary>
        /// 进阶组 * 1000 + 阶 -> 升到这一阶的金币和材料 "物品ID,数量|…"
        /// </summary>
        public Dictionary<int, XElement> ShiPinJinJies = new Dictionary<int, XElement>();

        public void LoadShiPin()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ShiPinLevel.xml")))
            {
                ShiPinLevels[Int(x, "ID")] = new int[] { Int(x, "CostJinBi"), Int(x, "LingWenCost") };
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ShiPinShuXing.xml")))
            {
                ShiPinJinJieIDs[Int(x, "ID")] = Int(x, "JinJieID");
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ShiPinJinJie.xml")))
            {
                ShiPinJinJies[Int(x, "JinJieID") * 1000 + Int(x, "JieShu")] = x;
            }
        }
    }

    public partial class World
    {
        /// <summary>
        /// 解锁一个栏位的金币(乘以栏位号减一); 占位(placeholder), 没有表
        /// </summary>
        public const int OrnamentHoleJinBi = 10000;

        private void RegisterShiPin()
        {
            Tables.LoadShiPin();
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_CallBack, OrnamentCallBack);
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_UnLockHole, OrnamentUnLockHole);
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_LevelUp, OrnamentLevelUp);
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_GradeUp, OrnamentGradeUp);
        }

        private void OrnamentUnLockHole(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SOrnamentSys_UnLockHole cmd = req.Proto<SOrnamentSys_UnLockHole>();
            if (null == role || null == cmd)
            {
                return;
            }
            Ornament_HoleMiniInfo hole = OrnamentHoles(role).Find(h => h.nHoleIndex == cmd.nHoleIndex);
            long cost = (long)(cmd.nHoleIndex - 1) * OrnamentHoleJinBi;
            SOrnamentSys_UnLockHole_Ret ret = new SOrnamentSys_UnLockHole_Ret();
            if (null == hole)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_InlayNo3;
            }
            else if (0 != hole.nOpenState)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_UnLocked;
            }
            else if (role.Data.Money1 < cost)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_NotMoney;
            }
            else
            {
                role.Data.Money1 -= cost;
                hole.nOpenState = 1;
                SendMoney(role);
            }
            ret.listHoleInfo = OrnamentHoleInfos(role);
            conn.SendProto(3268, ret);
        }

        /// <summary>
        /// 栏位里的饰品, 没有时 null
        /// </summary>
        private GoodsData HoleOrnament(RoleState role, int holeIndex)
        {
            Ornament_HoleMiniInfo hole = OrnamentHoles(role).Find(h => h.nHoleIndex == holeIndex);
            return null != hole && hole.nGoodsDBID > 0 ? FindGoods(OrnamentGoods(role), hole.nGoodsDBID) : null;
        }

        private void OrnamentLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SOrnamentSys_LevelUp cmd = req.Proto<SOrnamentSys_LevelUp>();
            if (null == role || null == cmd)
            {
                return;
            }
            GoodsData goods = HoleOrnament(role, cmd.nHoleIndex);
            int[] cost = null;
            SOrnamentSys_LevelUp_Ret ret = new SOrnamentSys_LevelUp_Ret();
            if (null == goods)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_LevelUpNo;
            }
            else if (!Tables.ShiPinLevels.TryGetValue(goods.Forge_level + 1, out cost))
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_LevelUpNo4;
            }
            else if (goods.Forge_level >= role.Data.Level)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_LevelUpNo5;
            }
            else if (role.Data.Money1 < cost[0])
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_LevelUpNo3;
            }
            else if (role.Data.LingWenOfOrnament < cost[1])
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_LevelUpNo6;
            }
            else
            {
                role.Data.Money1 -= cost[0];
                role.Data.LingWenOfOrnament -= cost[1];
                goods.Forge_level++;
                SendMoney(role);
                conn.SendProto(3258, new SUPDATE_ORNAMENT_POWDER { nRole = role.RoleID, nOrnamentPowder = role.Data.LingWenOfOrnament });
            }
            ret.listHoleInfo = OrnamentHoleInfos(role);
            ret.nHoleIndex = cmd.nHoleIndex;
            conn.SendProto(3276, ret);
        }

        private void OrnamentGradeUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SOrnamentSys_GradeUp cmd = req.Proto<SOrnamentSys_GradeUp>();
            if (null == role || null == cmd)
            {
                return;
            }
            GoodsData goods = HoleOrnament(role, cmd.nHoleIndex);
            int jinJieID = 0;
            XElement next = null;
            if (null != goods && Tables.ShiPinJinJieIDs.TryGetValue(goods.GoodsID, out jinJieID))
            {
                Tables.ShiPinJinJies.TryGetValue(jinJieID * 1000 + goods.AppendPropLev + 1, out next);
            }
            Dictionary<int, int> costGoods = UIHelper.GetSplitDic(null != next ? (string)next.Attribute("CostGoods") : string.Empty, '|', ',');
            long money = null != next ? (long)next.Attribute("MoneyCost") : 0;
            bool enoughGoods = true;
            foreach (KeyValuePair<int, int> pair in costGoods)
            {
                enoughGoods = enoughGoods && BagCount(role, pair.Key) >= pair.Value;
            }
            SOrnamentSys_GradeUpUp_Ret ret = new SOrnamentSys_GradeUpUp_Ret();
            if (null == goods)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_GradeUpNo;
            }
            else if (null == next)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_GradeUpNo5;
            }
            else if (role.Data.Money1 < money)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_GradeUpNo4;
            }
            else if (!enoughGoods)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_GradeUpNo3;
            }
            else
            {
                role.Data.Money1 -= money;
                foreach (KeyValuePair<int, int> pair in costGoods)
                {
                    TakeGoods(role, pair.Key, pair.Value);
                }
                goods.AppendPropLev++;
                SendMoney(role);
                SendBag(role);
            }
            ret.listHoleInfo = OrnamentHoleInfos(role);
            ret.nHoleIndex = cmd.nHoleIndex;
            conn.SendProto(3278, ret);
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
