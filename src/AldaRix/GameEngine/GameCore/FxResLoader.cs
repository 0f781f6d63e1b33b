/*
 * Loads and places one effect synchronously while a FxResLoader is constructed. The effect is
 * loaded from Resources under "Effect/", instantiated or replaced by an empty object, then
 * parented, positioned, layered and given its sound, and the callback receives the object. Limited
 * effects share a static count capped at MaxLimitedFxCount. Each limited effect carries a nested
 * counter component whose OnDestroy gives its slot back.
 */
using System;
using TMAudio;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 特效加载的参数: 资源名(Effect/资源名), 挂到哪里, 位置和朝向, 层, 音效
    /// </summary>
    public class FxResLoaderData
    {
        public string assetName = string.Empty;
        public string soundName = string.Empty;
        /// <summary>
        /// When null, the effect stays at the hierarchy root, so localPosition and localRotation
        /// act as world values.
        /// </summary>
        public Transform parent = null;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// 层, -1为不改
        /// </summary>
        public int layer = -1;

        /// <summary>
        /// 受同屏特效数限制(其他角色的特效)
        /// </summary>
        public bool isLimited = false;

        /// <summary>
        /// 所属的精灵和技能(回调中用)
        /// </summary>
        public int objID = 0;
        public int magicID = 0;

        /// <summary>
        /// 是否震屏
        /// </summary>
        public bool m_isShakeCamera = true;
    }

    /// <summary>
    /// go is null only when nothing was placed: missing data, an empty asset name, or the limit
    /// being reached.
    /// </summary>
    public delegate void OnLoadFxResComplete(FxResLoaderData data, GameObject go);

    /// <summary>
    /// 加载并放置一个特效, 完成后回调(资源不存在时回调的对象为null)
    /// </summary>
    public class FxResLoader
    {
        /// <summary>
        /// 同时存在的受限特效的上限
        /// </summary>
        public static int MaxLimitedFxCount = 30;

        /// <summary>
        /// Number of limited effects currently alive; raised in Load and lowered by
        /// LimitedFxCounter.
        /// </summary>
        private static int s_LimitedFxCount = 0;

        private FxResLoaderData m_Data;
        private GameObject m_FxObject = null;

        public FxResLoader(FxResLoaderData data, OnLoadFxResComplete callback = null)
        {
            m_Data = data;
            // The callback runs inside the constructor, so the caller's variable for this loader
            // is not assigned yet; use the go argument instead.
            Load(callback);
        }

        public GameObject FxObject
        {
            get { return m_FxObject; }
        }

        private void Load(OnLoadFxResComplete callback)
        {
            if (null == m_Data || string.IsNullOrEmpty(m_Data.assetName))
            {
                if (null != callback)
                {
                    callback(m_Data, null);
                }
                return;
            }
            // With a limit of 30 and 30 limited effects alive, a new limited effect is skipped and
            // the callback gets null. Effects that are not limited are always placed.
            if (m_Data.isLimited && s_LimitedFxCount >= MaxLimitedFxCount)
            {
                if (null != callback)
                {
                    callback(m_Data, null);
                }
                return;
            }

            UnityEngine.Object prefab = Resources.Load("Effect/" + m_Data.assetName);
            GameObject go = (null != prefab) ? UnityEngine.Object.Instantiate(prefab) as GameObject : null;
            if (null == go)
            {
                // A missing resource still yields an empty, named object, so the callback gets an
                // object in this case.
                go = new GameObject(m_Data.assetName);
            }
            if (null != m_Data.parent)
            {
                go.transform.parent = m_Data.parent;
            }
            // Set after parenting, so these values are relative to the parent.
            go.transform.localPosition = m_Data.localPosition;
            go.transform.localRotation = m_Data.localRotation;
            if (m_Data.layer >= 0)
            {
                AldaRix.GameEngine.Logic.U3DUtils.ReplaceLayerInChildren(go, m_Data.layer, null);
            }
            if (m_Data.isLimited)
            {
                // Paired with the counter component, so destroying the effect in any way frees its
                // slot.
                s_LimitedFxCount++;
                go.AddComponent<LimitedFxCounter>();
            }
            if (!string.IsNullOrEmpty(m_Data.soundName))
            {
                TMAudioManager.Instance.PlaySound(m_Data.soundName);
            }
            m_FxObject = go;
            if (null != callback)
            {
                callback(m_Data, go);
            }
        }

        /// <summary>
        /// 受限特效销毁时减少计数
        /// </summary>
        private class LimitedFxCounter : MonoBehaviour
        {
            void OnDestroy()
            {
                // Guard keeps the count from going below zero.
                if (s_LimitedFxCount > 0)
                {
                    s_LimitedFxCount--;
                }
            }
        }
    }
}
