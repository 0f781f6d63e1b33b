using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 角色属性：数值即属性下标（RoleTip 的 ID，ZiDuan 列为成员名）
    /// </summary>
    public enum ExtProp
    {
        // Global.GetCurrentRoleProp 第 1 级的下标；RoleUILogic 的 readyJiadianArr（int[4]）按它取值
        strength = 0,
        intelligence = 1,
        dexterity = 2,
        // 第 2 级的 3..10 与 13 (DataStatistics.ReportData_1, Global.GetCurrentRolePropOutGuoShi 第 4 级)；
        // 3 与 constitution 同值，放在它前面，(ExtProp)3 的名字取这一个
        PhysicDefenceMin = 3,
        constitution = 3,
        PhysicDefenceMax = 4,
        MagicDefenceMin = 5,
        MagicDefenceMax = 6,
        PhysicAttackMin = 7,
        PhysicAttackMax = 8,
        MagicAttackMin = 9,
        MagicAttackMax = 10,
        MaxLifeV = 13,
        // RoleUILogic 加点界面的 18、19：加点换算的闪避、命中
        Dodge = 18,
        HitV = 19,
        // 以下没有行给出数值，接在行里用到的下标（至 37）之后
        Attack = 38,
        Mattack,
        PhDefense,
        MaDefense,
        MaxAttack,
        MinAttack,
        MaxDefense,
        MinDefense,
        MaxMDefense,
        MinMDefense,
        MaxMAttack,
        MinMAttack,
        PhysicAttack,
        MagicAttack,
        PhysicDefence,
        MagicDefence,
        MaxMagicV
    }
}
