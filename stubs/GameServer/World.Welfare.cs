// 游戏服务器的替身(stand-in for the game's servers): 福利界面的奖励.
// 每日签到(表 Config/FuLiMeiRi.xml: ID 本月第几天, AwardGoods "物品ID,数量,绑定,..."):
// 1020 "RoleID:Day": Day为0时查询, 回复1020 "0:RoleID:本月签到的位(第1天为位0):已领的累计签到奖励(位, 这里不发这种奖励, 总是0)";
// Day为今天时签到, 回复1021 "结果:RoleID:本月签到的位"(0成功, 1日期不对, 2今天已签过, 6背包满), 当天的物品放入背包.
// 签过的日子记在FetchedAwards里(年*10000+月*100+日), 另记LastSignDay和SignDays.
// 等级礼包(表 Config/FuLiLevel.xml: ID, level, occupation, shenge 神格, AwardGoods "...|..."):
// 633 "RoleID" -> List<int> 已领的位(礼包ID*2+1); 634 领取 "RoleID:ID" -> "结果:ID"
// (0成功, -1没有这个礼包, -2等级不够, -3已领过, -4背包满), 物品放入背包.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    public class WelfareAward
    {
        public int ID;
        public int Level;
        public int Occupation;
        public int ShenGe;
        /// <summary>
        /// 物品ID, 数量
        /// </summary>
        public List<int[]> Goods = new List<int[]>();
    }

    public partial class Tables
    {
        public Dictionary<int, WelfareAward> SignAwards = new Dictionary<int, WelfareAward>();
        public Dictionary<int, WelfareAward> LevelAwards = new Dictionary<int, WelfareAward>();

        public void LoadWelfare()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiMeiRi.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                SignAwards[a.ID] = a;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiLevel.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                a.Level = Int(x, "level");
                a.Occupation = Int(x, "occupation");
                a.ShenGe = Int(x, "shenge");
                LevelAwards[a.ID] = a;
            }
        }

        private static WelfareAward WelfareAwardOf(XElement x)
        {
            WelfareAward a = new WelfareAward();
            a.ID = Int(x, "ID");
            foreach (string item in Str(x, "AwardGoods").Split('|'))
            {
                string[] fields = item.Split(',');
                int goodsID, count;
                if (fields.Length >= 2 && int.TryParse(fields[0], out goodsID) && int.TryParse(fields[1], out count))
                {
                    a.Goods.Add(new int[] { goodsID, count });
                }
            }
            return a;
        }
    }

    public partial class World
    {
        /// <summary>
        /// 等级礼包在FetchedAwards里的键: 300000 + 礼包ID
        /// </summary>
        private const int LevelAwardKey = 300000;

        private void RegisterWelfare()
        {
            Tables.LoadWelfare();
            On(1020, SignInfo);
            On(633, LevelAwardInfo);
            On(634, TakeLevelAward);
        }

        private static int SignKey(DateTime day)
        {
            return day.Year * 10000 + day.Month * 100 + day.Day;
        }

        /// <summary>
        /// 本月签过的日子: 第1天为位0
        /// </summary>
        private static int SignMask(RoleState role)
        {
            DateTime today = DateTime.Now.Date;
            int mask = 0;
            for (int day = 1; day <= DateTime.DaysInMonth(today.Year, today.Month); day++)
            {
                if (role.FetchedAwards.Contains(SignKey(new DateTime(today.Year, today.Month, day))))
                {
                    mask |= 1 << (day - 1);
                }
            }
            return mask;
        }

        private bool CanAddAward(RoleState role, WelfareAward award)
        {
            foreach (int[] g in award.Goods)
            {
                if (!CanAddGoods(role, g[0], g[1]))
                {
                    return false;
                }
            }
            return true;
        }

        private void GiveAward(RoleState role, WelfareAward award)
        {
            foreach (int[] g in award.Goods)
            {
                AddGoods(role, g[0], g[1], false);
            }
            SendBag(role);
        }

        private void SignInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int day = req.Int(1);
            if (day == 0)
            {
                conn.SendFields(1020, 0, role.RoleID, SignMask(role), 0);
                return;
            }
            DateTime today = DateTime.Now.Date;
            WelfareAward award;
            Tables.SignAwards.TryGetValue(day, out award);
            int result = 0;
            if (day != today.Day)
            {
                result = 1;
            }
            else if (role.FetchedAwards.Contains(SignKey(today)))
            {
                result = 2;
            }
            else if (null != award && !CanAddAward(role, award))
            {
                result = 6;
            }
            if (result == 0)
            {
                role.FetchedAwards.Add(SignKey(today));
                role.LastSignDay = DateTime.Now;
                role.SignDays++;
                if (null != award)
                {
                    GiveAward(role, award);
                }
            }
            conn.SendFields(1021, result, role.RoleID, SignMask(role));
        }

        private void LevelAwardInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            // 至少一个int, 够放下表里所有礼包的位
            List<int> bits = new List<int>();
            bits.Add(0);
            foreach (WelfareAward award in Tables.LevelAwards.Values)
            {
                int bit = award.ID * 2 + 1;
                while (bits.Count <= bit / 32)
                {
                    bits.Add(0);
                }
                if (role.FetchedAwards.Contains(LevelAwardKey + award.ID))
                {
                    bits[bit / 32] |= 1 << (bit % 32);
                }
            }
            conn.SendProto(633, bits);
        }

        private void TakeLevelAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            WelfareAward award;
            int result = 0;
            if (!Tables.LevelAwards.TryGetValue(id, out award))
            {
                result = -1;
            }
            // 同客户端的条件: 转生次数*180 + 等级 不低于 神格*10000 + 等级
            else if (role.Data.ChangeLifeCount * 180 + role.Data.Level < award.ShenGe * 10000 + award.Level)
            {
                result = -2;
            }
            else if (role.FetchedAwards.Contains(LevelAwardKey + id))
            {
                result = -3;
            }
            else if (!CanAddAward(role, award))
            {
                result = -4;
            }
            if (result == 0)
            {
                role.FetchedAwards.Add(LevelAwardKey + id);
                GiveAward(role, award);
            }
            conn.SendFields(634, result, id);
        }
    }
}
