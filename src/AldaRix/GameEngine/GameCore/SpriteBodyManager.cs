/*
 * Removes a sprite from ObjectsManager and destroys it, either at once or after a delay. A dead
 * sprite (VLife 0 or less) is destroyed BodyKeepSeconds later by a coroutine on MainGame._current,
 * unless immediately is set or no MainGame is running.
 */
using System;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 精灵离开场景时去掉它的对象和模型
    /// </summary>
    public static class SpriteBodyManager
    {
        /// <summary>
        /// 从ObjectsManager和场景中去掉精灵; immediately为false时死亡的精灵留下尸体一会儿再去掉
        /// </summary>
        public static void RemoveObject(GSprite sprite, bool immediately = false)
        {
            if (null == sprite)
            {
                return;
            }
            ObjectsManager.Remove(sprite);
            // For example, a sprite with VLife 50 is destroyed now, while one with VLife 0 and
            // immediately false waits BodyKeepSeconds, 2 seconds by default.
            if (immediately || sprite.VLife > 0 || null == MainGame._current)
            {
                sprite.Destroy();
                return;
            }
            MainGame._current.StartCoroutine(DestroyLater(sprite, BodyKeepSeconds));
        }

        /// <summary>
        /// 尸体保留的秒数
        /// </summary>
        public static float BodyKeepSeconds = 2f;

        private static System.Collections.IEnumerator DestroyLater(GSprite sprite, float seconds)
        {
            // It was already removed from ObjectsManager, so during the wait the body stays in the
            // scene but is no longer listed there.
            yield return new WaitForSeconds(seconds);
            sprite.Destroy();
        }
    }
}
