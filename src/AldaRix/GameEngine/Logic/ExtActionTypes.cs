/*
 * Action kinds numbered 0 to 5 by position. EXTACTION_NPCDLG takes 0 and EXTACTION_NONE takes 1.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ExtActionTypes
    {
        EXTACTION_NPCDLG,
        EXTACTION_NONE,
        EXTACTION_KILLMONSTER,
        EXTACTION_XUNBAO,
        EXTACTION_CAIJI,
        EXTACTION_USEGOOD
    }
}
