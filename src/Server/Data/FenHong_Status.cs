/*
 * Two-state enum; Normal is 0 and Stop is 1 by declaration order.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum FenHong_Status
    {
        Normal,
        Stop
    }
}
