using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FriendType
    {
        // FriendData.FriendType: 0 好友，1 屏蔽，2 宿敌 (FriendsUI_SearchLogic, Global.cs 的阵营判断)
        Enemy = 2
    }
}
