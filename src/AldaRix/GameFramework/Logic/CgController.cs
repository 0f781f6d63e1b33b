/*
 * Queues story cutscenes by trigger ID and plays them one at a time. TriggleCgEvent looks up the
 * resource in the CGTriggle config, appends an item, and starts playback if nothing is playing.
 * PlayNext pops the head of the queue, instantiates its prefab and starts WaitForEnd on MainGame's
 * current instance. When the animation ends or a stop is requested, StopPlaying destroys the
 * object and calls PlayNext, so the queue drains in FIFO order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 一段等待或正在播放的剧情动画
    /// </summary>
    public class CgItem
    {
        /// <summary>
        /// 剧情触发表(CGTriggle)的ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 动画资源
        /// </summary>
        public string CgCode;

        /// <summary>
        /// 触发方式(CGTriggleType): 播放时玩家的哪种操作会打断它
        /// </summary>
        public int TriggleType;

        public GameObject CgObject;
    }

    /// <summary>
    /// 剧情动画(CG)的播放: 按触发ID排队, 一次播放一段. 动画资源从 CG/资源名 加载, 动画停止后播放下一段.
    /// </summary>
    public class CgController
    {
        private List<CgItem> m_CgItems = new List<CgItem>();

        private CgItem m_Playing = null;

        /// <summary>
        /// 触发一段剧情
        /// </summary>
        public void TriggleCgEvent(int cgID)
        {
            // Zero and negative IDs are ignored without a warning.
            if (cgID <= 0)
            {
                return;
            }
            CGTriggleVO vo = ConfigVO<CGTriggleVO>.Instance.GetData(cgID);
            if (null == vo || string.IsNullOrEmpty(vo.CgCode))
            {
                MUDebug.LogWarning("CgController: no cg " + cgID);
                return;
            }
            CgItem item = new CgItem();
            item.ID = cgID;
            item.CgCode = vo.CgCode;
            // Every item gets CancelAutoFightORFindRoad as its interrupt type.
            item.TriggleType = CGTriggleType.CancelAutoFightORFindRoad;
            m_CgItems.Add(item);
            if (null == m_Playing)
            {
                PlayNext();
            }
        }

        /// <summary>
        /// 是否有剧情在播放; cgID为0时为任何一段, 否则为该ID
        /// </summary>
        public bool IsPlaying(int cgID)
        {
            if (null == m_Playing)
            {
                return false;
            }
            return 0 == cgID || m_Playing.ID == cgID;
        }

        /// <summary>
        /// 正在播放且会被某种操作(CGTriggleType)打断的剧情, 没有时为null
        /// </summary>
        public CgItem GetCgItem(int triggleType)
        {
            // The playing item is checked first; otherwise the first queued item of that type is
            // returned, so a non-null result need not be playing.
            if (null != m_Playing && m_Playing.TriggleType == triggleType)
            {
                return m_Playing;
            }
            for (int i = 0; i < m_CgItems.Count; i++)
            {
                if (m_CgItems[i].TriggleType == triggleType)
                {
                    return m_CgItems[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 清掉排队的剧情; stopPlaying时也停掉正在播放的
        /// </summary>
        public void ClearCgItems(bool stopPlaying)
        {
            // With stopPlaying false, the current cutscene keeps running, and PlayNext finds the
            // queue empty when it ends.
            m_CgItems.Clear();
            if (stopPlaying && null != m_Playing)
            {
                StopPlaying();
            }
        }

        /// <summary>
        /// 停止正在播放的剧情(跳过), 排队的接着播放
        /// </summary>
        public void StopCurrentCGEvent()
        {
            if (null != m_Playing)
            {
                StopPlaying();
            }
        }

        private void PlayNext()
        {
            if (m_CgItems.Count <= 0)
            {
                m_Playing = null;
                return;
            }
            m_Playing = m_CgItems[0];
            m_CgItems.RemoveAt(0);
            // A missing prefab leaves CgObject null, so WaitForEnd ends after one frame and the
            // queue moves on.
            UnityEngine.Object prefab = Resources.Load("CG/" + m_Playing.CgCode);
            if (null != prefab)
            {
                m_Playing.CgObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            }
            if (null != MainGame._current)
            {
                MainGame._current.StartCoroutine(WaitForEnd(m_Playing));
            }
            else
            {
                // Without a running MainGame no coroutine can watch the cutscene, so it is stopped
                // at once; StopPlaying calls PlayNext again, which drains the whole queue this
                // way.
                StopPlaying();
            }
        }

        private IEnumerator WaitForEnd(CgItem item)
        {
            // Waiting one frame first gives the new object's Animation a chance to start before
            // isPlaying is checked.
            yield return null;
            while (item == m_Playing && null != item.CgObject)
            {
                Animation anim = item.CgObject.GetComponent<Animation>();
                if (null == anim || !anim.isPlaying)
                {
                    break;
                }
                yield return null;
            }
            // A coroutine whose item was already skipped finds another item playing and leaves it
            // alone.
            if (item == m_Playing)
            {
                StopPlaying();
            }
        }

        private void StopPlaying()
        {
            if (null != m_Playing && null != m_Playing.CgObject)
            {
                UnityEngine.Object.Destroy(m_Playing.CgObject);
            }
            m_Playing = null;
            // Clearing m_Playing before PlayNext lets the next queued item start, or leaves
            // nothing playing when the queue is empty.
            PlayNext();
        }
    }
}
