using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum SystemWizardTypes
    {
        // 红点编号：背包满为 1601 (HintQueueUILogic 与 PlayZone.Responds.ModGoods 都按 IsBagFull 点亮)；
        // 另两个没有行给出数值，接在其后，不与 ActivityTipTypes 等重叠
        MainBackPack = 1601,
        Charactor = 1602,
        Skill = 1603
    }
}
