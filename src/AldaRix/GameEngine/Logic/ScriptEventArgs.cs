/*
 * Carries an NPC ID, a script ID and a hint value to the handlers of a script event.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 执行NPC脚本的事件参数 (PlayGameControlEvents.EventFuBen)
    /// </summary>
    public class ScriptEventArgs : EventArgs
    {
        public int NpcID;
        public int ScriptID;
        public int Hint;
    }
}
