/*
 * Guest is 0, and the members after the aliases count from PlatformType_Pengyou at 3 up to OFFICAL
 * at 7, so none of them equals the aliased values 1 or 2.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public enum PlatformType
    {
        Guest,
        // 平台的编号 (QWType: "1" 微信, "2" QQ); 同一平台的几个名字取同一个值
        WX = 1,
        QQ = 2,
        WeiXin = WX,
        PLATFORM_QQ = QQ,
        PLATFORM_WX = WX,
        PlatformType_Pengyou = 3,
        PlatformType_QQ,
        PlatformType_Weixin,
        PLATFORM_WEB,
        OFFICAL
    }
}
