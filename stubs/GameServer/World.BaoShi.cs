// 游戏服务器的替身(stand-in for the game's servers): 炼炉的宝石镶嵌. 装备的孔是它的 Jewellist "值|值|..."(小于10为空孔的
// 颜色, 否则为镶着的宝石的DbID), JewellistGoodsId 同一位为宝石的物品ID; 镶着的宝石记在角色的 UsingGemGoodsList 里.
// 镶嵌(GEMINSERTTOEQUIP 1535): "RoleID:装备DbID:孔位:宝石DbID", 从背包里的那堆宝石(种类90)取一颗镶进空孔(镶着的一颗
// 有自己的DbID, 不小于10);
// 卸下(GEMREMOVEFROMEQUIP 1536): "RoleID:装备DbID:孔位"(-1 全部), 宝石放回背包, 孔回到原来的颜色.
// 都发背包(236), 回复装备的新数据(GoodsData); 没有这件装备时不回复, 孔不是空的(镶嵌)或没有宝石(卸下)时装备不变.
// 装备的孔来自装备掉落表 src/Res/Config/EquipeDrop.xml (ID, TrenchNumDir 孔数, TrenchTypeDir 孔的类型, 都是"值,权重|…",
// 取第一个值; 同客户端 GoodsManager.GetDummyGoodsDataMu): 物品的卓越值是它的一行(GM 命令 -addid 的卓越, World.GmCommands.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 镶了宝石的孔原来的颜色: "装备DbID:孔位" -> 颜色
        /// </summary>
        public Dictionary<string, string> GemHoleColors = new Dictionary<string, string>();
    }

    public partial class Tables
    {
        /// <summary>
        /// 装备掉落表的行 -> 装备的孔(Jewellist, 孔数个孔的类型)
        /// </summary>
        public Dictionary<int, string> TrenchLists = new Dictionary<int, string>();

        public void LoadEquipeDrop()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "EquipeDrop.xml")))
            {
                int num;
                int.TryParse(Str(x, "TrenchNumDir").Split(',')[0], out num);
                string type = Str(x, "TrenchTypeDir").Split(',')[0];
                string[] holes = new string[num];
                for (int i = 0; i < num; i++)
                {
                    holes[i] = type;
                }
                TrenchLists[Int(x, "ID")] = string.Join("|", holes);
            }
        }
    }

    public partial class World
    {
        private const int GemCategoriy = 90;

        private void RegisterBaoShi()
        {
            Tables.LoadEquipeDrop();
            On(1535, GemInsert);
            On(1536, GemRemove);
        }

        /// <summary>
        /// 装备的 JewellistGoodsId, 补足到孔数
        /// </summary>
        private static string[] GemGoodsIDs(GoodsData equip, int holes)
        {
            string[] ids = (equip.JewellistGoodsId ?? string.Empty).Split('|');
            if (ids.Length < holes)
            {
                Array.Resize(ref ids, holes);
            }
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = string.IsNullOrEmpty(ids[i]) ? "0" : ids[i];
            }
            return ids;
        }

        private void GemInsert(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            GoodsData equip = null != role ? FindGoods(role.Data.GoodsDataList, req.Long(1)) : null;
            if (null == equip)
            {
                return;
            }
            string[] holes = (equip.Jewellist ?? string.Empty).Split('|');
            int index = req.Int(2);
            GoodsData gem = FindGoods(role.Data.GoodsDataList, req.Long(3));
            GoodsInfo info = null != gem ? Tables.GetGoods(gem.GoodsID) : null;
            long value;
            if (index >= 0 && index < holes.Length && long.TryParse(holes[index], out value) && value < 10
                && null != info && info.Categoriy == GemCategoriy && gem.Using <= 0)
            {
                gem.GCount--;
                if (gem.GCount <= 0)
                {
                    role.Data.GoodsDataList.Remove(gem);
                }
                // 镶着的一颗: 新的DbID, 不小于10 (孔里小于10的值是空孔的颜色)
                GoodsData inlaid = new GoodsData();
                inlaid.Id = NewGoodsDbID();
                while (inlaid.Id < 10)
                {
                    inlaid.Id = NewGoodsDbID();
                }
                inlaid.GoodsID = gem.GoodsID;
                inlaid.Binding = gem.Binding;
                inlaid.Props = string.Empty;
                inlaid.Jewellist = string.Empty;
                inlaid.GCount = 1;
                inlaid.Using = 1;
                if (null == role.Data.UsingGemGoodsList)
                {
                    role.Data.UsingGemGoodsList = new List<GoodsData>();
                }
                role.Data.UsingGemGoodsList.Add(inlaid);
                role.GemHoleColors[equip.Id + ":" + index] = holes[index];
                string[] goodsIDs = GemGoodsIDs(equip, holes.Length);
                holes[index] = inlaid.Id.ToString();
                goodsIDs[index] = inlaid.GoodsID.ToString();
                equip.Jewellist = string.Join("|", holes);
                equip.JewellistGoodsId = string.Join("|", goodsIDs);
                SendBag(role);
            }
            conn.SendProto(1535, equip);
        }

        private void GemRemove(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            GoodsData equip = null != role ? FindGoods(role.Data.GoodsDataList, req.Long(1)) : null;
            if (null == equip)
            {
                return;
            }
            string[] holes = (equip.Jewellist ?? string.Empty).Split('|');
            string[] goodsIDs = GemGoodsIDs(equip, holes.Length);
            int index = req.Int(2);
            bool removed = false;
            for (int i = 0; i < holes.Length; i++)
            {
                long gemDbID;
                if ((index >= 0 && i != index) || !long.TryParse(holes[i], out gemDbID) || gemDbID < 10)
                {
                    continue;
                }
                GoodsData gem = null != role.Data.UsingGemGoodsList ? FindGoods(role.Data.UsingGemGoodsList, gemDbID) : null;
                if (null == gem || !CanAddGoods(role, gem.GoodsID, 1))
                {
                    continue;
                }
                role.Data.UsingGemGoodsList.Remove(gem);
                AddGoods(role, gem.GoodsID, 1, false);
                string color;
                holes[i] = role.GemHoleColors.TryGetValue(equip.Id + ":" + i, out color) ? color : "0";
                goodsIDs[i] = "0";
                removed = true;
            }
            if (removed)
            {
                equip.Jewellist = string.Join("|", holes);
                equip.JewellistGoodsId = string.Join("|", goodsIDs);
                SendBag(role);
            }
            conn.SendProto(1536, equip);
        }
    }
}
