namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    /// 主角进入(inSafeRegion为true)或离开安全区
    /// </summary>
    public delegate void SafeRegionNotfiyEventHandler(object sender, bool inSafeRegion);
}
