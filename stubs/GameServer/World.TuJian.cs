// 游戏服务器的替身(stand-in for the game's servers): 提交图鉴. 提交(613 "RoleID:物品ID") 从背包拿走一个没穿的这种物品,
// 这种物品在图鉴里的数量(RoleData.PictureJudgeReferInfo, 物品ID -> 数量)加一, 到 TuJianMaxSubmit 为止; 回复角色的图鉴
// Dictionary<int, int> (背包里没有或已满时不变).
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int TuJianMaxSubmit = 3;

        private void RegisterTuJian()
        {
            On(613, ReferPictureJudge);
        }

        private void ReferPictureJudge(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int goodsID = req.Int(1);
            Dictionary<int, int> info = role.Data.PictureJudgeReferInfo ?? new Dictionary<int, int>();
            role.Data.PictureJudgeReferInfo = info;
            int count;
            info.TryGetValue(goodsID, out count);
            if (count < TuJianMaxSubmit && BagCount(role, goodsID) > 0)
            {
                TakeGoods(role, goodsID, 1);
                SendBag(role);
                info[goodsID] = count + 1;
            }
            conn.SendProto(613, info);
        }
    }
}
