namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 方向
    /// </summary>
    public enum Direction
    {
        DOWN,
    }
}
