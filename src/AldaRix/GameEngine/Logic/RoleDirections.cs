namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 角色朝向 (0-7), numbered as MovingUtils.GetDirectionByAspect gives them: 0 along +x, then
    /// every 45 degrees with the angle (map y grows downwards).
    /// </summary>
    public enum RoleDirections
    {
        DirectionRight = 0,
        DirectionRightDown = 1,
        DirectionDown = 2,
        DirectionLeftDown = 3,
        DirectionLeft = 4,
        DirectionLeftUp = 5,
        DirectionUp = 6,
        DirectionRightUp = 7,
    }
}
