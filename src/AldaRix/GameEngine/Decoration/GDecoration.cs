/*
 * Places a decoration effect in the scene and removes it again. Start loads the prefab from
 * Resources under "Decoration/", or uses an empty GameObject when the prefab is missing, puts it
 * under GSprite.SceneRoot and tags it with a GObjectOwner that points back here. It then applies
 * the stored coordinate and registers the decoration with ObjectsManager. Coordinate may be set
 * before Start: the setter only moves the object once it exists, and Start applies the stored
 * value again. Destroy runs once: it unregisters the decoration, destroys the Unity object and
 * then raises DecorationDestroyNotify.
 */
using System;
using AldaRix.Drawing;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.Decoration
{
    /// <summary>
    /// 场景中的装饰(特效): 资源为 Decoration/资源名, 放在地图坐标Coordinate处. Start后登记在ObjectsManager中,
    /// Destroy时去掉并通知DecorationDestroyNotify.
    /// </summary>
    public class GDecoration : IObject
    {
        private string m_ResName;
        private string m_Name;
        private GameObject m_3DGameObject = null;
        private Point m_Coordinate = new Point(0, 0);
        private bool m_Destroyed = false;

        /// <summary>
        /// 挂点(DecorationVO.HangPos)
        /// </summary>
        public int HangPos = 0;

        /// <summary>
        /// 装饰被去掉时
        /// </summary>
        public EventHandler DecorationDestroyNotify = null;

        public GDecoration(string resName)
        {
            m_ResName = resName ?? string.Empty;
            // Appends this instance's hash code to the name, so a resource "fire" gives
            // "Deco_fire_" followed by that number.
            m_Name = "Deco_" + m_ResName + "_" + GetHashCode();
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public GameObject The3DGameObject
        {
            get { return m_3DGameObject; }
        }

        public string ResName
        {
            get { return m_ResName; }
        }

        public Point Coordinate
        {
            get { return m_Coordinate; }
            set
            {
                m_Coordinate = value;
                if (null != m_3DGameObject)
                {
                    // Map coordinates are hundredths of a world unit, with X mapped to x and Y to
                    // z, and the current height kept; (250, 400) becomes (2.5, y, 4.0).
                    m_3DGameObject.transform.localPosition = new Vector3(value.X * 0.01f, m_3DGameObject.transform.localPosition.y, value.Y * 0.01f);
                }
            }
        }

        /// <summary>
        /// 加载特效放到场景中
        /// </summary>
        public void Start()
        {
            // Calling Start again while the object exists does nothing, so the decoration is never
            // registered twice.
            if (null != m_3DGameObject)
            {
                return;
            }
            // Destroy leaves m_3DGameObject null, so Start can run again; clearing the flag here
            // lets a later Destroy take effect.
            m_Destroyed = false;
            UnityEngine.Object prefab = Resources.Load("Decoration/" + m_ResName);
            if (null != prefab)
            {
                m_3DGameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            }
            if (null == m_3DGameObject)
            {
                // A missing resource still gives an empty object, so the steps below and Destroy
                // always have a target.
                m_3DGameObject = new GameObject(m_ResName);
            }
            m_3DGameObject.transform.parent = AldaRix.GameEngine.GameCore.GSprite.SceneRoot.transform;
            m_3DGameObject.AddComponent<GObjectOwner>().Owner = this;
            // Runs the setter again now that the object exists, so a coordinate set before Start
            // is applied.
            Coordinate = m_Coordinate;
            ObjectsManager.Add(this);
        }

        /// <summary>
        /// 从场景中去掉
        /// </summary>
        public void Destroy()
        {
            if (m_Destroyed)
            {
                return;
            }
            // The flag is set before the handlers run, so a handler that calls Destroy again
            // returns at once.
            m_Destroyed = true;
            ObjectsManager.Remove(this);
            if (null != m_3DGameObject)
            {
                UnityEngine.Object.Destroy(m_3DGameObject);
                m_3DGameObject = null;
            }
            EventHandler handler = DecorationDestroyNotify;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
