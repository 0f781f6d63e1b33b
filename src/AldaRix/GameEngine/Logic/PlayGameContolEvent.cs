namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Global.GlobalEventDispatcher 派发的游戏控制事件
    /// type 是事件名(PlayGameControlEvents), argu 是随事件带的参数
    /// </summary>
    public class PlayGameContolEvent
    {
        public string type;

        public object argu;

        public PlayGameContolEvent(string type, object argu)
        {
            this.type = type;
            this.argu = argu;
        }
    }
}
