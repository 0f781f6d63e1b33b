/*
 * A pack dropped on the ground: it holds the owner, goods and coin data and owns one empty
 * GameObject under the scene root, named after PackID. The object gets a GObjectOwner that points
 * back to the pack, and the Coordinate setter keeps the object's local position in step with the
 * map point. Destroy removes the object and clears the reference.
 */
using System;
using AldaRix.Drawing;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.GoodsPack
{
    /// <summary>
    /// 地上掉落的物品包: 归属的角色, 物品, 随机金币数. 名字为"GoodsPack"加包的ID
    /// </summary>
    public class GGoodsPack : IObject
    {
        private GameObject m_3DGameObject = null;
        private Point m_Coordinate;

        public int PackID;
        public int OwnerRoleID;
        public int GoodsID;
        public int GoodsNum;

        /// <summary>
        /// 金币包的金币数
        /// </summary>
        public int DropRandJinBi;

        public GGoodsPack(int packID, int ownerRoleID, int goodsID, int goodsNum, int dropRandJinBi, Point coordinate)
        {
            PackID = packID;
            OwnerRoleID = ownerRoleID;
            GoodsID = goodsID;
            GoodsNum = goodsNum;
            DropRandJinBi = dropRandJinBi;
            // Name is built from PackID, so PackID must be set before this line.
            m_3DGameObject = new GameObject(Name);
            m_3DGameObject.transform.parent = AldaRix.GameEngine.GameCore.GSprite.SceneRoot.transform;
            // Lets code that holds only the GameObject find the owning pack.
            m_3DGameObject.AddComponent<GObjectOwner>().Owner = this;
            // Goes through the setter so the new object is placed right away.
            Coordinate = coordinate;
        }

        public static string GetPackName(int packID)
        {
            // For example, pack 15 gives "GoodsPack15"; Name uses the same format, so a pack's
            // object can be found from its ID.
            return "GoodsPack" + packID;
        }

        public string Name
        {
            get { return GetPackName(PackID); }
        }

        public GameObject The3DGameObject
        {
            get { return m_3DGameObject; }
        }

        public Point Coordinate
        {
            get { return m_Coordinate; }
            set
            {
                m_Coordinate = value;
                if (null != m_3DGameObject)
                {
                    // Map X/Y become the X/Z plane at height 0, scaled by 0.01: the point (250,
                    // 400) gives (2.5, 0, 4).
                    m_3DGameObject.transform.localPosition = new Vector3(value.X * 0.01f, 0f, value.Y * 0.01f);
                }
            }
        }

        public void Destroy()
        {
            if (null != m_3DGameObject)
            {
                UnityEngine.Object.Destroy(m_3DGameObject);
                // After Destroy, setting Coordinate only stores the point.
                m_3DGameObject = null;
            }
        }
    }
}
