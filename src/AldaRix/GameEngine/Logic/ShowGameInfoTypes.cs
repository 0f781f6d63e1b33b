/*
 * Ways to show game info, as error text, boxes, system hints or chat, numbered 0 to 6.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ShowGameInfoTypes
    {
        ErrAndBox,
        OnlyErr,
        SysHintAndChatBox,
        OnlyBox,
        OnlySysHint,
        HintAndBox,
        LittleSysHint
    }
}
