// 游戏服务器的替身(stand-in for the game's servers): 新神秘商店(神秘商人).
// 商人今天卖直购表(ZhiGou.xml)里第一个神秘商店的直购项(type 3 或 4); 没有这样的项时不开.
// 信息(3293) "RoleID" -> SecreStoreInfo(isOpen 1, state 0 在卖, currStage 直购项ID, milTime 到今天结束的毫秒数).
// 买是直购(3292, World.Pay.cs): 订单都不会付款. 领取买下的(3294) "RoleID" -> SecreStoreInfo, 没买过时 errorCode -3.
using System;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterSecretStore()
        {
            On(3293, SecretStoreInfo);
            On(3294, SecretStoreAward);
        }

        /// <summary>
        /// 神秘商人今天卖的直购项, 没有时null
        /// </summary>
        private ZhiGouRow SecretStoreItem()
        {
            foreach (ZhiGouRow r in Tables.ZhiGouItems)
            {
                if (r.Type == 3 || r.Type == 4)
                {
                    return r;
                }
            }
            return null;
        }

        private SecreStoreInfo MakeSecretStoreInfo()
        {
            SecreStoreInfo info = new SecreStoreInfo();
            ZhiGouRow item = SecretStoreItem();
            if (null != item)
            {
                info.isOpen = 1;
                info.currStage = item.ID;
                info.milTime = (long)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalMilliseconds;
            }
            return info;
        }

        private void SecretStoreInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(3293, MakeSecretStoreInfo());
            }
        }

        private void SecretStoreAward(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            // 没有付过款的订单: 没买不能领
            SecreStoreInfo info = MakeSecretStoreInfo();
            info.errorCode = -3;
            conn.SendProto(3294, info);
        }
    }
}
