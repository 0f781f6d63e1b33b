/*
 * Base for every scene sprite. The constructor builds a root GameObject under the shared SceneRoot
 * on the "Sprites" layer, with a GObjectOwner pointing back here and a box collider for picking.
 * The model, set later through BodyObject, hangs under this root. Named attachments such as the
 * name label, life bar, lock frames and effects are kept in m_Children by key. AddChild replaces
 * any attachment under the same key, and SetChildActive creates empty placeholders when one is
 * first shown. Visibility flags are stored alongside. Destroy drops the root and its references;
 * afterwards the null checks turn most setters into no-ops.
 */
using System;
using System.Collections.Generic;
using AldaRix.Drawing;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 场景中的精灵(主角, 其他角色, 怪物, NPC, 军旗...).
    /// 场景中有一个对象(The3DGameObject, 挂GObjectOwner和一人高的碰撞体以便点选), 模型(BodyObject)挂在它下面;
    /// Coordinate为地图坐标(百分之一世界单位), 设置时移动对象. 名字, 血条, 头顶文字, 锁定框等挂在对象下.
    /// </summary>
    public class GSprite : IObject
    {
        /// <summary>
        /// 主角的精灵种类
        /// </summary>
        public const GSpriteTypes A_ROLE = GSpriteTypes.Leader;

        /// <summary>
        /// Created on first use and shared by all sprites and decorations.
        /// </summary>
        private static GameObject s_SceneRoot = null;

        /// <summary>
        /// 所有场景对象的根
        /// </summary>
        public static GameObject SceneRoot
        {
            get
            {
                // Unity's null check also treats a destroyed root as null, so a fresh root is made
                // in that case.
                if (null == s_SceneRoot)
                {
                    s_SceneRoot = new GameObject("SceneObjects");
                }
                return s_SceneRoot;
            }
        }

        protected string m_Name;
        protected GameObject m_3DGameObject = null;
        protected GameObject m_BodyObject = null;
        protected Point m_Coordinate = new Point(0, 0);
        protected int m_Direction = 0;
        protected GActions m_Action = GActions.Stand;
        protected string m_VSName = string.Empty;
        protected Color m_NameColor = Color.white;

        /// <summary>
        /// Attachments by key; AddChild, RemoveChild, FindChild and SetChildActive all go through
        /// this dictionary.
        /// </summary>
        private Dictionary<string, GameObject> m_Children = new Dictionary<string, GameObject>();
        private List<string> m_HeadTexts = new List<string>();
        private int m_LockDecoFlag = 0;
        private bool m_LockDecoVisible = false;
        private bool m_LockTargetDecoVisible = false;
        private bool m_LifeBarVisible = false;
        private bool m_HolyShieldBarVisible = false;
        private int m_BodyFlashCount = 0;

        public GSprite(string name, int roleID, GSpriteTypes spriteType)
        {
            m_Name = name;
            RoleID = roleID;
            SpriteType = spriteType;
            // TargetCharacter repeats the identity and also holds PKMode and the camps.
            TargetCharacter = new TargetCharacter();
            TargetCharacter.RoleID = roleID;
            TargetCharacter.SpriteType = spriteType;
            m_3DGameObject = new GameObject(name);
            m_3DGameObject.transform.parent = SceneRoot.transform;
            m_3DGameObject.layer = LayerMask.NameToLayer("Sprites");
            m_3DGameObject.AddComponent<GObjectOwner>().Owner = this;
            // The collider spans from the ground to 2 units up over a 1 x 1 footprint, covering
            // the sprite's body for clicks.
            BoxCollider box = m_3DGameObject.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(1f, 2f, 1f);
        }

        #region IObject

        public string Name
        {
            get { return m_Name; }
        }

        public GameObject The3DGameObject
        {
            get { return m_3DGameObject; }
        }

        #endregion IObject

        #region 身份

        public int RoleID;
        public GSpriteTypes SpriteType;

        /// <summary>
        /// 怪物或NPC的配置ID
        /// </summary>
        public int ExtensionID;

        public MonsterTypes MonsterType = MonsterTypes.None;

        /// <summary>
        /// 假人(雕像等)的种类(FakeRoleTypes)
        /// </summary>
        public int FakeRoleType = FakeRoleTypes.None;

        public TargetCharacter TargetCharacter;

        /// <summary>
        /// PK模式(GPKModes)
        /// </summary>
        public int PKMode
        {
            get { return TargetCharacter.PKMode; }
            set { TargetCharacter.PKMode = value; }
        }

        #endregion 身份

        #region 位置和动作

        /// <summary>
        /// 地图坐标(百分之一世界单位)
        /// </summary>
        public Point Coordinate
        {
            get { return m_Coordinate; }
            set
            {
                m_Coordinate = value;
                if (null != m_3DGameObject)
                {
                    Vector3 pos = m_3DGameObject.transform.localPosition;
                    // Same mapping as decorations: hundredths of a world unit, X to x and Y to z,
                    // with the current height kept.
                    m_3DGameObject.transform.localPosition = new Vector3(value.X * 0.01f, pos.y, value.Y * 0.01f);
                }
            }
        }

        /// <summary>
        /// 朝向(0-7, 服务器的方向)
        /// </summary>
        public int Direction
        {
            get { return m_Direction; }
            set
            {
                m_Direction = value;
                // Each step is 45 degrees, so Direction 3 gives a 135 degree yaw, and 0 to 7
                // covers 0 to 315 degrees.
                Rotation = Quaternion.Euler(0f, value * 45f, 0f);
            }
        }

        public Quaternion Rotation
        {
            get { return (null != m_3DGameObject) ? m_3DGameObject.transform.localRotation : Quaternion.identity; }
            set
            {
                if (null != m_3DGameObject)
                {
                    m_3DGameObject.transform.localRotation = value;
                }
            }
        }

        /// <summary>
        /// 水平朝向的角度
        /// </summary>
        public double YAngle
        {
            // eulerAngles.y is in 0 to 360, so Direction 3 reads back as 135.
            get { return Rotation.eulerAngles.y; }
        }

        public GActions Action
        {
            get { return m_Action; }
            set
            {
                m_Action = value;
                // Every assignment calls OnActionChanged, even one to the current action.
                OnActionChanged(value);
            }
        }

        protected virtual void OnActionChanged(GActions action)
        {
            if (null == m_BodyObject)
            {
                return;
            }
            // Only an Animator on the model's root object is used, not one on its children.
            Animator animator = m_BodyObject.GetComponent<Animator>();
            if (null != animator)
            {
                // The state name must equal the enum name, so GActions.Stand plays the state
                // "Stand".
                animator.Play(action.ToString());
            }
        }

        /// <summary>
        /// 攻击的目标点
        /// </summary>
        public Point EnemyTarget = new Point(-1, -1);

        /// <summary>
        /// 正在放的技能
        /// </summary>
        public int CurrentMagic = -1;

        /// <summary>
        /// 锁定的目标
        /// </summary>
        public int LockedSpriteID = 0;

        /// <summary>
        /// 仇恨列表(怪物)
        /// </summary>
        public List<int> EnmityList = new List<int>();

        public bool OnHorse = false;
        public bool IsFighting = false;
        public bool IsGuarding = false;

        /// <summary>
        /// 攻击动作结束后回到站立
        /// </summary>
        public void CheckAttackAction()
        {
            // Only Attack and Magic return to Stand; other actions such as Death are left alone.
            if (m_Action == GActions.Attack || m_Action == GActions.Magic)
            {
                Action = GActions.Stand;
            }
        }

        /// <summary>
        /// 从外部(服务器通知)死亡
        /// </summary>
        public virtual void ExternalDeath()
        {
            // Life is zeroed, the Death animation plays and the life bar is hidden, in that order.
            VLife = 0;
            Action = GActions.Death;
            HideLifeBar();
        }

        #endregion 位置和动作

        #region 生命和名字

        public double VLife = 0;
        public double VLifeMax = 0;

        /// <summary>
        /// 头顶的名字
        /// </summary>
        public string VSName
        {
            get { return m_VSName; }
            set
            {
                // Null is stored as an empty string.
                m_VSName = value ?? string.Empty;
                UpdateNameLabel();
            }
        }

        /// <summary>
        /// 提示中显示的名字
        /// </summary>
        public virtual string ShowName
        {
            get { return m_VSName; }
        }

        public Color NameColor
        {
            get { return m_NameColor; }
            set
            {
                m_NameColor = value;
                UpdateNameLabel();
            }
        }

        /// <summary>
        /// 头顶名字的对象以名字命名
        /// </summary>
        private void UpdateNameLabel()
        {
            // The label is found by the key "Name", and its text is carried in the object's name,
            // so VSName "Guard" gives an object named "Name:Guard".
            GameObject nameObj = FindChild("Name");
            if (null == nameObj)
            {
                if (null == m_3DGameObject)
                {
                    return;
                }
                nameObj = new GameObject("Name");
                nameObj.transform.parent = m_3DGameObject.transform;
                // Registered so later updates find it and RemoveChild can destroy it.
                m_Children["Name"] = nameObj;
            }
            nameObj.name = "Name:" + m_VSName;
        }

        /// <summary>
        /// 成就图标(名字前)
        /// </summary>
        public int AchievementIconIndex = -1;

        /// <summary>
        /// 角色信息有变化, 下次刷新时更新名字等
        /// </summary>
        public bool RoleInfoUpdated = false;
        public bool RoleInfoBasicUpdated = false;

        public void ShowLifeBar()
        {
            m_LifeBarVisible = true;
            SetChildActive("LifeBar", true);
        }

        public void HideLifeBar()
        {
            m_LifeBarVisible = false;
            SetChildActive("LifeBar", false);
        }

        public bool IsLifeBarVisible
        {
            get { return m_LifeBarVisible; }
        }

        public void ShowHolyShieldBar()
        {
            m_HolyShieldBarVisible = true;
            SetChildActive("HolyShieldBar", true);
        }

        public bool IsHolyShieldBarVisible
        {
            get { return m_HolyShieldBarVisible; }
        }

        /// <summary>
        /// 头顶飘字(伤害数字等)
        /// </summary>
        public void AddHeadText(string text, DmgInfoType textType)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            m_HeadTexts.Add(text);
            // Keeps the latest 10 texts; the 11th drops the oldest.
            if (m_HeadTexts.Count > 10)
            {
                m_HeadTexts.RemoveAt(0);
            }
        }

        /// <summary>
        /// 最近的头顶飘字
        /// </summary>
        public List<string> HeadTexts
        {
            get { return m_HeadTexts; }
        }

        /// <summary>
        /// 受击时身体闪一下
        /// </summary>
        public void InvokeBodyFlash()
        {
            // The count only grows; readers compare it with an earlier value to see new hits.
            m_BodyFlashCount++;
        }

        public int BodyFlashCount
        {
            get { return m_BodyFlashCount; }
        }

        #endregion 生命和名字

        #region 模型和挂件

        /// <summary>
        /// 模型(挂在场景对象下)
        /// </summary>
        public GameObject BodyObject
        {
            get { return m_BodyObject; }
            set
            {
                m_BodyObject = value;
                // Only a model with no parent is moved under the root. A model already parented
                // elsewhere stays there, and the previous model is not destroyed.
                if (null != value && null != m_3DGameObject && value.transform.parent == null)
                {
                    value.transform.parent = m_3DGameObject.transform;
                }
            }
        }

        /// <summary>
        /// 受击点(特效的挂点): 模型下的HitPoint, 没有时为场景对象
        /// </summary>
        public Transform HitPoint
        {
            get
            {
                if (null != m_BodyObject)
                {
                    // Searched under the model on every access.
                    GameObject hit = U3DUtils.FindGameObjectByName(m_BodyObject, "HitPoint");
                    if (null != hit)
                    {
                        return hit.transform;
                    }
                }
                return (null != m_3DGameObject) ? m_3DGameObject.transform : null;
            }
        }

        /// <summary>
        /// 是否显示在场景中
        /// </summary>
        public bool Visible
        {
            // Uses activeSelf, so this reads true while SceneRoot itself is inactive.
            get { return null != m_3DGameObject && m_3DGameObject.activeSelf; }
        }

        public virtual void ShowObject()
        {
            if (null != m_3DGameObject)
            {
                m_3DGameObject.SetActive(true);
            }
        }

        public virtual void HideObject()
        {
            if (null != m_3DGameObject)
            {
                m_3DGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 挂一个以name命名的对象(特效, 装饰), 同名的旧对象先去掉
        /// </summary>
        public void AddChild(string name, GameObject child)
        {
            if (null == child || null == m_3DGameObject)
            {
                return;
            }
            // Any object stored under this name is destroyed first.
            RemoveChild(name);
            // A child that already has a parent is left there but still tracked by name.
            if (null == child.transform.parent)
            {
                child.transform.parent = m_3DGameObject.transform;
            }
            m_Children[name] = child;
        }

        /// <summary>
        /// 去掉以name命名的挂件
        /// </summary>
        public void RemoveChild(string name)
        {
            GameObject child;
            if (null != name && m_Children.TryGetValue(name, out child))
            {
                m_Children.Remove(name);
                if (null != child)
                {
                    // Unity's Object.Destroy takes effect at the end of the frame, while the key
                    // is removed at once.
                    UnityEngine.Object.Destroy(child);
                }
            }
        }

        /// <summary>
        /// 去掉以name命名的挂件 (as RemoveChild)
        /// </summary>
        public void Remove(string name)
        {
            RemoveChild(name);
        }

        public GameObject FindChild(string name)
        {
            GameObject child;
            if (null != name && m_Children.TryGetValue(name, out child))
            {
                return child;
            }
            return null;
        }

        private void SetChildActive(string name, bool active)
        {
            GameObject child = FindChild(name);
            // A placeholder is created only when showing, so hiding a child that was never shown
            // does nothing.
            if (null == child && active && null != m_3DGameObject)
            {
                child = new GameObject(name);
                child.transform.parent = m_3DGameObject.transform;
                m_Children[name] = child;
            }
            if (null != child)
            {
                child.SetActive(active);
            }
        }

        /// <summary>
        /// 锁定框: flag为LockDecoTypes
        /// </summary>
        public void SetLockDecoVisible(int flag, bool visible)
        {
            m_LockDecoFlag = flag;
            m_LockDecoVisible = visible;
            SetChildActive("lockDeco", visible);
        }

        public bool IsLockDecoVisible
        {
            get { return m_LockDecoVisible; }
        }

        public int LockDecoFlag
        {
            get { return m_LockDecoFlag; }
        }

        /// <summary>
        /// 目标的锁定框(decoID为装饰的ID)
        /// </summary>
        public void SetLockTargetDecoVisible(int decoID, bool visible)
        {
            m_LockTargetDecoVisible = visible;
            // The key includes decoID, so decoID 2 uses "lockTargetDeco2". The single flag
            // reflects the last call, whatever the id.
            SetChildActive("lockTargetDeco" + decoID, visible);
        }

        public bool IsLockTargetDecoVisible
        {
            get { return m_LockTargetDecoVisible; }
        }

        /// <summary>
        /// 把对象和它下面的放到layerName层(界面中显示模型时), ignoreList中的不变
        /// </summary>
        public void ModifyLayers(string layerName, string[] ignoreList)
        {
            // After Destroy, m_3DGameObject is null.
            U3DUtils.ReplaceLayerInChildren(m_3DGameObject, LayerMask.NameToLayer(layerName), ignoreList);
        }

        /// <summary>
        /// 模型原本的大小(缩放前)
        /// </summary>
        public Vector3 GetOrigMeshSize()
        {
            GameObject body = (null != m_BodyObject) ? m_BodyObject : m_3DGameObject;
            if (null == body)
            {
                return Vector3.zero;
            }
            Renderer renderer = body.GetComponentInChildren<Renderer>();
            Vector3 scale = body.transform.localScale;
            Vector3 size = (null != renderer) ? renderer.bounds.size : Vector3.one;
            // Divides the renderer's bounds by the local scale: bounds (2, 4, 2) with scale (2, 2,
            // 2) give (1, 2, 1). A zero scale component leaves that axis as it is, and with no
            // renderer the start value is (1, 1, 1). Bounds are in world space, so parent scale
            // and rotation also count.
            return new Vector3(scale.x != 0 ? size.x / scale.x : size.x, scale.y != 0 ? size.y / scale.y : size.y, scale.z != 0 ? size.z / scale.z : size.z);
        }

        /// <summary>
        /// 从场景中去掉
        /// </summary>
        public virtual void Destroy()
        {
            // Children are not destroyed one by one: those under the root go with it, but those
            // that kept another parent are only forgotten.
            m_Children.Clear();
            if (null != m_3DGameObject)
            {
                UnityEngine.Object.Destroy(m_3DGameObject);
                m_3DGameObject = null;
            }
            // The model is destroyed with the root only if it was parented under it.
            m_BodyObject = null;
        }

        #endregion 模型和挂件
    }
}
