namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 画面质量设置 (saved with the system settings as a number)
    /// </summary>
    public enum TMQualitySetting
    {
        Auto = 0,
        Low,
        Middle,
        High,
    }
}
