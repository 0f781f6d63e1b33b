// 游戏服务器的替身(stand-in for the game's servers): 角色改名(ChangeNameUILogic).
// 请求2011 "RoleID:新名字$平台名:CRC:物品DbID", 花费系统参数RenameCost的元宝; 回复"结果:新名字",
// 结果为0成功, 小于0失败: -2名字已被使用, -3名字不合法, -4元宝不够.
using AldaRix.GameEngine.Logic;

namespace GameServer
{
    public partial class World
    {
        private void RegisterRename()
        {
            On(2011, Rename);
        }

        private void Rename(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            // "名字$平台名"
            string name = req.Str(1);
            int platPos = name.IndexOf('$');
            if (platPos >= 0)
            {
                name = name.Substring(0, platPos);
            }
            int cost = Tables.GetParamInt("RenameCost", 0);
            int result = CheckNewRoleName(name);
            if (result == 0 && MoneyOf(role, (int)MoneyTypes.YuanBao) < cost)
            {
                result = -4;
            }
            if (result < 0)
            {
                conn.SendFields(2011, result, string.Empty);
                return;
            }
            TakeMoney(role, (int)MoneyTypes.YuanBao, cost);
            role.Data.RoleName = name;
            conn.SendFields(2011, 0, name);
        }
    }
}
