/*
 * Friend request results numbered implicitly from 0 to 15. FRRC_REFUSE is 0, FRRC_PASS is 1,
 * FRRC_OK is 10 and FRRC_BLACK_LIST_LIMIT is 15. The FPRC_ members share the same sequence, so all
 * sixteen values are distinct and inserting one renumbers the rest.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FriendRequestResultCode
    {
        FRRC_REFUSE,
        FRRC_PASS,
        FRRC_OTHER_FRIEND_LIMIT,
        FRRC_MY_FRIEND_LIMIT,
        FRRC_OTHER_NOT_ONLINE,
        FRRC_EACH_FRIEND,
        FRRC_ALREADY_FRIEND,
        FRRC_REPEAT_REQUEST,
        FRRC_NO_SELECT_FRIEND,
        FRRC_FRIEND_NO_OPEN,
        FRRC_OK,
        FRRC_APPLYLIST_FULL,
        FPRC_EXIST_IN_TARGET,
        FPRC_EXIST_IN_OTHER_BLACK,
        FPRC_EXIST_IN_OTHER_ENEMY,
        FRRC_BLACK_LIST_LIMIT
    }
}
