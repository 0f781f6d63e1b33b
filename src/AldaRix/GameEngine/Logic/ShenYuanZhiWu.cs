/*
 * Four ShenYuan ranks, the two normal ones first, then BA_ZHU and GUI_ZU, numbered 0 to 3.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ShenYuanZhiWu
    {
        SHEN_YUAN_ZHI_WU_NORAML_MENG_ZHU,
        SHEN_YUAN_ZHI_WU_NORAML_CHENG_YUAN,
        SHEN_YUAN_ZHI_WU_BA_ZHU,
        SHEN_YUAN_ZHI_WU_GUI_ZU
    }
}
