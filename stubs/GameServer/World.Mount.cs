// 游戏服务器的替身(stand-in for the game's servers): 坐骑的皮肤和装备. 皮肤表 src/Res/Config/DuiHuanMounts.xml (ID, Level
// 兑换要的坐骑等级, IsSkin 1 为皮肤). 兑换(1983 "RoleID:皮肤") 坐骑等级够、还没有的皮肤归角色, 回复 SCMountSkinOp
// (MountsDuihuanFail 没有这个皮肤或等级不够, MountsNoMounts 已经有了); 换皮肤(1984 "RoleID:皮肤", 0 卸下) 有的皮肤换上,
// 回复 SCMountSkinOp (DuiHuanID 用着的皮肤; MountsNotActive 没有这个皮肤; 城主战盟的首领也有城主的坐骑, World.CastleWar.cs).
// 坐骑装备(1988 "DbID:0穿上/1卸下"): 背包里的坐骑装备
// (物品种类60-65) 穿上, 穿着的(MountsEquipRepeat)和同部位已有穿着的(MountsCannotTakeOnWhenTakeOn)不能再穿, 物品要的等级(ToLevel)高于坐骑等级的不能穿
// (MountsLevelNotEnough); 穿着的卸下(没穿着的 MountsCannotTakeOffWhenNotTakeOn); 回复 SCMountV2EquipOp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 皮肤 -> 兑换要的坐骑等级; 坐骑装备 -> 要的等级
        /// </summary>
        public Dictionary<int, int> MountSkinLevels = new Dictionary<int, int>();
        public Dictionary<int, int> MountEquipLevels = new Dictionary<int, int>();

        public void LoadMountSkins()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "DuiHuanMounts.xml")))
            {
                if (1 == Int(x, "IsSkin"))
                {
                    MountSkinLevels[Int(x, "ID")] = Int(x, "Level", 1);
                }
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Good.xml")))
            {
                int category = Int(x, "Categoriy");
                if (category >= 60 && category <= 65)
                {
                    MountEquipLevels[Int(x, "ID")] = Int(x, "ToLevel");
                }
            }
        }
    }

    public partial class World
    {
        private void RegisterMount()
        {
            Tables.LoadMountSkins();
            On(1983, MountExchange);
            On(1984, MountTakeSkin);
            On(TCPGameServerCmds.CMD_SPR_MOUNTSV2EQUIPTAKE, MountEquipTake);
        }

        private SCMountSkinOp MountSkinReply(RoleState role, MountsUpResult result, int skinID)
        {
            SCMountSkinOp ret = new SCMountSkinOp();
            ret.Result = (int)result;
            ret.RoleID = role.RoleID;
            ret.MountID = null != role.Data.mountsDataV2 ? role.Data.mountsDataV2.MountID : 0;
            ret.DuiHuanID = skinID;
            return ret;
        }

        private void MountExchange(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MountsDataV2 mount = role.Data.mountsDataV2;
            int skinID = req.Int(1);
            int level;
            if (null == mount || !Tables.MountSkinLevels.TryGetValue(skinID, out level) || mount.Level < level)
            {
                conn.SendProto(1983, MountSkinReply(role, MountsUpResult.MountsDuihuanFail, skinID));
                return;
            }
            if (null != mount.SkinIDs && mount.SkinIDs.Contains(skinID))
            {
                conn.SendProto(1983, MountSkinReply(role, MountsUpResult.MountsNoMounts, skinID));
                return;
            }
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            mount.SkinIDs = mount.SkinIDs ?? new List<int>();
            mount.SkinGainTimes = mount.SkinGainTimes ?? new List<string>();
            mount.SkinIDs.Add(skinID);
            mount.SkinGainTimes.Add(time);
            SCMountSkinOp ret = MountSkinReply(role, MountsUpResult.MountsUpSuccess, skinID);
            ret.SkinGainTime = time;
            conn.SendProto(1983, ret);
        }

        private void MountTakeSkin(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MountsDataV2 mount = role.Data.mountsDataV2;
            int skinID = req.Int(1);
            if (null == mount || (skinID > 0 && !HasCastleMount(role, skinID) && (null == mount.SkinIDs || !mount.SkinIDs.Contains(skinID))))
            {
                conn.SendProto(1984, MountSkinReply(role, MountsUpResult.MountsNotActive, skinID));
                return;
            }
            mount.UsingSkinID = skinID;
            conn.SendProto(1984, MountSkinReply(role, MountsUpResult.MountsUpSuccess, skinID));
        }

        private void MountEquipTake(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            SCMountV2EquipOp ret = new SCMountV2EquipOp();
            ret.DBID = req.Long(0);
            GoodsData goods = FindGoods(role.Data.GoodsDataList, ret.DBID);
            int needLevel;
            MountsDataV2 mount = role.Data.mountsDataV2;
            if (null == goods || null == mount || !Tables.MountEquipLevels.TryGetValue(goods.GoodsID, out needLevel))
            {
                ret.Result = (int)MountsUpResult.MountsEquipNoExist;
            }
            else if (1 == req.Int(1))
            {
                ret.Result = (int)(goods.Using > 0 ? MountsUpResult.MountsUpSuccess : MountsUpResult.MountsCannotTakeOffWhenNotTakeOn);
                goods.Using = 0;
            }
            else if (goods.Using > 0)
            {
                ret.Result = (int)MountsUpResult.MountsEquipRepeat;
            }
            else if (null != role.Data.GoodsDataList.Find(g => g.Using > 0 && Tables.MountEquipLevels.ContainsKey(g.GoodsID)
                && Tables.GetGoods(g.GoodsID).Categoriy == Tables.GetGoods(goods.GoodsID).Categoriy))
            {
                ret.Result = (int)MountsUpResult.MountsCannotTakeOnWhenTakeOn;
            }
            else if (mount.Level < needLevel)
            {
                ret.Result = (int)MountsUpResult.MountsLevelNotEnough;
            }
            else
            {
                ret.Result = (int)MountsUpResult.MountsUpSuccess;
                goods.Using = 1;
            }
            ret.Using = null != goods ? goods.Using : 0;
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOUNTSV2EQUIPTAKE, ret);
        }
    }
}
