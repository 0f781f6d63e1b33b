using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 活动提示(红点)变化的回调: the tip type and its state.
    /// </summary>
    public delegate void ActivityTipEventHandler(int type, ActivityTipItem args);
}
