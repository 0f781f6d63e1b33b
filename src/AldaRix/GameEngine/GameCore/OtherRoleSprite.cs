/*
 * Represents another player in the scene, or a UI-only fake, on top of the shared role sprite, and
 * keeps three display flags: fake, enemy-style life bar and foot shadow. The life-bar flag is not
 * live; it changes only when UpdateLifeBarStyle runs, which asks the scene leader's
 * TargetCharacter whether this sprite's TargetCharacter is a friend.
 */
using System;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 场景中的其他玩家; isFake为界面中展示用的假人(不在场景中, 模型由界面给出)
    /// </summary>
    public class OtherRoleSprite : RoleSpriteBase
    {
        private bool m_IsFake = false;
        private bool m_FakeShadowEnable = true;
        private bool m_LifeBarStyleEnemy = false;

        /// <summary>
        /// 模型的动画控制
        /// </summary>
        public Animator animator = null;

        /// <summary>
        /// The base constructor runs first, so any 3D object it built already exists here and is
        /// hidden when the sprite is a fake.
        /// </summary>
        public OtherRoleSprite(RoleData roleData, bool isFake = false)
            : base(roleData, GSpriteTypes.Other)
        {
            m_IsFake = isFake;
            if (isFake && null != The3DGameObject)
            {
                The3DGameObject.SetActive(false);
            }
        }

        public bool IsFake
        {
            get { return m_IsFake; }
        }

        /// <summary>
        /// 血条的样式: 敌对时为红色
        /// </summary>
        public void UpdateLifeBarStyle(bool checkEnemy)
        {
            // Passing false always clears the enemy style; a missing data, scene or leader also
            // clears it rather than keeping the previous value.
            m_LifeBarStyleEnemy = checkEnemy && null != Global.Data && null != Global.Data.GameScene && null != Global.Data.GameScene.Leader
                && !Global.Data.GameScene.Leader.TargetCharacter.TargetIsFriend(TargetCharacter);
        }

        public bool IsEnemyLifeBar
        {
            get { return m_LifeBarStyleEnemy; }
        }

        /// <summary>
        /// 脚下的假影子
        /// </summary>
        public void SetFakeShadowEnable(bool enable)
        {
            // The flag is stored even when there is no 3D object or no child named FakeShadow, so
            // FakeShadowEnable reports the requested state, not what is shown.
            m_FakeShadowEnable = enable;
            if (null != The3DGameObject)
            {
                Transform shadow = The3DGameObject.transform.Find("FakeShadow");
                if (null != shadow)
                {
                    shadow.gameObject.SetActive(enable);
                }
            }
        }

        public bool FakeShadowEnable
        {
            get { return m_FakeShadowEnable; }
        }
    }
}
