/*
 * Result codes for sending a friend gift; only the success code is declared.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum QWFriendSendGiftErrorCodes
    {
        Error_SendGift_Succeed
    }
}
