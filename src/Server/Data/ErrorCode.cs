/*
 * Empty enum: it has no named values, yet any int casts to it, and its default is 0.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum ErrorCode
    {
    }
}
