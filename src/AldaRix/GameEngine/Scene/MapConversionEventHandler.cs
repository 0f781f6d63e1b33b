namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    /// 场景请求切换地图(踩到传送点等): 传送点ID, 目标地图, 目标坐标和朝向
    /// </summary>
    public delegate void MapConversionEventHandler(int teleportID, int toMapCode, int toX, int toY, int toDirection);
}
