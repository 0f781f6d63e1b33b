// 游戏服务器的替身(stand-in for the game's servers): 个人首领. 首领表(Config/GeRenBoss.xml)里每个首领的副本(FuBenID)
// 同别的副本一样进入(254, World.Activity.cs: 等级不够 -5, 今天的次数用完 -6). 没有战斗: 控制台 "end 角色名 win" 结束,
// 发1938 FuBenTongGuanDataForTeam(通关, 首领算被击败: 悬赏任务计数, World.BountyTask.cs), 客户端在首领的地图(组队祭坛类)上
// 显示结算, 离开(415)回到进来前的地图; lose 时直接送回(同副本).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 个人首领的副本 -> 它的首领
        /// </summary>
        public Dictionary<int, int> GeRenBossFuBens = new Dictionary<int, int>();

        public void LoadGeRenBoss()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "GeRenBoss.xml")))
            {
                GeRenBossFuBens[Int(x, "FuBenID")] = Int(x, "BossID");
            }
        }
    }

    public partial class World
    {
        private void RegisterGeRenBoss()
        {
            Tables.LoadGeRenBoss();
            // 在副本的结束(EndCopy)之前
            _Enders.Insert(0, EndGeRenBoss);
        }

        private bool EndGeRenBoss(RoleState role, bool win)
        {
            if (null == role.CopyFuBen || !Tables.GeRenBossFuBens.ContainsKey(role.CopyFuBen.ID))
            {
                return false;
            }
            if (!win)
            {
                LeaveCopy(role);
                return true;
            }
            role.Conn.SendProto(1938, GeRenBossAward(role));
            XuanShangBossKilled(role, Tables.GeRenBossFuBens[role.CopyFuBen.ID]);
            AddZhiXianValue(role, ZhiXianGeRenBoss);
            return true;
        }

        /// <summary>
        /// 副本的奖励: FuBen.xml 的 RewardGoods 每样一个放进背包, 同样的物品ID下发(首领副本 1938, 别的副本的通关 522 带它的物品ID)
        /// </summary>
        private FuBenTongGuanDataForTeam GeRenBossAward(RoleState role)
        {
            FuBenTongGuanDataForTeam data = new FuBenTongGuanDataForTeam();
            data.GoodsIDList = new List<int>();
            foreach (string id in (role.CopyFuBen.RewardGoods ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries))
            {
                data.GoodsIDList.Add(int.Parse(id));
                AddGoods(role, int.Parse(id), 1, false);
            }
            SendBag(role);
            return data;
        }
    }
}
