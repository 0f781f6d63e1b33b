/*
 * The player's own sprite: a RoleSpriteBase built as Leader, plus client state for weapon stance,
 * safe region, move speed, camp and the city lord icon.
 */
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 主角
    /// </summary>
    public class LeaderSprite : RoleSpriteBase
    {
        public LeaderSprite(RoleData roleData)
            : base(roleData, GSpriteTypes.Leader)
        {
        }

        /// <summary>
        /// 手持武器的状态(动作名的前缀)
        /// </summary>
        public WeaponStates WeaponState = WeaponStates.None;

        /// <summary>
        /// 是否在安全区
        /// </summary>
        public bool IsInSafeRegion = false;

        /// <summary>
        /// 移动速度(每秒的地图坐标)和加成后的速度
        /// </summary>
        public double MoveSpeed = 500;
        /// <summary>
        /// Both start at 500 map units per second, which is 5 world units per second.
        /// </summary>
        public double SpriteMoveSpeed = 500;

        /// <summary>
        /// 罗兰城战的阵营
        /// </summary>
        public int LuoLanCampFlag = 0;

        /// <summary>
        /// 头顶显示城主标志
        /// </summary>
        public bool HasCityLordIcon = false;

        /// <summary>
        /// 技能位移的移动脚本(挂在场景对象上, 平时不启用)
        /// </summary>
        public LeaderMove GetMoveScript()
        {
            if (null == The3DGameObject)
            {
                return null;
            }
            // An existing component is reused; the first call adds it disabled, so callers enable
            // it to start a skill move. Returns null after Destroy.
            LeaderMove move = The3DGameObject.GetComponent<LeaderMove>();
            if (null == move)
            {
                move = The3DGameObject.AddComponent<LeaderMove>();
                move.enabled = false;
            }
            return move;
        }
    }
}
