/*
 * Plane geometry on map points: distance, angle from 0 to 360, the 0–7 direction taken from that
 * angle, and circle and sector tests. GetAngleRangeByDirection turns a facing and an opening angle
 * into bounds that may wrap past 0 degrees, and InCircleByAngle takes those bounds, testing
 * distance first and angle second.
 */
using System;
using AldaRix.Drawing;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 地图坐标的几何计算: 距离, 方向(0-7, 每45度一个, 0为x轴正方向, 按角度增加), 圆和扇形范围
    /// </summary>
    public static class MovingUtils
    {
        public static double GetTwoPointDistance(Point p1, Point p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            // Euclidean distance, computed in double so large differences don't overflow int.
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// p2是否在以p1为圆心, radius为半径的圆内
        /// </summary>
        public static bool InCircle(Point p1, Point p2, int radius)
        {
            return GetTwoPointDistance(p1, p2) <= radius;
        }

        /// <summary>
        /// 从(x1, y1)看(x2, y2)的角度(0-360)
        /// </summary>
        public static double GetAngle(int x1, int y1, int x2, int y2)
        {
            // Atan2 returns -180 to 180 degrees; for example, looking from (0,0) to (0,-1) gives
            // -90, which becomes 270.
            double angle = Math.Atan2(y2 - y1, x2 - x1) * 180.0 / Math.PI;
            if (angle < 0)
            {
                angle += 360;
            }
            return angle;
        }

        /// <summary>
        /// 从(x1, y1)看(x2, y2)的方向(0-7)
        /// </summary>
        public static int GetDirectionByAspect(int x1, int y1, int x2, int y2)
        {
            double angle = GetAngle(x1, y1, x2, y2);
            // Example: 350 degrees / 45 = 7.78, which rounds to 8, and % 8 gives 0. Math.Round
            // rounds halves to even, so 22.5 degrees gives 0 and 67.5 gives 2.
            return ((int)Math.Round(angle / 45.0)) % 8;
        }

        /// <summary>
        /// 面向direction时, 以它为中线, 张角angleRange度的扇形的起止角度(可跨过0度: 起点大于终点)
        /// </summary>
        public static void GetAngleRangeByDirection(int direction, double angleRange, out double angleMin, out double angleMax)
        {
            if (angleRange >= 360)
            {
                angleMin = 0;
                angleMax = 360;
                return;
            }
            double center = (direction % 8) * 45.0;
            // Example: direction 0 with a range of 90 gives -45 and 45; the minimum becomes 315,
            // so min is greater than max and the range wraps.
            angleMin = center - angleRange / 2.0;
            angleMax = center + angleRange / 2.0;
            if (angleMin < 0)
            {
                angleMin += 360;
            }
            if (angleMax >= 360)
            {
                angleMax -= 360;
            }
        }

        /// <summary>
        /// target是否在以center为圆心, radius为半径, 角度从angleMin到angleMax的扇形内
        /// </summary>
        public static bool InCircleByAngle(Point target, Point center, int radius, double angleMin, double angleMax)
        {
            if (GetTwoPointDistance(center, target) > radius)
            {
                return false;
            }
            // The centre has no direction, so it counts as inside; a full 0–360 range skips the
            // angle test.
            if (target == center || (angleMin <= 0 && angleMax >= 360))
            {
                return true;
            }
            double angle = GetAngle(center.X, center.Y, target.X, target.Y);
            if (angleMin <= angleMax)
            {
                return angle >= angleMin && angle <= angleMax;
            }
            // Wrapped range: with min 315 and max 45, angles 350 and 10 are inside, while 180 is
            // not.
            return angle >= angleMin || angle <= angleMax;
        }
    }
}
