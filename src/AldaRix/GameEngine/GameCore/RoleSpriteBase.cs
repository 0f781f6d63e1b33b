/*
 * Base sprite for the leader and other players: it keeps the RoleData, copies it into display and
 * combat fields, and tracks which attachments are shown. Each attachment kind has a per-instance
 * visible flag and a static count shared by all role sprites, so the counts total the ones shown
 * in the scene. Show methods raise a count only on a false-to-true change and Hide methods lower
 * it only on true-to-false, so repeated calls are harmless. Destroy hides everything first so a
 * removed sprite gives back its share of the counts, and action changes from the base sprite are
 * forwarded to RoleAction.
 */
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 角色精灵(主角和其他玩家): 角色数据, 称号, 坐骑, 以及翅膀, 精灵(宠物), 盾牌, 旗帜, 魂器这些挂件.
    /// 场景中显示的各种挂件的个数有上限(LGQualityManager), 所以按种类计数.
    /// </summary>
    public class RoleSpriteBase : GSprite
    {
        /// <summary>
        /// 场景中正在显示的翅膀, 精灵, 盾牌, 旗帜, 魂器的个数
        /// </summary>
        public static int WingsCount = 0;
        /// <summary>
        /// Static, so shared by every RoleSpriteBase instance; in this class they change only
        /// through the Show and Hide methods.
        /// </summary>
        public static int PetCount = 0;
        public static int ShieldCount = 0;
        public static int QiZhiCount = 0;
        public static int HunQiCount = 0;

        /// <summary>
        /// 是否显示其他角色的魂器, 盾牌
        /// </summary>
        public static bool isOpenHunQi = true;
        /// <summary>
        /// Read only by ShowHunQi and ShowShield; turning one off stops new ones from being shown
        /// but does not hide ones already visible.
        /// </summary>
        public static bool isOpenShield = true;

        /// <summary>
        /// Backing field of CurRoleData; it may be null, and every reader in this class checks for
        /// that.
        /// </summary>
        protected RoleData m_RoleData;

        /// <summary>
        /// Per-instance visibility flags that pair with the static counts above.
        /// </summary>
        protected bool m_WingVisible = false;
        protected bool m_PetVisible = false;
        protected bool m_ShieldVisible = false;
        protected bool m_QiZhiVisible = false;
        protected bool m_HunQiVisible = false;
        /// <summary>
        /// Set together with OnHorse by LoadMount and UnLoadMount; IsMountLoaded reads it.
        /// </summary>
        protected bool m_MountLoaded = false;
        protected bool m_WingsGrey = false;

        /// <summary>
        /// RoleAction is created before CurRoleData is assigned, so it already exists if the base
        /// sprite reports an action change; null data gives the base the name "Role0" and ID 0.
        /// </summary>
        public RoleSpriteBase(RoleData roleData, GSpriteTypes spriteType)
            : base("Role" + (null != roleData ? roleData.RoleID : 0), null != roleData ? roleData.RoleID : 0, spriteType)
        {
            RoleAction = new RoleActionState();
            CurRoleData = roleData;
        }

        /// <summary>
        /// 角色数据; 设置时更新名字, 位置, 生命, 阵营等
        /// </summary>
        public RoleData CurRoleData
        {
            get { return m_RoleData; }
            set
            {
                // A null value is stored, but every copied field below keeps its previous value.
                m_RoleData = value;
                if (null == value)
                {
                    return;
                }
                RoleID = value.RoleID;
                VSName = value.RoleName;
                VLife = value.LifeV;
                VLifeMax = value.MaxLifeV;
                GodHead = value.GodHeadLevel;
                ZhuanZhiLv = value.ZhuanZhiLv;
                TitleID1 = value.TitleID1;
                TitleID2 = value.TitleID2;
                // Assigning new RoleData also refreshes the camp, team, faction, zone and PK mode
                // that the relation checks in TargetCharacter read.
                TargetCharacter.RoleID = value.RoleID;
                TargetCharacter.Camp = value.Camp;
                TargetCharacter.TempCamp = value.TempCamp;
                TargetCharacter.TeamID = value.TeamID;
                TargetCharacter.FactionID = value.Faction;
                TargetCharacter.ZoneID = value.ZoneID;
                TargetCharacter.PKMode = value.PKMode;
                Coordinate = new AldaRix.Drawing.Point(value.PosX, value.PosY);
                Direction = value.RoleDirection;
            }
        }

        public int FactionID
        {
            // Returns 0 without RoleData; otherwise it reads the current RoleData instead of a
            // value copied in the setter.
            get { return (null != m_RoleData) ? m_RoleData.Faction : 0; }
        }

        /// <summary>
        /// 是否是仇人
        /// </summary>
        public bool IsEnemy = false;

        public int GodHead = 0;
        public int ZhuanZhiLv = 0;
        public int TitleID1 = 0;
        public int TitleID2 = 0;

        /// <summary>
        /// 首刀归属(BOSS战)
        /// </summary>
        public int RoleBossBelongState = 0;

        /// <summary>
        /// 动作状态机
        /// </summary>
        public RoleActionState RoleAction;

        /// <summary>
        /// Base handling runs first; the action is then folded into RoleAction's state, which
        /// raises StateChanged if the state differs.
        /// </summary>
        protected override void OnActionChanged(GActions action)
        {
            base.OnActionChanged(action);
            if (null != RoleAction)
            {
                RoleAction.SetSpriteState(action);
            }
        }

        #region 模型

        /// <summary>
        /// 按职业和性别加载身体模型(Role/职业_性别)
        /// </summary>
        public virtual void LoadRoleBody()
        {
            // Needs both the data and the root object, because the body is parented under
            // The3DGameObject.
            if (null == m_RoleData || null == The3DGameObject)
            {
                return;
            }
            // For example, Occupation 2 and RoleSex 1 give the resource path "Role/2_1".
            string path = string.Format("Role/{0}_{1}", m_RoleData.Occupation, m_RoleData.RoleSex);
            UnityEngine.Object prefab = Resources.Load(path);
            GameObject body = (null != prefab) ? UnityEngine.Object.Instantiate(prefab) as GameObject : null;
            // If the prefab is missing or is not a GameObject, an empty GameObject named by the
            // path is used instead, so BodyObject is never null after this call.
            if (null == body)
            {
                body = new GameObject(path);
            }
            // The old body is destroyed only after the new one exists, so a failed load still
            // replaces it with the empty object.
            if (null != BodyObject && BodyObject != body)
            {
                UnityEngine.Object.Destroy(BodyObject);
            }
            // localPosition is set after parenting so the body sits at the root's origin.
            body.transform.parent = The3DGameObject.transform;
            body.transform.localPosition = Vector3.zero;
            BodyObject = body;
        }

        /// <summary>
        /// 上坐骑
        /// </summary>
        public void LoadMount()
        {
            // Sets this class's flag and the base OnHorse together, and only those.
            m_MountLoaded = true;
            OnHorse = true;
        }

        /// <summary>
        /// 下坐骑
        /// </summary>
        public void UnLoadMount(bool playEffect)
        {
            // Clears both flags that LoadMount set.
            m_MountLoaded = false;
            OnHorse = false;
        }

        public bool IsMountLoaded
        {
            get { return m_MountLoaded; }
        }

        /// <summary>
        /// 翅膀是否显示为灰色(敌对时)
        /// </summary>
        public void UpdateWingsColor(bool grey)
        {
            m_WingsGrey = grey;
        }

        #endregion 模型

        #region 挂件

        public bool WingIsVisable
        {
            get { return m_WingVisible; }
        }

        public bool PetIsVisable
        {
            get { return m_PetVisible; }
        }

        public bool ShieldIsVisable
        {
            get { return m_ShieldVisible; }
        }

        public bool QiZhiIsVisable
        {
            get { return m_QiZhiVisible; }
        }

        public bool HunQiIsVisable
        {
            get { return m_HunQiVisible; }
        }

        /// <summary>
        /// 显示翅膀(角色有翅膀时), 返回是否显示了
        /// </summary>
        public bool ShowWing()
        {
            // Returns false and leaves the count unchanged when the wing is already shown or the
            // role has no wing data, so the same wing is never counted twice.
            if (m_WingVisible || null == m_RoleData || null == m_RoleData.MyWingData)
            {
                return false;
            }
            m_WingVisible = true;
            WingsCount++;
            return true;
        }

        public void HideWing()
        {
            // The flag guard means hiding twice, or hiding a wing never shown, cannot take more
            // from WingsCount than was added.
            if (m_WingVisible)
            {
                m_WingVisible = false;
                WingsCount--;
            }
        }

        public bool ShowPet()
        {
            // A pet counts as present only when PetDbID is positive.
            if (m_PetVisible || null == m_RoleData || m_RoleData.PetDbID <= 0)
            {
                return false;
            }
            m_PetVisible = true;
            PetCount++;
            return true;
        }

        public void HidePet()
        {
            if (m_PetVisible)
            {
                m_PetVisible = false;
                PetCount--;
            }
        }

        public bool ShowShield()
        {
            // Also refused while the static isOpenShield switch is off.
            if (m_ShieldVisible || !isOpenShield || null == m_RoleData || null == m_RoleData.MyShieldData)
            {
                return false;
            }
            m_ShieldVisible = true;
            ShieldCount++;
            return true;
        }

        public void HideShield()
        {
            if (m_ShieldVisible)
            {
                m_ShieldVisible = false;
                ShieldCount--;
            }
        }

        public bool ShowQiZhi()
        {
            // A flag is shown only when BattleWhichSide is positive.
            if (m_QiZhiVisible || null == m_RoleData || m_RoleData.BattleWhichSide <= 0)
            {
                return false;
            }
            m_QiZhiVisible = true;
            QiZhiCount++;
            return true;
        }

        public void HideQiZhi()
        {
            if (m_QiZhiVisible)
            {
                m_QiZhiVisible = false;
                QiZhiCount--;
            }
        }

        public bool ShowHunQi()
        {
            // Checked in this order: already visible, global switch, data, then the HunQiSuit
            // parameter read from the RoleData, which must be positive.
            if (m_HunQiVisible || !isOpenHunQi || null == m_RoleData
                || Global.GetRoleCommonUseParamsValueForOtherRole2(m_RoleData, RoleCommonUseIntParamsIndexs.HunQiSuit) <= 0)
            {
                return false;
            }
            m_HunQiVisible = true;
            HunQiCount++;
            return true;
        }

        public void HideHunQi()
        {
            if (m_HunQiVisible)
            {
                m_HunQiVisible = false;
                HunQiCount--;
            }
        }

        /// <summary>
        /// 去掉时挂件的计数也减掉
        /// </summary>
        public override void Destroy()
        {
            // Each Hide does nothing for kinds not shown, so this hands back exactly this sprite's
            // share of the static counts; base.Destroy runs last.
            HideWing();
            HidePet();
            HideShield();
            HideQiZhi();
            HideHunQi();
            base.Destroy();
        }

        #endregion 挂件
    }
}
