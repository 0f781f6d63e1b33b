/*
 * Creates an empty object under the scene root and, when MainGame is running, starts a coroutine
 * that destroys it once its Animation stops playing. Data is only stored, and The3DGameObject
 * stays null until Init is called.
 */
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 只在客户端显示的精灵(剧情中播放一个动作的替身), 动作播完后去掉
    /// </summary>
    public class VirtualSprite
    {
        private GameObject m_Object = null;

        public VirtualBodyData Data;

        public void Init(VirtualBodyData data)
        {
            Data = data;
            m_Object = new GameObject("VirtualSprite");
            m_Object.transform.parent = GSprite.SceneRoot.transform;
            if (null != MainGame._current)
            {
                MainGame._current.StartCoroutine(DestroyWhenDone());
            }
        }

        public GameObject The3DGameObject
        {
            get { return m_Object; }
        }

        private System.Collections.IEnumerator DestroyWhenDone()
        {
            // The first check comes one frame after Init, so components added in the same frame
            // are found.
            yield return null;
            while (null != m_Object)
            {
                Animation anim = m_Object.GetComponent<Animation>();
                // A missing Animation component, or one that is not playing, ends the wait, so an
                // object without animation is destroyed one frame after Init.
                if (null == anim || !anim.isPlaying)
                {
                    break;
                }
                yield return null;
            }
            // Unity reports a destroyed object as null, so an object that was already destroyed is
            // skipped.
            if (null != m_Object)
            {
                UnityEngine.Object.Destroy(m_Object);
                m_Object = null;
            }
        }
    }
}
