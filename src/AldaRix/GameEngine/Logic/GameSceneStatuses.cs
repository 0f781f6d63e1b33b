/*
 * Two scene statuses, prepare then begin, numbered 0 and 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GameSceneStatuses
    {
        STATUS_PREPARE,
        STATUS_BEGIN
    }
}
