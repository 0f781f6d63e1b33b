/*
 * Three task classes numbered 0, 1 and 2 in declaration order.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum EnumTaskClass
    {
        TC_CAUTION_RANDOM,
        TASK_JINGYING_FUBEN,
        TASK_SHATTEMPLE
    }
}
