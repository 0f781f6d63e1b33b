/*
 * Drives a two-sided duel panel that shows the local player's and one opponent's head icon, name
 * and health bar, a state label with a countdown, and a leave button. Open loads the layout,
 * InitializeComponent binds the widgets, and OnUILoadFinish closes the other-role panel, hides the
 * monster and boss faces and fills in both sides. Update refreshes both health bars every frame
 * and counts the timer down once per accumulated second. Outside code starts the countdown through
 * InitState. Because m_EnemyRoleData is static, SetEnemyBaseInfo can record an opponent before any
 * panel instance has loaded.
 */
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using System;
using UnityEngine;

namespace AldaRix.GameEngine
{
    public class JingJiChangInfoLogic : TMUIBase  //竞技场信息面板逻辑
    {
        protected const string n_Collider = "Collider";
        protected const string n_Btn_Leave = "Btn_Leave";
        protected const string n_fg1 = "fg1";
        protected const string n_fg2 = "fg2";
        protected const string n_PKObj = "PKObj";
        protected const string n_LblState = "LblState";
        protected const string n_LblTimeTic = "LblTimeTic";
        protected const string n_nameLb1 = "nameLb1";
        protected const string n_nameLb2 = "nameLb2";
        protected const string n_RoleIconImg1 = "RoleIconImg1";
        protected const string n_RoleIconImg2 = "RoleIconImg2";
        protected const string n_RoleInfo1 = "RoleInfo1";
        protected const string n_RoleInfo2 = "RoleInfo2";
        protected const string n_BoxObj = "BoxObj";
        protected const string n_BoxLblState = "BoxLblState";
        protected const string n_BoxLblTimeTic = "BoxLblTimeTic";

        protected const float MAX_LENGTH = 274f;

        protected TMButton m_Btn_Leave;
        protected UISprite m_fg1;
        protected UISprite m_fg2;
        protected UILabel m_LblState;
        protected UILabel m_LblTimeTic;
        protected UILabel m_nameLb1;
        protected UILabel m_nameLb2;
        protected ShowNetImage m_RoleIconImg1;
        protected ShowNetImage m_RoleIconImg2;

        protected GameObject m_Collider;
        protected GameObject m_RoleInfo1;
        protected GameObject m_RoleInfo2;
        protected GameObject m_BoxObj;
        protected UILabel m_BoxLblState;
        protected UILabel m_BoxLblTimeTic;
        protected GameObject m_PKObj;
        protected GameObject m_TimeObj;

        /// <summary>
        /// Static, so it is shared by every instance and is not cleared by Close; it stays set
        /// until SetEnemyInfo or SetEnemyBaseInfo overwrites it.
        /// </summary>
        protected static RoleData m_EnemyRoleData = null;

        /// <summary>
        /// Only SetEnemyInfo sets this, and only while it is set is the enemy bar tracked live from
        /// the scene sprite.
        /// </summary>
        protected RoleData m_EnemyData = null;
        protected SceneStates m_CurrentState = SceneStates.None;
        /// <summary>
        /// Collects frame time until a full second has passed, then drives OneSecTick.
        /// </summary>
        protected float m_OneSecTimeTick = 0;
        /// <summary>
        /// Seconds left on the countdown; it is shown in both time labels.
        /// </summary>
        protected int CurrentTimes = 0;

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_JingJiChangInfo;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
        }

        /// <summary>
        /// If the panel is already open, it is closed first so that the state and timer are reset
        /// before the layout loads again.
        /// </summary>
        public override void Open()
        {
            if (isOpen())
            {
                Close();
            }
            base.Open();

            LoadUIByPath(UIConst.UI_JINGJICHANGINFO_PATH);
            OpenForm();
        }

        public override void Close()
        {
            // Going through the property also clears all four state and time labels once they are
            // bound.
            CurrentState = SceneStates.None;
            CurrentTimes = 0;

            if (aTmUIPanel != null)
            {
                // Stops any coroutines still running on the panel before the base close.
                aTmUIPanel.StopAllCoroutines();
            }
            base.Close();
        }

