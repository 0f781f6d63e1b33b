using System;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 当前登录会话: 登录服务器返回的用户信息和选中的角色
    /// </summary>
    public class Session
    {
        public string UserID = string.Empty;
        public string UserName = string.Empty;
        public string UserToken = string.Empty;
        public int UserIsAdult = 0;

        /// <summary>
        /// 平台ID(启动参数gameid)
        /// </summary>
        public string GamePingTaiID = string.Empty;

        /// <summary>
        /// 选中进入游戏的角色ID
        /// </summary>
        public int RoleID = -1;

        /// <summary>
        /// 进入游戏后服务器返回的角色数据(INIT_GAME)
        /// </summary>
        public RoleData roleData = null;
    }
}
