namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 武器的动作类型: the two-handed ones always go to the main weapon grid
    /// </summary>
    public enum HandActions
    {
        ShuangDao,
        ShuangChui,
        GongJian,
    }
}
