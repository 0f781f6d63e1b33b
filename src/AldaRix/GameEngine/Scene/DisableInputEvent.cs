using System;

namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    /// 场景在当前状态下不接受操作(如摆摊中)时通知
    /// </summary>
    public delegate void DisableInputEvent(object obj, EventArgs e);
}
