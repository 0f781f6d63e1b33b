using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 职业。0 到 3 为基础职业（转职后的职业号由 Global.CalcOriginalOccupationID 还原为基础职业），
    /// None/Null 与 MaxOccupation 及以上表示不限职业
    /// </summary>
    public enum Occupation
    {
        None = -1,
        Null = -1,
        Warrior = 0,
        Swordsman = 0,
        Magician = 1,
        Archer = 2,
        Wizzard = 3,
        MaxOccupation = 4,
        YuMoGongJian = 5,
        HuoYunDao1 = 6,
        TianZhaoJiao = 7,
        BaoLie = 8,
    }
}
