using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum PlatformType
    {
        Guest,
        QQ,
        WeiXin,
        PlatformType_Pengyou,
        PlatformType_QQ,
        PlatformType_Weixin,
        PLATFORM_WEB,
        PLATFORM_QQ,
        PLATFORM_WX,
        OFFICAL,
        WX
    }
}
