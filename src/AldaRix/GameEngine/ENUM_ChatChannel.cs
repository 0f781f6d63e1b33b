/*
 * Chat channels; Max is listed first, so its value is zero.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine
{
    public enum ENUM_ChatChannel
    {
        Max,
        World,
        Team,
        System,
        Private,
        Map,
        Faction,
        Chat_comprehensive,
        MaiWang,
        QiangMai,
        Normal,
        Bulletin
    }
}
