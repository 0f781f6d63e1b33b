// 游戏服务器的替身(stand-in for the game's servers): 外观的强化和回收. 外观为背包里的时装物品(种类263-283). 升级(15139
// "RoleID:DbID") 花外观币(SurfaceMoney) 10×(等级+1), 到 SurfaceMaxLevel 为止, 回复 SurfaceLevelUp (SURFACE_MONEY_UNENOUGH
// 外观币不够, SURFACE_CLOTHES_LVUP_PEIZHI 已满级, CAN_NOT_FIND_OWNER_GOODS 没有这件); 升星(15140 "RoleID:DbID") 用掉背包里
// 另一件同样的外观, 到 SurfaceMaxStar 为止, 回复 SurfaceStarUp (SURFACE_CLOTHES_STARUP_DAOJU 没有另一件,
// SURFACE_CLOTHES_STARUP_SHENGXING 已满星); 回收(15141 "RoleID:DbID,DbID") 每件得 SurfaceRecyclePrice 外观币,
// 推送外观币(15142 "RoleID:外观币:1"), 回复"0" (CAN_NOT_IN_USING 有穿着的, DBIDS_ERROR 有不是外观的).
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int SurfaceMaxLevel = 10;
        public const int SurfaceMaxStar = 5;
        public const int SurfaceRecyclePrice = 10;

        private void RegisterWaiGuan()
        {
            On(15139, SurfaceLevelUp);
            On(15140, SurfaceStarUp);
            On(15141, SurfaceRecycle);
        }

        /// <summary>
        /// 背包里的外观, 没有时null
        /// </summary>
        private GoodsData FindSurface(RoleState role, long dbID)
        {
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            GoodsInfo info = null != goods ? Tables.GetGoods(goods.GoodsID) : null;
            return null != info && info.Categoriy >= (int)ItemCategories.Fashion_Weapon_Warrior && info.Categoriy <= (int)ItemCategories.Fashion_ZuoQi ? goods : null;
        }

        private void SendSurfaceMoney(RoleState role, int tell)
        {
            role.Conn.SendFields(15142, role.RoleID, role.Data.SurfaceMoney, tell);
        }

        private void SurfaceLevelUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            SurfaceLevelUp ret = new SurfaceLevelUp();
            ret.dbid = req.Int(1);
            GoodsData goods = FindSurface(role, ret.dbid);
            int cost = null != goods ? 10 * (goods.Forge_level + 1) : 0;
            if (null == goods)
            {
                ret.errorCode = (int)Surface_Error.CAN_NOT_FIND_OWNER_GOODS;
            }
            else if (goods.Forge_level >= SurfaceMaxLevel)
            {
                ret.errorCode = (int)Surface_Error.SURFACE_CLOTHES_LVUP_PEIZHI;
            }
            else if (role.Data.SurfaceMoney < cost)
            {
                ret.errorCode = (int)Surface_Error.SURFACE_MONEY_UNENOUGH;
            }
            else
            {
                role.Data.SurfaceMoney -= cost;
                goods.Forge_level++;
                SendSurfaceMoney(role, 0);
            }
            ret.level = null != goods ? goods.Forge_level : 0;
            conn.SendProto(15139, ret);
        }

        private void SurfaceStarUp(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            SurfaceStarUp ret = new SurfaceStarUp();
            ret.dbid = req.Long(1);
            GoodsData goods = FindSurface(role, ret.dbid);
            GoodsData other = null != goods ? role.Data.GoodsDataList.Find(g => g.GoodsID == goods.GoodsID && g.Id != goods.Id && g.Using <= 0
                && !role.Surfaces.ContainsValue(g.Id)) : null;
            if (null == goods)
            {
                ret.errorCode = (int)Surface_Error.CAN_NOT_FIND_OWNER_GOODS;
            }
            else if (goods.Forge_Star >= SurfaceMaxStar)
            {
                ret.errorCode = (int)Surface_Error.SURFACE_CLOTHES_STARUP_SHENGXING;
            }
            else if (null == other)
            {
                ret.errorCode = (int)Surface_Error.SURFACE_CLOTHES_STARUP_DAOJU;
            }
            else
            {
                role.Data.GoodsDataList.Remove(other);
                SendBag(role);
                goods.Forge_Star++;
            }
            ret.star = null != goods ? goods.Forge_Star : 0;
            conn.SendProto(15140, ret);
        }

        private void SurfaceRecycle(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<GoodsData> list = new List<GoodsData>();
            foreach (string id in req.Str(1).Split(','))
            {
                long dbID;
                GoodsData goods = long.TryParse(id, out dbID) ? FindSurface(role, dbID) : null;
                if (null == goods)
                {
                    conn.SendFields(15141, (int)Surface_Error.DBIDS_ERROR);
                    return;
                }
                if (role.Surfaces.ContainsValue(goods.Id))
                {
                    conn.SendFields(15141, (int)Surface_Error.CAN_NOT_IN_USING);
                    return;
                }
                list.Add(goods);
            }
            foreach (GoodsData goods in list)
            {
                role.Data.GoodsDataList.Remove(goods);
            }
            role.Data.SurfaceMoney += SurfaceRecyclePrice * list.Count;
            SendBag(role);
            SendSurfaceMoney(role, 1);
            conn.SendFields(15141, (int)Surface_Error.NONE);
        }
    }
}
