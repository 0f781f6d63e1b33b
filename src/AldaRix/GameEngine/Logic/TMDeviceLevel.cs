/*
 * Three device tiers whose implicit values are 0, 1 and 2, rising from Low to High.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 设备(GPU)档次
    /// </summary>
    public enum TMDeviceLevel
    {
        Low,
        Middle,
        High,
    }
}
