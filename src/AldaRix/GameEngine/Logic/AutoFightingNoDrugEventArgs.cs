using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 挂机(或平时)需要吃药但包里没有药: DrugType 0 为生命药, 1 为魔法药; autoGoBack为设置中没药时回城
    /// </summary>
    public class AutoFightingNoDrugEventArgs : EventArgs
    {
        public bool isAutoFight;
        public int DrugType;
        public bool autoGoBack;
    }
}
