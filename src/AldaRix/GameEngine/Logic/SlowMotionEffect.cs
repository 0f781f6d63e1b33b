/*
 * Slows game time to 0.3 for a span of real time, then a coroutine on MainGame._current sets it
 * back to 1. Every start and every end bumps a shared counter, so only the timer of the latest
 * start can end the effect.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 慢动作(击杀时): 一段真实时间内游戏时间变慢
    /// </summary>
    public static class SlowMotionEffect
    {
        /// <summary>
        /// 慢动作时的时间比例
        /// </summary>
        public const float SlowTimeScale = 0.3f;

        private static int s_EffectID = 0;

        public static bool IsPlaying
        {
            // This is true whenever the time scale is below 1, even if code outside this class
            // lowered it.
            get { return Time.timeScale < 1f; }
        }

        /// <summary>
        /// 开始慢动作, seconds秒(真实时间)后恢复
        /// </summary>
        public static void StartEffect(float seconds)
        {
            if (seconds <= 0)
            {
                return;
            }
            Time.timeScale = SlowTimeScale;
            int id = ++s_EffectID;
            // Without MainGame._current no timer runs, so time stays slow until EndEffect is
            // called.
            if (null != MainGame._current)
            {
                MainGame._current.StartCoroutine(EndLater(id, seconds));
            }
        }

        private static IEnumerator EndLater(int id, float seconds)
        {
            // The wait uses real time because scaled time runs slow; at 0.3, a 2 second wait would
            // otherwise take about 6.7 real seconds.
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
            if (id == s_EffectID)
            {
                EndEffect();
            }
        }

        public static void EndEffect()
        {
            // Bumping the counter voids any pending timer, so an older timer cannot cut a later
            // start short.
            s_EffectID++;
            Time.timeScale = 1f;
        }
    }
}
