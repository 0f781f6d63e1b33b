/*
 * Part of PlayZone that sets up and tears down scene-level UI through the shared GameUIFrameLogic
 * instance and Global state. OnChangeSceneUI is the main path: when the scene changes it stops
 * automatic skill use on an open main UI, hides gathering and monster UI, and closes NPC dialogs.
 * It then switches automatic pathing by scene class, closes activity windows in two activity scene
 * classes, and closes the morale window. Last, it shows the start tip of the activity tied to the
 * player's current map.
 */
using UnityEngine;
using ProtoBuf;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
    public partial class PlayZone : BasePlayZone , ISystemHelpPart
    {
        /// <summary>
        /// The hint queue window opens only when add-point is not closed globally and the map's
        /// scene class is not KFXuHuanFuBen. A window that is already open is left as it is, so
        /// repeated calls never reopen it.
        /// </summary>
        public void InitHintQueueIcon()
        {
            if (Global.CloseAddPoint)
                return;
            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFXuHuanFuBen)
            {
                return;
            }
            HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (null != hintQueueUILogic && !hintQueueUILogic.isOpen())
            {
                hintQueueUILogic.Open();
            }
        }
        public void InitBuffBoxMini()
        {
        }

        public void GongNengIconAddAnim(PlayGameContolEvent evt)
        {
            if (evt == null)
                return;
            int idx = (int)evt.argu;
        }

        public void InitMenuIconBox()
        {
            if (Global.CloseTopMenu)
            {
                return;
            }
        }

        /// <summary>
        /// Calls DalbeNo.UI for the task box with true as its second argument; OnChangeSceneUI
        /// passes false in that slot when it closes activity windows.
        /// </summary>
        public void InitGameTaskBoxMini()
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskBox, true, false, true, true, null);
        }

        /// <summary>
        /// 隐藏/显示UI界面
        /// </summary>
        /// <param name="visible"></param>
        private void SetUIVisible(bool visible)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.bSetVisible = visible;
        }

        /// <summary>
        /// 采集只有去到地图（采集者不同情况也能进入采集，因此地图操作正确会先弹出采集界面）的时候隐藏采集界面
        /// 怪物ui等和场景有关的ui均隐藏
        /// </summary>
        private void HideFace()
        {
            // Gathering is stopped only when a gathering logic exists; the monster and boss panels
            // are then hidden whether or not they are open.
            if(GameUIFrameLogic.GetInstance().m_CaiJiLogic != null)
                GameUIFrameLogic.GetInstance().StopCaiJi(false);

            MonsterFaceLogic monsterFaceLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
            if (null != monsterFaceLogic)
            {
                monsterFaceLogic.BossVisibility = false;
                monsterFaceLogic.MonsterVisibility = false;
            }
        }
        
        /// <summary>
        /// Unlike HideFace, this also hides the other-role info panel and only touches windows that
        /// are open. It leaves gathering running.
        /// </summary>
        public void HideAllFace()
        {
            OtherRoleInfoUILogic otherInfoLogic = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
            if (null != otherInfoLogic && otherInfoLogic.isOpen())
            {
                otherInfoLogic.SetInfoState(false);
            }

            MonsterFaceLogic monsterLogic = GameUIFrameLogic.GetInstance().m_MonsterFaceLogic;
            if (null != monsterLogic && monsterLogic.isOpen())
            {
                monsterLogic.MonsterVisibility = false;
                monsterLogic.BossVisibility = false;
            }
        }

        // 进入场景切换UI的时候，重新创建所有UI
        public void OnChangeSceneUI()
        {
            // The scene class is read once and reused for the auto-road choice and the
            // activity-window choice below.
            SceneUIClasses mapSceneUIClass = Global.GetMapSceneUIClass(-1);
            
            // Automatic skill use is cancelled, and the state re-checked, only when the main UI
            // exists and is open.
            if (null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
            {
                GameUIFrameLogic.GetInstance().m_MainUILogic.CancelAutoUseSkill();
                GameUIFrameLogic.GetInstance().m_MainUILogic.CheckRealTimeState();
            }
            HideFace();
            CancelNPCDialogWindows();
            // Automatic pathing is disabled in BloodCastle and re-enabled for every other scene
            // class, so leaving that map restores it.
            if (mapSceneUIClass == SceneUIClasses.BloodCastle)
            {
                Global.Data.DisableAutoRoad = true;
            }
            else
            {
                Global.Data.DisableAutoRoad = false;
            }
            //调用新共用活动UI方法  活动  血色城堡 幻境之门
            if (mapSceneUIClass == SceneUIClasses.BloodCastle || mapSceneUIClass == SceneUIClasses.ShuiJingHuanJing)
            {
                XingChenHuanJingLogic XingChenHuanJingLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XingChenHuanJing) as XingChenHuanJingLogic;
                if (null != XingChenHuanJingLogic && XingChenHuanJingLogic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_XingChenHuanJing, false, false, true, true, null);
                }

                BloodCastleActivityUILogic BloodCastleUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheZhiLu) as BloodCastleActivityUILogic;
                if (null != BloodCastleUILogic && BloodCastleUILogic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_YongZheZhiLu, false, false, true, true, null);
                }
                ActityBaseUILogic BaseActivityUIlogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
                if (null != BaseActivityUIlogic && BaseActivityUIlogic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
                }

            }

            HideAngleTempleGuWuIcon();
            ZhanLiGuWuLogic zhanLiGuWuLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhanLiGuWu) as ZhanLiGuWuLogic;
            if (zhanLiGuWuLogic != null && zhanLiGuWuLogic.isOpen()) zhanLiGuWuLogic.Close(); //进入洞口场景关闭鼓舞界面  

            UIGlobal.OpenBHFuBenBoss();
            // The tip lookup uses the role's map code, not the scene class.
            CheckAndShowStartTips(Global.Data.roleData.MapCode);
        }
        /// <summary>
        /// Scans every activity entry and skips null values. The loop never breaks, so when several
        /// entries share the map, the last one enumerated wins. For example, with two entries whose
        /// HuoDongMap is 5, the second is kept.
        /// </summary>
        private void CheckAndShowStartTips(int mapCode)
        {
            ActivityAllVO _activityVo = null;
            var enumerator = ActivityAllVO.GetEnumrator();
            while (enumerator.MoveNext())
            {
                var item = enumerator.Current;
                if (item.Value == null) continue;

                if (item.Value.HuoDongMap == mapCode)
                {
                    _activityVo = item.Value;
                }
            }
            // Nothing is shown when no activity matches the map or its StartTips is null or empty.
            if (_activityVo == null || string.IsNullOrEmpty(_activityVo.StartTips))
                return;
            // The tip is shown without a target, for the time given by the activity's
            // TipsLastTime.
            SystemHelpPart.ShowHintTextNoTarget(true, _activityVo.StartTips, _activityVo.TipsLastTime);
        }
    }
