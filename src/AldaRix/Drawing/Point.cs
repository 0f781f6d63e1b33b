/*
 * Integer X/Y pair compared by value; Equals and the hash follow the == operator, so points work
 * as dictionary keys.
 */
using System;

namespace AldaRix.Drawing
{
    /// <summary>
    /// 整数坐标(地图格子或像素)
    /// </summary>
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static bool operator ==(Point a, Point b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Point && this == (Point)obj;
        }

        public override int GetHashCode()
        {
            // Y is shifted into the high half and then XOR'd with X: (1, 2) gives 1 ^ 131072 =
            // 131073.
            return X ^ (Y << 16);
        }

        public override string ToString()
        {
            return X + "," + Y;
        }
    }
}
