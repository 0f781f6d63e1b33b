using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ExtProp
    {
        Attack,
        Mattack,
        PhDefense,
        MaDefense,
        MaxAttack,
        MinAttack,
        MaxDefense,
        MinDefense,
        MaxMDefense,
        MinMDefense,
        MaxLifeV,
        Dodge,
        HitV,
        MaxMAttack,
        MinMAttack,
        strength,
        intelligence,
        dexterity,
        constitution,
        PhysicAttackMin,
        PhysicAttackMax,
        PhysicAttack,
        MagicAttackMin,
        MagicAttackMax,
        MagicAttack,
        PhysicDefence,
        PhysicDefenceMin,
        PhysicDefenceMax,
        MagicDefence,
        MagicDefenceMin,
        MagicDefenceMax,
        MaxMagicV
    }
}
