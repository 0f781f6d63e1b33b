using System.Collections.Generic;
using AldaRix.Drawing;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 当前地图的数据: 大小(厘米), 格子, 障碍矩阵和光幕. Coordinates are in centimetres; the
    /// matrices are indexed by grid cell [x, y].
    /// fixedObstruction: 0 不能走, 1 能走. TerrainWithTeleports (AI障碍矩阵): 0 不能走, 1 能走,
    /// 255 安全区.
    /// </summary>
    public class GMapData
    {
        public const byte Walkable = 1;
        public const byte Blocked = 0;
        public const byte SafeRegion = 255;

        public int MapCode;
        public int MapWidth;
        public int MapHeight;
        public int GridSizeX;
        public int GridSizeY;
        public int GridSizeXNum;
        public int GridSizeYNum;

        /// <summary>
        /// 地图的PK模式 (Global.IsOpposition)
        /// </summary>
        public int PKMode;

        public byte[,] fixedObstruction;
        public byte[,] TerrainWithTeleports;

        /// <summary>
        /// 光幕: id → 是否显示
        /// </summary>
        public Dictionary<int, GGuangMuData> GuangMuDict = new Dictionary<int, GGuangMuData>();

        /// <summary>
        /// A map of mapWidth × mapHeight centimetres cut in cells of gridSizeX × gridSizeY, all
        /// walkable until obstructions are set.
        /// </summary>
        public GMapData(int mapCode, int mapWidth, int mapHeight, int gridSizeX = 100, int gridSizeY = 100)
        {
            MapCode = mapCode;
            MapWidth = mapWidth;
            MapHeight = mapHeight;
            GridSizeX = gridSizeX > 0 ? gridSizeX : 100;
            GridSizeY = gridSizeY > 0 ? gridSizeY : 100;
            GridSizeXNum = (MapWidth + GridSizeX - 1) / GridSizeX;
            GridSizeYNum = (MapHeight + GridSizeY - 1) / GridSizeY;
            if (GridSizeXNum < 1) GridSizeXNum = 1;
            if (GridSizeYNum < 1) GridSizeYNum = 1;

            fixedObstruction = new byte[GridSizeXNum, GridSizeYNum];
            TerrainWithTeleports = new byte[GridSizeXNum, GridSizeYNum];
            for (int x = 0; x < GridSizeXNum; x++)
            {
                for (int y = 0; y < GridSizeYNum; y++)
                {
                    fixedObstruction[x, y] = Walkable;
                    TerrainWithTeleports[x, y] = Walkable;
                }
            }
        }

        /// <summary>
        /// 厘米坐标转格子坐标, kept inside the grid.
        /// </summary>
        public Point CentiMeter2Grid(Point p)
        {
            int x = p.X / GridSizeX;
            int y = p.Y / GridSizeY;
            if (x < 0) x = 0;
            if (y < 0) y = 0;
            if (x >= GridSizeXNum) x = GridSizeXNum - 1;
            if (y >= GridSizeYNum) y = GridSizeYNum - 1;
            return new Point(x, y);
        }

        /// <summary>
        /// p2 是否在以 p1 为中心、gridNum 个格子为半径的圆内 (both in centimetres).
        /// </summary>
        public bool InCircleByGridNum(Point p1, Point p2, int gridNum)
        {
            return MovingUtils.InCircle(CentiMeter2Grid(p1), CentiMeter2Grid(p2), gridNum);
        }
    }

    /// <summary>
    /// 地图上的一道光幕: Show 1 显示, 0 隐藏.
    /// </summary>
    public class GGuangMuData
    {
        public int Show;
    }
}
