/*
 * Update states numbered 0 to 7 by position, from Nothing at 0 to UpdateFinish at 7.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum CkeckZipUpdateState
    {
        Nothing,
        UpdatePause,
        NotNeepUpdate,
        NeepUpdate,
        LoadNetZipIndexError,
        Updating,
        UpdateError,
        UpdateFinish
    }
}
