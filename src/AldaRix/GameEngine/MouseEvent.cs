using System;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 鼠标事件: the event name, its target, and the values a control reports with it (ID and
    /// the X, Y numbers).
    /// </summary>
    public class MouseEvent : EventArgs
    {
        public string Type;
        public object Target;
        public int ID = 0;
        public int X = 0;
        public int Y = 0;

        public MouseEvent(string type, object target)
        {
            Type = type;
            Target = target;
        }

        public MouseEvent(string type, object target, int id, int x, int y)
        {
            Type = type;
            Target = target;
            ID = id;
            X = x;
            Y = y;
        }
    }
}
