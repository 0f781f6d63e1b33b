/*
 * UI window for a story-instance task: it loads its layout from UIConst.UI_JUQINGFUBENTASK_PATH,
 * shows the kill target's name and count, and toggles its detail panel. It also runs a one-shot
 * pick-up countdown: ShowPickUpPanel starts it at PICK_TIME, and Update, called with the elapsed
 * time each frame, counts it down and calls the stored callback once with the stored data when it
 * runs out. Target data passed to SetCopyTargetState is only stored.
 */
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 剧情副本任务面板
    /// </summary>
    public class JuQingFuBenTaskLogic : TMUIBase
    {
        private const string n_CloseBtn = "CloseBtn";

        private TMButton m_CloseBtn;

        public JuQingFuBenTaskLogic()
        {
        }

        public override E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
        }

        public override void Open()
        {
            // An already open window is closed first, then opened and its layout loaded again.
            m_bIsFullScreenUI = false;
            if (isOpen())
            {
                Close();
            }
            base.Open();
            LoadUIByPath(UIConst.UI_JUQINGFUBENTASK_PATH);
            OpenForm();
        }

        /// <summary>
        /// The close button is wired only if a button named CloseBtn is found in the loaded layout;
        /// otherwise the window has no close handler.
        /// </summary>
        protected override void InitializeComponent(bool bSuccess)
        {
            base.InitializeComponent(bSuccess);
            m_CloseBtn = GetTMButton(n_CloseBtn);
            if (m_CloseBtn != null)
            {
                m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {
            Close();
        }
    

        /// <summary>
        /// 拾取倒计时结束时的回调
        /// </summary>
        public delegate void OnPickTimeOver(object data);

        /// <summary>
        /// 拾取时间 (秒)
        /// </summary>
        private const float PICK_TIME = 10f;

        /// <summary>
        /// 副本的杀怪目标: 已杀的数量, 任务, 怪物, 要杀的数量
        /// </summary>
        public int m_NowNum;
        public int m_TaskID;
        public int m_MonsterID;
        public int m_TargetNum;

        /// <summary>
        /// 副本目标
        /// </summary>
        public FuBenTargetData m_TargetData;
        public int m_TargetState;

        private FuBenTongGuanDataForTeam m_PickData;
        private OnPickTimeOver m_OnPickTimeOver;
        /// <summary>
        /// Seconds left; 0 or less means no countdown is running.
        /// </summary>
        private float m_PickLeftTime = 0f;

        /// <summary>
        /// 信息面板 (点任务栏时收起)
        /// </summary>
        public GameObject m_InfoPanel
        {
            get
            {
                // Falls back to the whole panel's GameObject when no child named InfoPanel exists,
                // and is null only when both are missing.
                GameObject go = GetGameObject("InfoPanel");
                if (go == null && aTmUIPanel != null)
                {
                    go = aTmUIPanel.gameObject;
                }
                return go;
            }
        }

        public void RefreshFuBenMapMonsterNum(int nowNum, int taskId, int monsterID, int num)
        {
            m_NowNum = nowNum;
            m_TaskID = taskId;
            m_MonsterID = monsterID;
            m_TargetNum = num;
            // With no monster config the name label is empty; the count shows now/target, so 3 of
            // 10 reads "3/10".
            MonsterVO vo = ConfigVO<MonsterVO>.Instance.GetData(monsterID);
            GetLabel("MonsterName").text = null != vo ? vo.SName : string.Empty;
            GetLabel("MonsterNum").text = string.Format("{0}/{1}", nowNum, num);
        }

        /// <summary>
        /// 任务栏展开时显示详情, 收起时只留标题
        /// </summary>
        public void RefreshVisibleByTaskBoxMiniUI(bool isOpenPanel)
        {
            GameObject detail = GetGameObject("DetailPanel");
            if (detail != null)
            {
                detail.SetActive(isOpenPanel);
            }
        }

        public void SetCopyTargetState(FuBenTargetData data, int state)
        {
            m_TargetData = data;
            m_TargetState = state;
        }

        /// <summary>
        /// 通关后的拾取时间: 到时调用 onTimeOver (带通关数据)
        /// </summary>
        public void ShowPickUpPanel(FuBenTongGuanDataForTeam data, OnPickTimeOver onTimeOver)
        {
            m_PickData = data;
            m_OnPickTimeOver = onTimeOver;
            // Calling again restarts the countdown at 10 seconds and replaces both the callback
            // and the data.
            m_PickLeftTime = PICK_TIME;
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // Nothing happens at or below zero, so the timer stays idle until ShowPickUpPanel
            // starts it.
            if (m_PickLeftTime <= 0f)
            {
                return;
            }
            // For example, with 0.3 left and a 0.5 frame the time drops to -0.2 and the callback
            // fires in this same frame.
            m_PickLeftTime -= deltaTime;
            if (m_PickLeftTime <= 0f && m_OnPickTimeOver != null)
            {
                // The field is cleared before the call, so the callback fires once, and a callback
                // that calls ShowPickUpPanel keeps the new callback it sets.
                OnPickTimeOver callback = m_OnPickTimeOver;
                m_OnPickTimeOver = null;
                callback(m_PickData);
            }
        }
}
}
