/*
 * String keys for equipment requirements, where each constant's text equals its own name, for
 * example VIP is "VIP". Because they are const, the text is copied into every caller at compile
 * time, so changing one means rebuilding the code that uses it. Any lookup by these keys must
 * match spelling and case exactly.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class EquipRequirementTypes
    {
        public const string VIP = "VIP";
        public const string JinMai = "JinMai";
        public const string MaxAttack = "MaxAttack";
        public const string MaxDSAttack = "MaxDSAttack";
        public const string MaxMAttack = "MaxMAttack";
        public const string UseYuanBao = "UseYuanBao";
        public const string AddIntoBH = "AddIntoBH";
        public const string WuXue = "WuXue";
        public const string ChengJiu = "ChengJiu";
        public const string ZhanHunLevel = "ZhanHunLevel";
        public const string RongYuLevel = "RongYuLevel";
        public const string TaskLevel = "TaskLevel";
    }
}
