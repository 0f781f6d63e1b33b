// 游戏服务器的替身(stand-in for the game's servers): 炼炉的传承.
// EQUIPINHERIT(1949): "RoleID:原装备DbID:新装备DbID:货币(0金币 1钻石):种类(0强化 1追加 4精炼 8觉醒)",
// 把原装备的强化等级(追加等级, 精炼属性, 觉醒等级)移到新装备上, 原装备的归零. 花费按原装备的强化等级
// 取系统参数 ChuanChengXiaoHaoJinBi / ChuanChengXiaoHaoZhuanShi (下标为强化等级), 钻石先扣绑定的.
// 成功后发背包(RESETBAG)和货币, 回复"1:原装备DbID:新装备DbID"; 失败回复"结果:原装备DbID:新装备DbID"
// (-1 没有这件装备, -2 原装备没有可传的等级, -3 货币不足).
// 精炼: 表 src/Res/Config/JingLianShuXing.xml (ID 为物品的 JingLianID; JinBiShuXing / ZuanShiShuXing
// "属性ID,每次最少,每次最多,上限,战力;...", NeedJinBi / NeedZuanShi, NeedGoods "材料ID,数量"). 15124 "RoleID:货币"
// 回复"0:货币"; 15125 "RoleID:货币(1金币 2钻石 3混沌):DbID:绑定" 扣花费, 把每个属性的增量(不超过上限)记为未保存,
// 材料逐堆发新数量(MOD_GOODS), 回复 RefiningResult (-4 没有装备, -6 不能精炼, -8 都到上限, -9 货币不足,
// -10 材料不足); 15126 "RoleID:DbID" 把未保存的加到已保存上, 回复"0:DbID" (-13 没有可保存的).
// 饰品: 角色的饰品栏位在第一次用到时开出 OrnamentHoleCount 个(编号从1起), 第一个已解锁. 镶嵌(30088 SOrnamentSys_Inlay)
// 把背包里的饰品(种类 Ornament)放进解锁了的空栏位(物品到 RoleData.OrnamentGoodsList, 位置 SiteOrnament), 卸下
// (30089 SOrnamentSys_TakeOff)放回背包, 都先发这件的 MOD_GOODS(126, 客户端照它挪进/挪出饰品列表)再重发背包, 回复各栏位
// (3270 / 3274, 栏位带饰品的等级和阶; 错误码 InlayNo3 没有这个栏位, HoleNoFound 未解锁, InlayNo4 已有饰品, InlayNo1 背包里没有这件饰品,
// TakeOffNo3 栏位是空的).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using Server.Data;

namespace GameServer
{
    public class JingLianRow
    {
        public string JinBiShuXing;
        public string ZuanShiShuXing;
        public int NeedGoodsID;
        public int NeedGoodsCount;
        public long NeedJinBi;
        public int NeedZuanShi;
    }

    public partial class Tables
    {
        public Dictionary<int, JingLianRow> JingLians = new Dictionary<int, JingLianRow>();

        /// <summary>
        /// 物品ID -> 精炼ID(Good.xml 的 JingLianID)
        /// </summary>
        public Dictionary<int, int> JingLianIDs = new Dictionary<int, int>();

