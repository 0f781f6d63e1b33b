/*
 * Three bulletin kinds numbered 0 to 2: Normol, ChatBox, FangChenMi.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum e_BulletinMsgType
    {
        BulletinMsgType_Normol,
        BulletinMsgType_ChatBox,
        BulletinMsgType_FangChenMi
    }
}
