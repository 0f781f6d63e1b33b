/*
 * Places a teleport point on the map as an empty scene object under the sprite scene root, tagged
 * with a GObjectOwner that points back at this instance. Showing and hiding only toggle that
 * object's active state, and Visible reads that state back.
 */
using System;
using AldaRix.Drawing;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.Teleport
{
    /// <summary>
    /// 地图上的传送门(名字为"Teleport"加传送点编号), 平时可以隐藏, 服务器通知时显示
    /// </summary>
    public class GTeleport : IObject
    {
        private GameObject m_3DGameObject = null;

        public int TeleportKey;
        public int ToMapID;
        public Point Coordinate;

        public GTeleport(int teleportKey, int toMapID, Point coordinate, bool visible)
        {
            TeleportKey = teleportKey;
            ToMapID = toMapID;
            Coordinate = coordinate;
            // TeleportKey must be set before this line because Name is built from it: key 3 gives
            // "Teleport3".
            m_3DGameObject = new GameObject(Name);
            m_3DGameObject.transform.parent = AldaRix.GameEngine.GameCore.GSprite.SceneRoot.transform;
            // Map coordinates are scaled by 0.01 onto the X/Z plane: a point (500, 1200) sits at
            // (5, 0, 12).
            m_3DGameObject.transform.localPosition = new Vector3(coordinate.X * 0.01f, 0f, coordinate.Y * 0.01f);
            m_3DGameObject.AddComponent<GObjectOwner>().Owner = this;
            m_3DGameObject.SetActive(visible);
        }

        public string Name
        {
            get { return "Teleport" + TeleportKey; }
        }

        public GameObject The3DGameObject
        {
            get { return m_3DGameObject; }
        }

        public bool Visible
        {
            get { return null != m_3DGameObject && m_3DGameObject.activeSelf; }
        }

        public void ShowTeleport()
        {
            if (null != m_3DGameObject)
            {
                m_3DGameObject.SetActive(true);
            }
        }

        public void HideTeleport()
        {
            if (null != m_3DGameObject)
            {
                m_3DGameObject.SetActive(false);
            }
        }
    }
}