        public void LoadJingLian()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "JingLianShuXing.xml")))
            {
                JingLianRow r = new JingLianRow();
                r.JinBiShuXing = Str(x, "JinBiShuXing");
                r.ZuanShiShuXing = Str(x, "ZuanShiShuXing");
                string[] need = Str(x, "NeedGoods").Split(',');
                r.NeedGoodsID = int.Parse(need[0]);
                r.NeedGoodsCount = int.Parse(need[1]);
                r.NeedJinBi = Int(x, "NeedJinBi");
                r.NeedZuanShi = Int(x, "NeedZuanShi");
                JingLians[Int(x, "ID")] = r;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Good.xml")))
            {
                JingLianIDs[Int(x, "ID")] = Int(x, "JingLianID");
            }
        }

        /// <summary>
        /// 以','分隔的整数参数, 没有时为空
        /// </summary>
        public int[] GetParamInts(string name)
        {
            string value;
            List<int> list = new List<int>();
            if (SystemParams.TryGetValue(name, out value))
            {
                foreach (string s in value.Split(','))
                {
                    int n;
                    if (int.TryParse(s, out n))
                    {
                        list.Add(n);
                    }
                }
            }
            return list.ToArray();
        }
    }

    public partial class World
    {
        public const int OrnamentHoleCount = 4;

        /// <summary>
        /// 镶嵌在栏位里的饰品的位置(客户端的 MOD_GOODS 读 10000 为饰品列表)
        /// </summary>
        public const int SiteOrnament = 10000;

        private void RegisterForge()
        {
            Tables.LoadJingLian();
            On(1949, EquipInherit);
            On(15124, JingLianBind);
            On(15125, DoJingLian);
            On(15126, JingLianSave);
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_Inlay, OrnamentInlay);
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_TakeOff, OrnamentTakeOff);
        }

        private void EquipInherit(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long srcID = req.Long(1);
            long dstID = req.Long(2);
            int radioIndex = req.Int(3);
            int type = req.Int(4);
            GoodsData src = FindGoods(role.Data.GoodsDataList, srcID);
            GoodsData dst = FindGoods(role.Data.GoodsDataList, dstID);
            if (null == src || null == dst)
            {
                conn.SendFields(1949, -1, srcID, dstID);
                return;
            }
            bool has = (0 == type && src.Forge_level > dst.Forge_level) || (1 == type && src.AppendPropLev > dst.AppendPropLev)
                || (4 == type && src.Refining_Props.Count > 0) || (8 == type && src.EquipAwakeLevel > 0);
            if (!has)
            {
                conn.SendFields(1949, -2, srcID, dstID);
                return;
            }
            int[] costs = Tables.GetParamInts(0 == radioIndex ? "ChuanChengXiaoHaoJinBi" : "ChuanChengXiaoHaoZhuanShi");
            int cost = src.Forge_level < costs.Length ? costs[src.Forge_level] : 0;
            if ((0 == radioIndex && role.Data.Money1 < cost) || (0 != radioIndex && role.Data.Gold + role.Data.UserMoney < cost))
            {
                conn.SendFields(1949, -3, srcID, dstID);
                return;
            }
            if (0 == radioIndex)
            {
                role.Data.Money1 -= cost;
                SendMoney(role);
            }
            else
            {
                int bound = cost < role.Data.Gold ? cost : role.Data.Gold;
                role.Data.Gold -= bound;
                role.Data.UserMoney -= cost - bound;
                SendGold(role);
                SendUserMoney(role);
            }
            if (0 == type)
            {
                dst.Forge_level = src.Forge_level;
                src.Forge_level = 0;
            }
            else if (1 == type)
            {
                dst.AppendPropLev = src.AppendPropLev;
                src.AppendPropLev = 0;
            }
            else if (4 == type)
            {
                dst.Refining_Props = src.Refining_Props;
                src.Refining_Props = new Dictionary<long, double>();
            }
            else
            {
                dst.EquipAwakeLevel = src.EquipAwakeLevel;
                src.EquipAwakeLevel = 0;
            }
            SendBag(role);
            conn.SendFields(1949, 1, srcID, dstID);
        }

        /// <summary>
        /// 角色的饰品栏位
        /// </summary>
        private List<Ornament_HoleMiniInfo> OrnamentHoles(RoleState role)
        {
            if (null == role.Data.OrnamentHoleInfoList || 0 == role.Data.OrnamentHoleInfoList.Count)
            {
                role.Data.OrnamentHoleInfoList = new List<Ornament_HoleMiniInfo>();
                for (int i = 1; i <= OrnamentHoleCount; i++)
                {
                    role.Data.OrnamentHoleInfoList.Add(new Ornament_HoleMiniInfo { nHoleIndex = i, nOpenState = 1 == i ? 1 : 0 });
                }
            }
            return role.Data.OrnamentHoleInfoList;
        }

        /// <summary>
        /// 镶嵌在栏位里的饰品
        /// </summary>
        private List<GoodsData> OrnamentGoods(RoleState role)
        {
            if (null == role.Data.OrnamentGoodsList)
            {
                role.Data.OrnamentGoodsList = new List<GoodsData>();
            }
            return role.Data.OrnamentGoodsList;
        }

        /// <summary>
        /// 各栏位发给客户端的样子
        /// </summary>
        private List<SOrnamentSys_HoleInfo> OrnamentHoleInfos(RoleState role)
        {
            List<SOrnamentSys_HoleInfo> list = new List<SOrnamentSys_HoleInfo>();
            foreach (Ornament_HoleMiniInfo mi in OrnamentHoles(role))
            {
                SOrnamentSys_HoleInfo hole = new SOrnamentSys_HoleInfo();
                hole.nIndex = mi.nHoleIndex;
                hole.nIsUnLocked = mi.nOpenState;
                if (mi.nGoodsDBID > 0)
                {
                    hole.ItemInfo = new SOrnamentSys_OranmentInfo();
                    hole.ItemInfo.nDBID = (int)mi.nGoodsDBID;
                    hole.ItemInfo.nGoodsID = mi.nGoodsID;
                    GoodsData goods = FindGoods(OrnamentGoods(role), mi.nGoodsDBID);
                    if (null != goods)
                    {
                        hole.ItemInfo.nLevel = goods.Forge_level;
                        hole.ItemInfo.nGrade = goods.AppendPropLev;
                    }
                }
                list.Add(hole);
            }
            return list;
        }

        private void OrnamentInlay(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SOrnamentSys_Inlay inlay = req.Proto<SOrnamentSys_Inlay>();
            if (null == role || null == inlay)
            {
                return;
            }
            Ornament_HoleMiniInfo hole = OrnamentHoles(role).Find(h => h.nHoleIndex == inlay.nHoleIndex);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, inlay.nOrnmentDBID);
            GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
            SOrnamentSys_Inlay_Ret ret = new SOrnamentSys_Inlay_Ret();
            if (null == hole)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_InlayNo3;
            }
            else if (0 == hole.nOpenState)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_HoleNoFound;
            }
            else if (hole.nGoodsDBID > 0)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_InlayNo4;
            }
            else if (null == info || info.Categoriy != (int)ItemCategories.Ornament || goods.Using > 0 || goods.Site != SiteBag)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_InlayNo1;
            }
            else
            {
                role.Data.GoodsDataList.Remove(goods);
                goods.Site = SiteOrnament;
                OrnamentGoods(role).Add(goods);
                hole.nGoodsID = goods.GoodsID;
                hole.nGoodsDBID = goods.Id;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(goods, 3));
                SendBag(role);
            }
            ret.listHoleInfo = OrnamentHoleInfos(role);
            conn.SendProto(3270, ret);
        }

        private void OrnamentTakeOff(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SOrnamentSys_TakeOff takeOff = req.Proto<SOrnamentSys_TakeOff>();
            if (null == role || null == takeOff)
            {
                return;
            }
            Ornament_HoleMiniInfo hole = OrnamentHoles(role).Find(h => h.nHoleIndex == takeOff.nHoleIndex);
            SOrnamentSys_TakeOff_Ret ret = new SOrnamentSys_TakeOff_Ret();
            if (null == hole)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_InlayNo3;
            }
            else if (hole.nGoodsDBID <= 0)
            {
                ret.nErrCode = (int)ErrCode_OrnamentSys.eErrCode_TakeOffNo3;
            }
            else
            {
                GoodsData goods = FindGoods(OrnamentGoods(role), hole.nGoodsDBID);
                if (null == goods)
                {
                    goods = new GoodsData { Id = hole.nGoodsDBID, GoodsID = hole.nGoodsID, GCount = 1 };
                }
                OrnamentGoods(role).Remove(goods);
                goods.Site = SiteBag;
                goods.BagIndex = FreeBagIndex(role);
                role.Data.GoodsDataList.Add(goods);
                hole.nGoodsID = 0;
                hole.nGoodsDBID = 0;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(goods, 3));
                SendBag(role);
            }
            ret.listHoleInfo = OrnamentHoleInfos(role);
            conn.SendProto(3274, ret);
        }

        private void JingLianBind(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendFields(15124, 0, req.Int(1));
            }
        }

        private void DoJingLian(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int costType = req.Int(1);
            RefiningResult ret = new RefiningResult();
            ret.refiningType = costType;
            ret.dbid = req.Long(2);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, ret.dbid);
            int id = -1;
            JingLianRow row = null;
            if (null == goods)
            {
                ret.errorCode = -4;
            }
            else if (!Tables.JingLianIDs.TryGetValue(goods.GoodsID, out id) || !Tables.JingLians.TryGetValue(id, out row))
            {
                ret.errorCode = -6;
            }
            else if ((1 == costType && role.Data.Money1 < row.NeedJinBi) || (1 != costType && role.Data.UserMoney < row.NeedZuanShi))
            {
                ret.errorCode = -9;
            }
            else if (BagCount(role, row.NeedGoodsID) < row.NeedGoodsCount)
            {
                ret.errorCode = -10;
            }
            if (0 == ret.errorCode)
            {
                ret.props = new Dictionary<long, double>();
                foreach (string item in (1 == costType ? row.JinBiShuXing : row.ZuanShiShuXing).Split(';'))
                {
                    string[] f = item.Split(',');
                    long prop = long.Parse(f[0]);
                    double min = double.Parse(f[1], CultureInfo.InvariantCulture);
                    double max = double.Parse(f[2], CultureInfo.InvariantCulture);
                    double top = double.Parse(f[3], CultureInfo.InvariantCulture);
                    double have;
                    goods.Refining_Props.TryGetValue(prop, out have);
                    double add = Math.Min(min + _Random.Next((int)(max - min) + 1), top - have);
                    if (add > 0)
                    {
                        ret.props[prop] = add;
                    }
                }
                if (0 == ret.props.Count)
                {
                    ret.errorCode = -8;
                }
            }
            if (0 != ret.errorCode)
            {
                conn.SendProto(15125, ret);
                return;
            }
            if (1 == costType)
            {
                role.Data.Money1 -= row.NeedJinBi;
                SendMoney(role);
            }
            else
            {
                role.Data.UserMoney -= row.NeedZuanShi;
                SendUserMoney(role);
            }
            // 材料的新数量逐堆发(MOD_GOODS): 整个背包重发会换掉精炼界面拿着的那件装备
            List<GoodsData> stacks = role.Data.GoodsDataList.FindAll(g => g.GoodsID == row.NeedGoodsID);
            TakeGoods(role, row.NeedGoodsID, row.NeedGoodsCount);
            foreach (GoodsData g in stacks)
            {
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(g, 0));
            }
            goods.Refining_NoSave_Props = ret.props;
            conn.SendProto(15125, ret);
        }

        private void JingLianSave(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData goods = FindGoods(role.Data.GoodsDataList, req.Long(1));
            if (null == goods || 0 == goods.Refining_NoSave_Props.Count)
            {
                conn.SendFields(15126, -13, req.Long(1));
                return;
            }
            foreach (KeyValuePair<long, double> kv in goods.Refining_NoSave_Props)
            {
                double have;
                goods.Refining_Props.TryGetValue(kv.Key, out have);
                goods.Refining_Props[kv.Key] = have + kv.Value;
            }
            goods.Refining_NoSave_Props = new Dictionary<long, double>();
            conn.SendFields(15126, 0, goods.Id);
        }
    }
}
