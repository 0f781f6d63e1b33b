// 游戏服务器的替身(stand-in for the game's servers): 跨服(深渊位面)的参加条件. 条件(3051 "RoleID") -> KuaFuCondition:
// 运营开关(设置 KuaFuOpen), 本服角色数够不够(系统参数 KuaFuOpen "天数,角色数" 的角色数, 没有时为0)和角色数, 跨服支线任务
// 完成(1), 参加跨服的服务器(本服), 开放时间(设置 KuaFuOpenTime 起 KuaFuHours 小时, Ticks).
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public bool KuaFuOpen = true;
        public System.DateTime KuaFuOpenTime = System.DateTime.Now.Date;
        public const int KuaFuHours = 24;

        private void RegisterKuaFu()
        {
            On(3051, KuaFuConditionInfo);
        }

        private void KuaFuConditionInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            string[] open = (Tables.SystemParams.ContainsKey("KuaFuOpen") ? Tables.SystemParams["KuaFuOpen"] : "0,0").Split(',');
            KuaFuCondition condition = new KuaFuCondition();
            condition.OperationsKuaFuIsOpen = KuaFuOpen;
            condition.ConditionRoleCount = _Roles.Count;
            condition.ConditionRoleCountEnough = _Roles.Count >= int.Parse(open[open.Length - 1]);
            condition.MyZhiXianTaskFinish = 1;
            condition.OriginalServerID = new List<int> { ZoneID };
            condition.KuaFuOpenTime = KuaFuOpenTime.Ticks;
            condition.KuaFuCloseTime = KuaFuOpenTime.AddHours(KuaFuHours).Ticks;
            conn.SendProto(3051, condition);
        }
    }
}
