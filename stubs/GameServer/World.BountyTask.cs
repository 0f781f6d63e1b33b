// 游戏服务器的替身(stand-in for the game's servers): 悬赏任务. 客户端每次进地图时要面板数据,
// 1631 "RoleID" -> "免费次数:总次数:总时间:购买次数"(与数据更新1640的字段相同, 客户端用同一个处理读);
// 次数记在角色上, 新角色今天有3次免费.
namespace GameServer
{
    public partial class RoleState
    {
        public int XuanShangFreeCount = 3;
        public int XuanShangTotalCount = 0;
        public int XuanShangTotalTime = 0;
        public int XuanShangBuyCount = 0;
    }

    public partial class World
    {
        private void RegisterBountyTask()
        {
            On(1631, XuanShangPanelInfo);
        }

        private void XuanShangPanelInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(1631, role.XuanShangFreeCount, role.XuanShangTotalCount, role.XuanShangTotalTime, role.XuanShangBuyCount);
            }
        }
    }
}
