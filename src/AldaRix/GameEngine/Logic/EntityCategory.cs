namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 点击对象的类别 (SpriteClickOnNPC 的扩展参数)
    /// </summary>
    public enum EntityCategory
    {
        SpriteMissionNPC,
    }
}
