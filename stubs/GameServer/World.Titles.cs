// 游戏服务器的替身(stand-in for the game's servers): 称号和时装. 称号表 src/Res/Config/ChengHao.xml (ID, Title 称号的物品),
// 时装表 src/Res/Config/Fashion.xml (ID, Tab). 称号/时装列表(30051 "RoleID") 回复946 List<GoodsData>: 角色的每个称号一件
// 称号物品(位置6000); 戴上/摘下(30062 "RoleID:称号") 拥有的称号戴上(别的摘下)或摘下, 回复1606 "称号:1", 没有这个称号的
// 回复"称号:0"; 换时装(710 "RoleID:页签:时装:操作") 表里有的时装换上, 回复710 "时装"(没有的回复穿着的).
// 称号表 Item 列(第一个值)的物品在背包里使用(USEGOODS)时激活那个称号: 用掉一个, 回复159, 再发已激活的称号1374
// List<TitleData>; 已有这个称号时不用掉, 回复错误 -3.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 穿着的时装
        /// </summary>
        public int EquipedFashion;
    }

    public partial class Tables
    {
        /// <summary>
        /// 称号 -> 称号的物品; 时装 -> 页签
        /// </summary>
        public Dictionary<int, int> TitleGoods = new Dictionary<int, int>();
        public Dictionary<int, int> FashionTabs = new Dictionary<int, int>();

        /// <summary>
        /// 激活称号的物品(ChengHao.xml Item 的第一个值) -> 称号
        /// </summary>
        public Dictionary<int, int> TitleItems = new Dictionary<int, int>();

        public void LoadTitles()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ChengHao.xml")))
            {
                TitleGoods[Int(x, "ID")] = Int(x, "Title");
                int item;
                if (int.TryParse(Str(x, "Item").Split(',')[0], out item))
                {
                    TitleItems[item] = Int(x, "ID");
                }
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Fashion.xml")))
            {
                FashionTabs[Int(x, "ID")] = Int(x, "Tab");
            }
        }
    }

    public partial class World
    {
        public const int TitleGoodsSite = 6000;

        private void RegisterTitles()
        {
            Tables.LoadTitles();
            On(TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST, FashionList);
            On(TCPGameServerCmds.CMD_SPR_SETTITLESTATUS, SetTitleStatus);
            On(710, ModifyFashion);
        }

        private void FashionList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<GoodsData> list = new List<GoodsData>();
            foreach (TitleData t in role.Data.TitleDatas ?? new List<TitleData>())
            {
                int goodsID;
                if (Tables.TitleGoods.TryGetValue(t.ID, out goodsID))
                {
                    list.Add(new GoodsData { Id = t.ID, GoodsID = goodsID, GCount = 1, Site = TitleGoodsSite, Endtime = "1900-01-01 12:00:00" });
                }
            }
            conn.SendProto(946, list);
        }

        /// <summary>
        /// 使用激活称号的物品; 不是这样的物品时返回false
        /// </summary>
        private bool UseTitleGoods(ClientConnection conn, RoleState role, GoodsData goods, SC_SprUseGoods ret)
        {
            int titleID;
            if (!Tables.TitleItems.TryGetValue(goods.GoodsID, out titleID))
            {
                return false;
            }
            if (null == role.Data.TitleDatas)
            {
                role.Data.TitleDatas = new List<TitleData>();
            }
            ret.DbId = goods.Id;
            if (null != role.Data.TitleDatas.Find(t => t.ID == titleID))
            {
                ret.Error = -3;
                ret.Cnt = goods.GCount;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_USEGOODS, ret);
                return true;
            }
            goods.GCount--;
            if (goods.GCount <= 0)
            {
                role.Data.GoodsDataList.Remove(goods);
            }
            ret.Error = 0;
            ret.Cnt = Math.Max(0, goods.GCount);
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_USEGOODS, ret);
            role.Data.TitleDatas.Add(new TitleData { ID = titleID, IsUse = 0 });
            conn.SendProto(1374, role.Data.TitleDatas);
            return true;
        }

        private void SetTitleStatus(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int titleID = req.Int(1);
            TitleData title = null != role.Data.TitleDatas ? role.Data.TitleDatas.Find(t => t.ID == titleID) : null;
            if (null == title)
            {
                conn.SendFields(1606, titleID, 0);
                return;
            }
            int use = 1 == title.IsUse ? 0 : 1;
            foreach (TitleData t in role.Data.TitleDatas)
            {
                t.IsUse = 0;
            }
            title.IsUse = use;
            conn.SendFields(1606, titleID, 1);
        }

        private void ModifyFashion(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int tab;
            if (Tables.FashionTabs.TryGetValue(req.Int(2), out tab) && tab == req.Int(1))
            {
                role.EquipedFashion = req.Int(2);
            }
            conn.SendFields(710, role.EquipedFashion);
        }
    }
}
