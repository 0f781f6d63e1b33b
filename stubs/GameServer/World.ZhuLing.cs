// 游戏服务器的替身(stand-in for the game's servers): 翅膀铸灵. 铸灵表 src/Res/Config/NewZhuLing.xml 一行一个翅膀阶数
// (LeVel): MaxValue 这一阶的铸灵上限, Goods "材料ID,数量" 和 JinBi 金币是一次铸灵的花费.
// 铸灵(736): "RoleID", 扣材料和金币, 角色的铸灵值加一, 发背包(236)和金币(138), 回复 SCWingZhuLing(0, 铸灵值); 失败的
// 错误码: 13 没有翅膀, 11 表里没有这一阶, 9 已到上限, 4 材料不足, 2 金币不足.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class ZhuLingRow
    {
        public int MaxValue;
        public int GoodsID;
        public int GoodsCount;
        public long JinBi;
    }

    public partial class Tables
    {
        public Dictionary<int, ZhuLingRow> ZhuLings = new Dictionary<int, ZhuLingRow>();

        public void LoadZhuLing()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "NewZhuLing.xml")))
            {
                ZhuLingRow r = new ZhuLingRow();
                r.MaxValue = Int(x, "MaxValue");
                string[] goods = Str(x, "Goods").Split(',');
                r.GoodsID = int.Parse(goods[0]);
                r.GoodsCount = int.Parse(goods[1]);
                r.JinBi = Int(x, "JinBi");
                ZhuLings[Int(x, "LeVel")] = r;
            }
        }
    }

    public partial class World
    {
        private void RegisterZhuLing()
        {
            Tables.LoadZhuLing();
            On(736, WingZhuLing);
        }

        private void WingZhuLing(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            WingData wing = role.Data.MyWingData;
            ZhuLingRow row = null;
            SCWingZhuLing ret = new SCWingZhuLing();
            if (null == wing || wing.WingID <= 0)
            {
                ret.ErrorCode = 13;
            }
            else if (!Tables.ZhuLings.TryGetValue(wing.WingID, out row))
            {
                ret.ErrorCode = 11;
            }
            else if (role.Data.WingZhuLingValue >= row.MaxValue)
            {
                ret.ErrorCode = 9;
            }
            else if (BagCount(role, row.GoodsID) < row.GoodsCount)
            {
                ret.ErrorCode = 4;
            }
            else if (role.Data.Money1 < row.JinBi)
            {
                ret.ErrorCode = 2;
            }
            else
            {
                TakeGoods(role, row.GoodsID, row.GoodsCount);
                role.Data.Money1 -= row.JinBi;
                role.Data.WingZhuLingValue++;
                SendBag(role);
                SendMoney(role);
            }
            ret.CurrZhuLingValue = role.Data.WingZhuLingValue;
            conn.SendProto(736, ret);
        }
    }
}
