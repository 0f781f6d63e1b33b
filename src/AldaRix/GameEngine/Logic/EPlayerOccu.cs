namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 基础职业, with the numbers of Occupation
    /// </summary>
    public enum EPlayerOccu
    {
        EPlayer_Warrior = 0,
        EPlayer_Magic = 1,
        EPlayer_Archer = 2,
        EPlayer_Assasin = 3,
    }
}
