using AldaRix.GameEngine.Network;

namespace AldaRix.UIEngine
{
    /// <summary>
    /// 逻辑模块基类: the frame (GameUIFrameLogic) and every window derive from it. It holds the
    /// hooks a module overrides to register its events, the per-frame Tick, and the way a module
    /// sends a command to the game server.
    /// </summary>
    public class TMLogicBase
    {
        /// <summary>
        /// 初始化: registers the module's game events and server messages.
        /// </summary>
        public virtual void Init()
        {
            RegisterGameEventCommand();
            AddListenerToGameEventComMangerPtr();
            RegisterSocketEvent();
        }

        /// <summary>
        /// 注册UI消息
        /// </summary>
        protected virtual void RegisterGameEventCommand()
        {
        }

        protected virtual void AddListenerToGameEventComMangerPtr()
        {
        }

        protected virtual void RemoveListenerGameEventToComMangerPtr()
        {
        }

        /// <summary>
        /// 注册服务器消息
        /// </summary>
        protected virtual void RegisterSocketEvent()
        {
        }

        public virtual void Tick(float deltaTime)
        {
        }

        /// <summary>
        /// 释放: removes what Init registered.
        /// </summary>
        public virtual void Release()
        {
            RemoveListenerGameEventToComMangerPtr();
        }

        public virtual void OnLevelLoaded()
        {
        }

        public virtual void OnApplicationPause(bool pauseStatus)
        {
        }

        /// <summary>
        /// 网络: the game's connection to the server.
        /// </summary>
        public TCPGame Net
        {
            get { return GameInstance.Game; }
        }

        /// <summary>
        /// 发送消息: a text command, fields joined with ':' by the caller. False when it could not be sent.
        /// </summary>
        public bool SendMessage(TCPGameServerCmds cmd, string data)
        {
            if (Net != null)
            {
                return Net.SendMessage(cmd, data);
            }
            return false;
        }

        /// <summary>
        /// 发送消息: a serialized (protobuf) command. False when it could not be sent.
        /// </summary>
        public bool SendMessage(TCPGameServerCmds cmd, byte[] data)
        {
            if (Net != null)
            {
                return Net.SendMessage(cmd, data);
            }
            return false;
        }
    }
}
