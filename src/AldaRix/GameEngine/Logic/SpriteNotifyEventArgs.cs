using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 场景中某个精灵的事件(点击, 死亡, 被杀, 摆摊)
    /// </summary>
    public class SpriteNotifyEventArgs : EventArgs
    {
        public int RoleID;
        public GSpriteTypes SpriteType;

        /// <summary>
        /// NPC或怪物的配置ID
        /// </summary>
        public int ExtensionID;

        /// <summary>
        /// 是否打开对话(点击NPC时)
        /// </summary>
        public bool ShowDlg = true;
    }

    public delegate void SpriteNotifyEventHandler(object sender, SpriteNotifyEventArgs e);

    /// <summary>
    /// 状态变化(自动寻路, 挂机, 跟随开始或结束): state 0 开始, 1 结束
    /// </summary>
    public class StateNotifyEventArgs : EventArgs
    {
        public int state;
    }

    public delegate void StateNotifyEventHandler(object sender, StateNotifyEventArgs e);
}
