using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.UIEngine
{
    /// <summary>
    /// 界面更新管理: the open windows get Update(deltaTime) every frame and hear of the
    /// application pausing. A hidden driver object carries the frame calls and the coroutines
    /// that must outlive a window.
    /// </summary>
    public class TMUIBaseManager
    {
        private static TMUIBaseManager m_instance = null;

        private List<TMUIBase> m_UIList = new List<TMUIBase>();
        private List<TMUIBase> m_TickList = new List<TMUIBase>();
        private TMUIBaseManagerRunner m_Runner = null;

        public static TMUIBaseManager GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new TMUIBaseManager();
            }
            return m_instance;
        }

        /// <summary>
        /// 驱动对象, created on first use.
        /// </summary>
        public MonoBehaviour Runner
        {
            get
            {
                if (m_Runner == null)
                {
                    GameObject go = new GameObject("TMUIBaseManager");
                    m_Runner = go.AddComponent<TMUIBaseManagerRunner>();
                    m_Runner.Manager = this;
                }
                return m_Runner;
            }
        }

        public void AddUI(TMUIBase ui)
        {
            if (ui == null || m_UIList.Contains(ui))
            {
                return;
            }
            m_UIList.Add(ui);
            // 确保驱动对象存在, so the window is ticked from the next frame
            if (m_Runner == null)
            {
                m_Runner = (TMUIBaseManagerRunner)Runner;
            }
        }

        public void RemoveUI(TMUIBase ui)
        {
            m_UIList.Remove(ui);
        }

        public bool Contains(TMUIBase ui)
        {
            return m_UIList.Contains(ui);
        }

        /// <summary>
        /// 每帧: a window closed or opened during the loop is seen from the next frame.
        /// </summary>
        public void Update(float deltaTime)
        {
            m_TickList.Clear();
            m_TickList.AddRange(m_UIList);
            for (int i = 0; i < m_TickList.Count; i++)
            {
                TMUIBase ui = m_TickList[i];
                if (ui != null && ui.isOpen() && m_UIList.Contains(ui))
                {
                    try
                    {
                        ui.Update(deltaTime);
                    }
                    catch (System.Exception e)
                    {
                        MUDebug.LogError(e);
                    }
                }
            }
            m_TickList.Clear();
        }

        public void OnApplicationPause(bool pauseStatus)
        {
            m_TickList.Clear();
            m_TickList.AddRange(m_UIList);
            for (int i = 0; i < m_TickList.Count; i++)
            {
                if (m_TickList[i] != null)
                {
                    m_TickList[i].OnApplicationPause(pauseStatus);
                }
            }
            m_TickList.Clear();
        }
    }

    /// <summary>
    /// TMUIBaseManager 的驱动组件.
    /// </summary>
    public class TMUIBaseManagerRunner : MonoBehaviour
    {
        public TMUIBaseManager Manager;

        void Update()
        {
            if (Manager != null)
            {
                Manager.Update(Time.deltaTime);
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (Manager != null)
            {
                Manager.OnApplicationPause(pauseStatus);
            }
        }
    }
}