        /// <summary>
        /// On a failed load the panel closes itself. Otherwise it binds each widget by name,
        /// connects the leave button to LeaveScene and resets the state. It then makes sure the
        /// "VS" child under PKObj has a MyUIAnchor, adding one if none is there, and anchors it to
        /// Upper with an offset of (-16, 16).
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            if (!bSuccess)
            {
                Close();
                return;
            }
            m_Btn_Leave = GetTMButton(n_Btn_Leave);
            m_fg1 = GetSprite(n_fg1);
            m_fg2 = GetSprite(n_fg2);
            m_LblState = GetLabel(n_LblState);
            m_LblTimeTic = GetLabel(n_LblTimeTic);
            m_nameLb1 = GetLabel(n_nameLb1);
            m_nameLb2 = GetLabel(n_nameLb2);
            m_RoleIconImg1 = GetNetImage(n_RoleIconImg1);
            m_RoleIconImg2 = GetNetImage(n_RoleIconImg2);
            m_Collider = GetGameObject(n_Collider);
            m_RoleInfo1 = GetGameObject(n_RoleInfo1);
            m_RoleInfo2 = GetGameObject(n_RoleInfo2);
            m_BoxObj = GetGameObject(n_BoxObj);
            m_BoxLblState = GetLabel(n_BoxLblState);
            m_BoxLblTimeTic = GetLabel(n_BoxLblTimeTic);
            m_PKObj = GetGameObject(n_PKObj);
            m_TimeObj = m_LblState.transform.parent.gameObject;

            m_Btn_Leave.MouseLeftButtonUp = (GameObject s) =>
            {
                LeaveScene();
            };
            CurrentState = SceneStates.None;
            CurrentTimes = 0;

