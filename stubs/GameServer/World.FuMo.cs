// 游戏服务器的替身(stand-in for the game's servers): 装备附魔. 附魔表 src/Res/Config/CQ_FuMo.xml 取 ID 不大于装备等级
// 的最后一行: NeedGoods "材料ID,数量", NeedJinBi 绑定金币, NeedZuanShi 绑定钻石, 八种属性(MaxLifeV, AddAttackInjure,
// DecreaseInjureValue, AddAttack, AddDefense, HitV, Dodge, LifeSteal)各自的附魔值范围 JinBi<属性> / ZuanShi<属性>
// "最小,最大"(百分之几).
// 附魔(1917): "RoleID:DbID:花费(0绑定金币 1绑定钻石)", 扣材料和花费, 从有范围的属性里随机一种, 在它的范围里随机
// 一个值, 装备的附魔换成它(附魔种类1 属性, 属性为上面的序号), 发背包(236)和绑定金币(170)/绑定钻石(398), 回复
// "0:DbID:1:属性:值:材料ID"; 没有这件装备或附魔表没有它的行回复"-1", 材料或花费不足回复"-1".
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class FuMoRow
    {
        public int ID;
        public int NeedGoodsID;
        public int NeedGoodsCount;
        public int NeedJinBi;
        public int NeedZuanShi;

        /// <summary>
        /// 各属性的附魔值范围 {最小, 最大}: 绑定金币的和绑定钻石的
        /// </summary>
        public int[][] JinBiRanges;
        public int[][] ZuanShiRanges;
    }

    public partial class Tables
    {
        public static readonly string[] FuMoProps = new string[] { "MaxLifeV", "AddAttackInjure", "DecreaseInjureValue", "AddAttack", "AddDefense", "HitV", "Dodge", "LifeSteal" };

        public List<FuMoRow> FuMos = new List<FuMoRow>();

        /// <summary>
        /// 物品ID -> 物品等级(Good.xml 的 ToLevel)
        /// </summary>
        public Dictionary<int, int> GoodsLevels = new Dictionary<int, int>();

        private static int[][] FuMoRanges(XElement x, string prefix)
        {
            int[][] ranges = new int[FuMoProps.Length][];
            for (int i = 0; i < FuMoProps.Length; i++)
            {
                string[] range = Str(x, prefix + FuMoProps[i]).Split(',');
                ranges[i] = range.Length == 2 ? new int[] { int.Parse(range[0]), int.Parse(range[1]) } : null;
            }
            return ranges;
        }

        public void LoadFuMo()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "CQ_FuMo.xml")))
            {
                FuMoRow r = new FuMoRow();
                r.ID = Int(x, "ID");
                string[] need = Str(x, "NeedGoods").Split(',');
                r.NeedGoodsID = int.Parse(need[0]);
                r.NeedGoodsCount = int.Parse(need[1]);
                r.NeedJinBi = Int(x, "NeedJinBi");
                r.NeedZuanShi = Int(x, "NeedZuanShi");
                r.JinBiRanges = FuMoRanges(x, "JinBi");
                r.ZuanShiRanges = FuMoRanges(x, "ZuanShi");
                FuMos.Add(r);
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Good.xml")))
            {
                GoodsLevels[Int(x, "ID")] = Int(x, "ToLevel");
            }
        }

        /// <summary>
        /// 这个等级的装备的附魔行(ID 不大于等级的最后一行), 没有时null
        /// </summary>
        public FuMoRow GetFuMo(int level)
        {
            FuMoRow result = null;
            foreach (FuMoRow r in FuMos)
            {
                if (r.ID <= level)
                {
                    result = r;
                }
            }
            return result;
        }
    }

    public partial class World
    {
        private void RegisterFuMo()
        {
            Tables.LoadFuMo();
            On(1917, FuMo);
        }

        private void FuMo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            GoodsData equip = FindGoods(role.Data.GoodsDataList, req.Long(1));
            int level;
            FuMoRow row = null != equip && Tables.GoodsLevels.TryGetValue(equip.GoodsID, out level) ? Tables.GetFuMo(level) : null;
            bool zuanShi = 1 == req.Int(2);
            if (null == row || BagCount(role, row.NeedGoodsID) < row.NeedGoodsCount
                || (zuanShi ? role.Data.Gold < row.NeedZuanShi : role.Data.YinLiang < row.NeedJinBi))
            {
                conn.SendFields(1917, -1);
                return;
            }
            TakeGoods(role, row.NeedGoodsID, row.NeedGoodsCount);
            int[][] ranges = zuanShi ? row.ZuanShiRanges : row.JinBiRanges;
            List<int> props = new List<int>();
            for (int i = 0; i < ranges.Length; i++)
            {
                if (null != ranges[i])
                {
                    props.Add(i);
                }
            }
            int prop = props[_Random.Next(props.Count)];
            equip.FuMoType = 1;
            equip.FuMoTypeID = prop;
            equip.FuMoTypeValue = _Random.Next(ranges[prop][0], ranges[prop][1] + 1) / 100.0;
            equip.FuMoGoodsID = row.NeedGoodsID;
            SendBag(role);
            if (zuanShi)
            {
                role.Data.Gold -= row.NeedZuanShi;
                SendGold(role);
            }
            else
            {
                role.Data.YinLiang -= row.NeedJinBi;
                SendYinLiang(role);
            }
            conn.SendFields(1917, 0, equip.Id, equip.FuMoType, equip.FuMoTypeID, equip.FuMoTypeValue, equip.FuMoGoodsID);
        }
    }
}
