/*
 * Seven stage values for a dungeon scene, from None at 0 through Clear at 6.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 副本(活动)场景的进行状态
    /// </summary>
    public enum SceneStates
    {
        None,
        Enter,
        Task,
        FuBen,
        Next,
        Remain,
        Clear,
    }
}
