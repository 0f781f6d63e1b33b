namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 特殊地图
    /// </summary>
    public enum ESpecialMapID
    {
        DiYuZhongJie,
    }
}
