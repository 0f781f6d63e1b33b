using AldaRix.Drawing;

/// <summary>
/// 自动寻路的一段: 在地图 MapID 上走到 ToPos; TeleportKey 为那里的传送点 (−1 表示没有传送, 是最后一段)
/// </summary>
public class RoadItem
{
    public int MapID;

    public Point ToPos;

    public int TeleportKey = -1;
}
