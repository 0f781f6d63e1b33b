// 游戏服务器的替身(stand-in for the game's servers): 贵族特权体验(VIPTryGetTipsUILogic).
// 请求886 "RoleID": 还没有VIP、也没有领过体验(通用参数VIPTryHint为0)的角色开始体验: VIPTryHint记为1,
// 角色的状态加上体验位(BuffStatus.VIPTeQuanTry), 回复BUFF_STATUS(1458, RoleIntData: 角色ID, 状态);
// 领过或已是VIP的不回复.
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterVipTry()
        {
            On(886, VipTry);
        }

        private void VipTry(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            int hint;
            if (null == role || role.Data.VIPLevel >= 1 || !role.Data.RoleCommonUseIntPamams.TryGetValue((int)CommonUseIntPamamsEnum.VIPTryHint, out hint) || hint != 0)
            {
                return;
            }
            role.Data.RoleCommonUseIntPamams[(int)CommonUseIntPamamsEnum.VIPTryHint] = 1;
            role.Data.BuffStatus |= (int)BuffStatus.VIPTeQuanTry;
            RoleIntData ret = new RoleIntData();
            ret.RoleID = role.RoleID;
            ret.IntData = role.Data.BuffStatus;
            conn.SendProto(1458, ret);
        }
    }
}
