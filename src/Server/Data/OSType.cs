/*
 * Operating-system enum whose members take the implicit values zero to five; IOS and OSTYPE_IOS
 * are distinct values.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum OSType
    {
        IOS,
        Android,
        OSTYPE_UNKOWN,
        All,
        OSTYPE_ANDROID,
        OSTYPE_IOS
    }
}
