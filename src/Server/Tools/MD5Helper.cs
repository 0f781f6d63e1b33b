using System;
using System.Collections.Generic;

namespace Server.Tools
{
    public static class MD5Helper
    {
    }
}
