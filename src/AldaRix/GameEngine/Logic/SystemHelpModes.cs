/*
 * Moments that trigger system help, from leaving a map to completing a task.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum SystemHelpModes
    {
        LeaveMap,
        ToMap,
        NewTask,
        TaskOk,
        CompTask
    }
}
