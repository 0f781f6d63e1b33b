using System;
using System.Collections.Generic;

public enum LiveStatus
{
    Unknown,
    Uninitialized,
    Prepared,
    LiveStarting,
    LiveStarted,
    LivePaused,
    LiveResume,
    LiveStopping,
    LiveStopped,
    Error
}