            if (m_PKObj.transform.Find("VS").gameObject.GetComponent<MyUIAnchor>() == null)
                m_PKObj.transform.Find("VS").gameObject.AddComponent<MyUIAnchor>();
            m_PKObj.transform.Find("VS").gameObject.GetComponent<MyUIAnchor>().anchor = MyUIAnchor.Anchor.Upper;
            m_PKObj.transform.Find("VS").gameObject.GetComponent<MyUIAnchor>().offset = new Vector2(-16, 16);
        }

        protected override void OnUILoadFinish(bool bSuccess)
        {
            OtherRoleInfoUILogic instance = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
            if (instance != null) 
            {
                if (instance.isOpen()) 
                {
                    instance.Close();
                }
            }
            // If the monster face panel is open, its monster and boss portraits are hidden while
            // this panel is shown.
            MonsterFaceLogic instance2 = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
            if (instance2 != null)
            {
                if (instance2.isOpen())
                {
                    instance2.MonsterVisibility = false;
                    instance2.BossVisibility = false;
                }
            }

            //show my 
            string headIconPath = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation));
            m_RoleIconImg1.ShowImage(headIconPath);
            m_nameLb1.text = Global.Data.RoleName;
            // Health bar fill is life over max life, so 300 of 1200 gives 0.25.
            float fg1Percent1 = (float)Global.Data.GameScene.Leader.VLife / (float)Global.Data.GameScene.Leader.VLifeMax;
            m_fg1.fillAmount = fg1Percent1;

            //show enemy
            if (m_EnemyData == null && m_EnemyRoleData == null)
            {
                if (Global.Data.OtherRoles != null && Global.Data.OtherRoles.Count > 0)
                {
                    var e = Global.Data.OtherRoles.GetEnumerator();
                    if (e.MoveNext())
                    {
                        SetEnemyInfo(e.Current.Value);
                    }
                }
                else
                {
                    SetEnemyInfo(null);
                }
            }

            // This also covers an enemy set only through SetEnemyBaseInfo. In that case the bar
            // shows this snapshot's life and is not updated afterwards.
            if (m_EnemyRoleData != null)
            {
                string headIconPath2 = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(m_EnemyRoleData.Occupation));
                m_RoleIconImg2.ShowImage(headIconPath2);
                m_nameLb2.text = m_EnemyRoleData.RoleName;
                float fg1Percent2 = m_EnemyRoleData.LifeV / (float)m_EnemyRoleData.MaxLifeV;
                m_fg2.fillAmount = fg1Percent2;
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
                //show my info
            float fg1Percent = (float)Global.Data.GameScene.Leader.VLife / (float)Global.Data.GameScene.Leader.VLifeMax;
            m_fg1.fillAmount = fg1Percent;

            UpdateEnemyBloodInfo();
            m_OneSecTimeTick += deltaTime;
            // Subtracting one second instead of zeroing carries the remainder. Frames of 0.6 and
            // 0.6 give 1.2, which fires one tick and leaves 0.2.
            if (m_OneSecTimeTick >= 1.0f)
            {
                m_OneSecTimeTick -= 1.0f;
                OneSecTick();
            }
        }

        private void OneSecTick()
        {
            // The countdown stops at zero, and after that the labels are no longer rewritten.
            if (CurrentTimes > 0)
            {
                CurrentTimes--;
                UpdateTimeLb();
            }
        }

        private void UpdateEnemyBloodInfo()
        {
            if (m_EnemyData != null)
            {
                //find enemy
                GSprite enemy = ObjectsManager.FindSprite(m_EnemyData.RoleID);
                // If no sprite with the enemy's RoleID is found, the bar is emptied.
                if (enemy != null)
                {
                    float Percent = (float)enemy.VLife / (float)enemy.VLifeMax;
                    m_fg2.fillAmount = Percent;
                }
                else
                {
                    m_fg2.fillAmount = 0;
                }
            }
        }

        /// <summary>
        /// Sets both the instance field and the shared static. A non-null role shows the enemy
        /// block and fills it at once. Null hides the block.
        /// </summary>
        public virtual void SetEnemyInfo(RoleData roleData)
        {
            m_EnemyData = roleData;
            m_EnemyRoleData = roleData;
            if (roleData != null)
            {
                m_RoleInfo2.SetActive(true);
                UpdateEnemyBloodInfo();
            }
            else
            {
                m_RoleInfo2.SetActive(false);
            }
            if (m_EnemyRoleData != null)
            {
                string headIconPath2 = PathUtils.GetOccupationHeadIcon((int)Global.CalcOriginalOccupationID(m_EnemyRoleData.Occupation));
                m_RoleIconImg2.ShowImage(headIconPath2);
                m_nameLb2.text = m_EnemyRoleData.RoleName;
                float fg1Percent2 = m_EnemyRoleData.LifeV / (float)m_EnemyRoleData.MaxLifeV;
                m_fg2.fillAmount = fg1Percent2;
            }
        }

        /// <summary>
        /// Does nothing unless an enemy has been recorded. Otherwise it locks the deco manager onto
        /// the given sprite id and starts it.
        /// </summary>
        public static void SetLeaderDeco(int id)
        {
            if (m_EnemyRoleData != null)
            {
                LeaderDecoManager.Inst.LockedSpriteID = id;
                LeaderDecoManager.Inst.CheckAndStart();
            }
        }

        public void SetHandleable()
        {
            // Hides the Collider object. Nothing else in the panel turns it off.
            m_Collider.SetActive(false);
        }

        public static void SetEnemyBaseInfo(RoleData roleData)
        {
            m_EnemyRoleData = roleData;
        }

        #region F_SCRIPT Message

        private SceneStates CurrentState 
        {
            get
            {
                return m_CurrentState;
            }
            set
            {
                m_CurrentState = value;
                // Before InitializeComponent has bound the labels, only the state value is stored.
                if (m_LblState != null)
                {
                    switch (value)
                    {
                        // None blanks every state and time label. The other states change only the
                        // state text, so the time labels keep their value until UpdateTimeLb runs.
                        case SceneStates.None:
                            m_LblTimeTic.text = string.Empty;
                            m_LblState.text = string.Empty;
                            m_BoxLblState.text = string.Empty;
                            m_BoxLblTimeTic.text = string.Empty;
                            break;
                        case SceneStates.Enter:
                            m_LblState.text = TMLocalization.Get("STR_RUCHANGSHIJIAN3586");
                            m_BoxLblState.text = TMLocalization.Get("STR_RUCHANGSHIJIAN3586");
                            break;
                        case SceneStates.Task:
                            m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                            m_BoxLblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                            break;
                        // Clear shows the same text as Task.
                        case SceneStates.Clear:
                            m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                            m_BoxLblState.text = TMLocalization.Get("STR_LIKAISHIJIAN1055");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The state is set before the time so that the label text is in place before the formatted
        /// countdown is written.
        /// </summary>
        public void InitState(SceneStates state, Int32 time)
        {
            CurrentState = state;
            CurrentTimes = time;
            UpdateTimeLb();
        }

        private void UpdateTimeLb()
        {
            m_LblTimeTic.text = UIHelper.FormatSecs1(CurrentTimes, ":");
            m_BoxLblTimeTic.text = UIHelper.FormatSecs1(CurrentTimes, ":");
        }

        #endregion

        #region Function
        public void LeaveScene()
        {
            // Any state whose integer value is below 200 asks for confirmation before leaving.
            // Higher states leave at once. Both paths run the same NPC script call and then close
            // the panel.
            if ((int)CurrentState < 200)
            {
                DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"),
                    (sv) =>
                    {
                        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                        Close();
                    });
            }
            else
            {
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                Close();
            }
        }
        #endregion
    }
}
