/*
 * Holds string constants that serve as game control event names. Each value is spelled exactly
 * like its constant, so code that compares event names matches whether it uses the constant or the
 * literal text. Because they are const, the values are copied into calling assemblies when those
 * assemblies compile.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 游戏控制事件名
    /// </summary>
    public static class PlayGameControlEvents
    {
        public const string EventPrivateChat = "EventPrivateChat";
        public const string EventSendMail = "EventSendMail";
        public const string EventOpenBaoDian = "EventOpenBaoDian";
        public const string EventOpenNPCSale = "EventOpenNPCSale";
        public const string EventOpenMallBuyGoodsID = "EventOpenMallBuyGoodsID";
        // 合区公告
        public const string EventMergeWin = "EventMergeWin";
        public const string EventFuBen = "EventFuBen";
        // 事件引导
        public const string EventWizardEvent = "EventWizardEvent";
        public const string EventMenuIconBoxAddIcon = "EventMenuIconBoxAddIcon";
        public const string EventAddHintIcon = "EventAddHintIcon";
        public const string EventWindowOperation = "EventWindowOperation";
    }
}
