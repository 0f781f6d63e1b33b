using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum OSType
    {
        IOS,
        Android,
        OSTYPE_UNKOWN,
        All
    }
}
