/*
 * GActions and ActionState share names but not numbers. GActions has Walk and Run where
 * ActionState has only Move, and ActionState has no Magic. So Attack is 3 in GActions but 2 in
 * ActionState, and converting between them needs an explicit mapping, not a cast.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 精灵的动作(服务器的动作编号)
    /// </summary>
    public enum GActions
    {
        Stand,
        Walk,
        Run,
        Attack,
        Injured,
        Magic,
        Death,
        Sit,
        Collect,
        ChuanGong,
    }

    /// <summary>
    /// 角色动作状态机的状态(RoleActionState)
    /// </summary>
    public enum ActionState
    {
        Idle,
        Move,
        Attack,
        Injured,
        Death,
        Sit,
        Collect,
        ChuanGong,
    }

    /// <summary>
    /// 精灵种类的别名
    /// </summary>
    public static class SpriteType
    {
        /// <summary>
        /// 主角自己
        /// </summary>
        public const GSpriteTypes ACTOR = GSpriteTypes.Leader;
    }
}
