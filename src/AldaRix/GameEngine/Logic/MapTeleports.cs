/*
 * MapTeleports groups the teleport points of one map code in a list. Each MapTeleportItem pairs a
 * position on that map with a target map id and an arrival position.
 */
using System;
using System.Collections.Generic;
using AldaRix.Drawing;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 一张地图上的传送点(自动寻路跨地图时用)
    /// </summary>
    public class MapTeleports
    {
        public int MapCode;

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<MapTeleportItem> TeleportsList = new List<MapTeleportItem>();
    }

    /// <summary>
    /// 一个传送点: 所在位置, 去往的地图和位置
    /// </summary>
    public class MapTeleportItem
    {
        public int TeleportKey;
        public Point TeleportPos;
        public int ToMapID;
        public Point ToMapPos;
    }
}
