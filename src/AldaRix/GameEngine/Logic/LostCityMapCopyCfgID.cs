namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 失落之城的层号 (LostCityGameState.MapCopyFloorNum)
    /// </summary>
    public static class LostCityMapCopyCfgID
    {
        public const int First = 1;
        public const int Second = 2;

        /// <summary>
        /// 王者层(最后一层)
        /// </summary>
        public const int King = 3;
    }
}
