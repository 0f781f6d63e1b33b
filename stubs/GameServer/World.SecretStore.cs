// 游戏服务器的替身(stand-in for the game's servers): 新神秘商店(神秘商人).
// 商人今天卖直购表(ZhiGou.xml)里第一个神秘商店的直购项(type 3 或 4); 没有这样的项时不开.
// 信息(3293) "RoleID" -> SecreStoreInfo(isOpen 1, state 0 在卖, currStage 直购项ID, milTime 到今天结束的毫秒数).
// 买是直购(3292, World.Pay.cs): 订单都不会付款. 领取买下的(3294) "RoleID" -> SecreStoreInfo, 没买过时 errorCode -3.
// 旧神秘商店(控制台命令 "secretstore old" 换成它, "secretstore new" 换回): 卖直购表第一个 type 0 的项; 3293 先发旧商店的
// 信息 1301 SecreStoreInfo, 再回 errorCode -6(新商店关了); 领取(1302 "RoleID") 没买过时 errorCode -3.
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
            On(1302, SecretStoreAward);
        }

        /// <summary>
        /// 今天是旧神秘商店(控制台命令 secretstore old)
        /// </summary>
        public bool OldSecretStore = false;

        public string SecretStoreCommand(string which)
        {
            OldSecretStore = which == "old";
            return OldSecretStore ? "old secret store" : "new secret store";
        }

        /// <summary>
        /// 神秘商人今天卖的直购项, 没有时null
        /// </summary>
        private ZhiGouRow SecretStoreItem()
        {
            foreach (ZhiGouRow r in Tables.ZhiGouItems)
            {
                if (OldSecretStore ? r.Type == 0 : (r.Type == 3 || r.Type == 4))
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
            if (null == Self(conn, req))
            {
                return;
            }
            if (OldSecretStore)
            {
                // 旧商店的信息先到: 新商店关掉时主界面的按钮照它显示
                conn.SendProto(1301, MakeSecretStoreInfo());
                conn.SendProto(3293, new SecreStoreInfo() { errorCode = -6 });
                return;
            }
            conn.SendProto(3293, MakeSecretStoreInfo());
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
            conn.SendProto(req.CmdID, info);
        }
    }
}
