/*
 * Packs four channel values, each masked to its low byte, into one 0xAARRGGBB integer.
 */
namespace AldaRix.GameEngine
{
    /// <summary>
    /// 颜色值 (0xAARRGGBB)
    /// </summary>
    public static class ColorSL
    {
        public static uint FromArgb(uint a, uint r, uint g, uint b)
        {
            return ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
        }
    }
}
