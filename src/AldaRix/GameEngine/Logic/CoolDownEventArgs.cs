using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 冷却时间变化 (SkillManager.NotifyAddCoolDown): 技能(或冷却组)ID 和要画的冷却时长(毫秒), 0 为清除
    /// </summary>
    public class CoolDownEventArgs : EventArgs
    {
        public int SkillID;
        public long ToDrawTicks;
    }
}
