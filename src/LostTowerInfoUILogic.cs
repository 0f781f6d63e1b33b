/*
 * Shows an in-copy info panel for the Lost Tower: the copy name, the treasures left, how many
 * players hold a key, an overall fight countdown and a countdown to the next treasure refresh. A
 * static loader first reads the XML config and maps each copy id to its number of monster waves.
 * Server data arrives through InitLostTowerData, which reloads the local countdowns only on state,
 * wave or reconnect changes and then starts the ticker. Update calls UpdateOneSec about once a
 * second. CheckReconnectState marks the open window so that the next data update reloads both
 * countdowns.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using Server.Data;
using System.Collections.Generic;
using Mellalia.Xml;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using System;

public class LostTowerInfoUILogic : TMUIBase
{
    protected const string n_Btn_Leave = "Btn_Leave";
    protected const string n_CloseButton = "CloseButton";
    protected const string n_LblTimeTic = "LblTimeTic";
    protected const string n_TitleDes = "TitleDes";
    protected const string n_TimeLb = "TimeLb";
    protected const string n_HaveKeyPlayerLb = "HaveKeyPlayerLb";
    protected const string n_LeftKeyLb = "LeftKeyLb";
    protected const string n_TittleLabel = "TittleLabel";
    protected const string n_TimePanel = "TimePanel";
    protected const string n_InfoPanel = "InfoPanel";
    protected const string n_Collider = "Collider";
    protected const string n_Time = "Time";
    protected const string n_bgInfor = "bgInfor";
    protected const string n_OpenAll = "OpenAll";
    protected const string n_TweenPositon = "TweenPositon";

    protected TMButton m_Btn_Leave;
    protected TMButton m_CloseButton;
    protected UILabel m_LblTimeTic;
    protected UILabel m_TitleDes;
    protected UILabel m_TimeLb;
    protected UILabel m_HaveKeyPlayerLb;
    protected UILabel m_LeftKeyLb;
    protected UILabel m_TittleLabel;
    protected GameObject m_TimePanel;
    protected GameObject m_InfoPanel;
    protected GameObject m_Collider;
    protected GameObject m_Time;
    protected GameObject m_bgInfor;
    protected GameObject m_OpenAll;
    protected TweenPosition m_TweenPositon;

    private LostTowerFightingData mLostTowerFightingData;
    private long mLeftFightEndTime;
    private long mRefreshTreasureTime;// 下个秘宝刷新倒计时

    private bool m_CountTime;
    private float m_TimeDelta;

    private bool mShowCountDown;

    private bool isReConnect;

    /// <summary>
    /// Copy id to configured wave count, filled by InitLostTowerData(). UpdateOneSec uses it to
    /// tell when the last wave has been reached.
    /// </summary>
    public static Dictionary<int, int> FubenID2Wave = new Dictionary<int, int>();
    /// <summary>
    /// Id of the copy currently shown. Set on each non-null data update and reset to 0 on Close.
    /// </summary>
    public static int FuBenID = 0;

    /// <summary>
    /// Each LostTower element adds one entry: the wave count is the number of '|'-separated parts
    /// of MonstersRefreshTime, so "a|b|c" gives 3. A missing FuBenID is stored under -1, and a
    /// repeated id keeps the last value read. If the file does not load, the map stays as it was.
    /// </summary>
    public static void InitLostTowerData()
    {
        /*配置文件的读取*/
        XElement xe = TableUtil.LoadXElementFromAssetBundle("LostTower.xml".ToLower(), "GameRes");
        List<XElement> root = null;
        if (xe != null)
        {
            root = xe.ElementsList("LostTower");
        }
        if (root != null && root.Count > 0)
        {
            for (int i = 0; i < root.Count; i++)
            {
                XElement item = root[i];
                int fuBenId = item.GetAttributeInt("FuBenID", -1);
                string MonstersRefreshTime = item.GetAttributeStr("MonstersRefreshTime");
                int waveCount = MonstersRefreshTime.Split(new char[] { '|' }).Length;
                FubenID2Wave[fuBenId] = waveCount;
            }
        }
    }

    /// <summary>
    /// An already open instance is closed first, so a second Open rebuilds the window from its
    /// layout.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = false;//false为不是全屏
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ACTIVITY_LOSTTOWER_INFO_PATH);
        OpenForm();
    }


    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LostTowerInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    /// <summary>
    /// The task box's delegate toggles this info panel, except while the task box's team view is
    /// active.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        TaskBoxMiniUILogic taskUI = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TaskBox))
            as TaskBoxMiniUILogic;
        if (taskUI != null && taskUI.isOpen())
        {
            taskUI.bSetVisible = true;
            taskUI.fuBenDelegate = delegate ()
            {
                if (m_InfoPanel && !taskUI.m_Team.activeSelf)
                {
                    SetInfoPanelVisible(!m_InfoPanel.activeSelf);
                }
            };
        }
    }


    /// <summary>
    /// Widget names must match objects in the loaded layout. The three captions are written to the
    /// UILabel on each value label's parent, so every value sits inside its caption label.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_Btn_Leave = GetTMButton(n_Btn_Leave);
        m_CloseButton = GetTMButton(n_CloseButton);
        m_LblTimeTic = GetLabel(n_LblTimeTic);
        m_TitleDes = GetLabel(n_TitleDes);
        m_TimeLb = GetLabel(n_TimeLb);
        m_HaveKeyPlayerLb = GetLabel(n_HaveKeyPlayerLb);
        m_LeftKeyLb = GetLabel(n_LeftKeyLb);
        m_TittleLabel = GetLabel(n_TittleLabel);
        m_TimePanel = GetGameObject(n_TimePanel);
        m_InfoPanel = GetGameObject(n_InfoPanel);
        m_Collider = GetGameObject(n_Collider);
        m_Time = GetGameObject(n_Time);
        m_bgInfor = GetGameObject(n_bgInfor);
        m_OpenAll = GetGameObject(n_OpenAll);


        m_Btn_Leave.MouseLeftButtonUp = OnBtn_LeaveClick;
        m_CloseButton.MouseLeftButtonUp = OnCloseButtonClick;

        m_LeftKeyLb.transform.parent.GetComponent<UILabel>().text = TMLocalization.Get("STR_SHENGYUSHILUOMIBAO87");
        m_TimeLb.transform.parent.GetComponent<UILabel>().text = TMLocalization.Get("STR_SHILUOMIBAOSHUAXIN89");
        m_HaveKeyPlayerLb.transform.parent.GetComponent<UILabel>().text = TMLocalization.Get("STR_HUODEMIYUEWANJIA88");
    }

    /// <summary>
    /// Leaving always asks for confirmation first.
    /// </summary>
    private void OnBtn_LeaveClick(GameObject go)
    {
        DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_OUT_COPYBATTLE"), delegate (GameObject sv){
            leaveFuben();
        });
    }


    private void leaveFuben()
    {
        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        Close();
    }

    public void SetInfoPanelVisible(bool flag)
    {
        if (m_InfoPanel)
        {
            m_InfoPanel.SetActive(flag);
        }
    }

    private void OnCloseButtonClick(GameObject go)
    {
    }


    /// <summary>
    /// The treasure countdown reloads on the first data, on a fight status change, on a wave change
    /// or after a reconnect. The fight-end countdown reloads only on the first data, a status
    /// change or a reconnect, so a new wave alone does not reset it.
    /// </summary>
    public void InitLostTowerData(Server.Data.LostTowerFightingData data)
    {
        if (data != null)
        {
            if (mLostTowerFightingData == null
                || mLostTowerFightingData.FightStatus != data.FightStatus
                || mLostTowerFightingData.WaveTime != data.WaveTime
                || isReConnect)
            {
                mRefreshTreasureTime = data.RefreshTreasureTime;
            }
            if (mLostTowerFightingData == null
                || mLostTowerFightingData.FightStatus != data.FightStatus
                || isReConnect)
            {
                mLeftFightEndTime = data.LeftFightEndTime;
            }


            // Clearing the flag here makes a reconnect force exactly one reload.
            isReConnect = false;

        }

        // Null data is stored as well. The labels then keep their old values, and UpdateOneSec
        // stops counting down until non-null data arrives.
        mLostTowerFightingData = data;

        if (data != null && MUDebug.IsOpenDebug)
        {
            MUDebug.Log(data.ToString());
        }

        if (data != null)
        {
            FuBenVO mapItem = ConfigVO<FuBenVO>.Instance.GetData(data.FuBenId);
            if (mapItem != null)
            {
                m_TittleLabel.text = mapItem.CopyName;
            }

            // The last two digits of the copy id select the layout: 101 gives 1 and shows the
            // key-holder row; 102 gives 2 and hides it, with a different description.
            if (data.FuBenId % 100 > 1)
            {
                m_TitleDes.text = TMLocalization.Get("STR_WANJIABEIJIBAISHEN291");
                m_HaveKeyPlayerLb.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_HaveKeyPlayerLb.transform.parent.gameObject.SetActive(true);
                m_TitleDes.text = TMLocalization.Get("STR_WANJIABEIJIBAISHEN292");
            }

            m_LeftKeyLb.text = data.LeftTreasureCount.ToString();
            m_HaveKeyPlayerLb.text = data.GetKeyPlayerCount.ToString();
            FuBenID = data.FuBenId;
        }
        StartCount();
    }



    /// <summary>
    /// Only the first call resets the accumulator and draws the labels at once. Later calls just
    /// keep the ticker running.
    /// </summary>
    private void StartCount()
    {
        if (!m_CountTime)
        {
            m_TimeDelta = 0;
            UpdateOneSec();
        }
        m_CountTime = true;
    }

    /// <summary>
    /// Clears the static copy id so that no stale id is left after the window closes.
    /// </summary>
    public override void Close()
    {
        base.Close();
        FuBenID = 0;
    }

    private void UpdateOneSec()
    {
        // The fight countdown runs only from TimingPreWaveStart onward, which relies on the order
        // of the FightingStatus values.
        if (mLostTowerFightingData != null
            && mLostTowerFightingData.FightStatus >= FightingStatus.TimingPreWaveStart)
        {
            mLeftFightEndTime--;
            if (mLeftFightEndTime < 0)
            {
            }
            else
            {
                m_LblTimeTic.text = UIHelper.FormatSecsWithColor(mLeftFightEndTime, "-");
            }
            // At 3 seconds or less before the first wave, a 3-second countdown is shown once, and
            // the collider is hidden when it ends. Nothing in this class clears mShowCountDown, so
            // it fires once per window instance.
            if (mLeftFightEndTime <= 3 && !mShowCountDown
                && mLostTowerFightingData.FightStatus == FightingStatus.TimingPreWaveStart)
            {
                mShowCountDown = true;
                SystemHelpPart.Countdown(3, new EventHandler((object s0, EventArgs e0) => {
                    m_Collider.SetActive(false);
                }), true);
            }
        }

        if (mLostTowerFightingData != null
            && mLostTowerFightingData.FightStatus >= FightingStatus.Fighting)
        {
            mRefreshTreasureTime--;

            // Once the refresh timer passes zero, the "all opened" marker replaces the timer only
            // if the configured wave count has been reached: 3 waves and WaveTime 3 qualifies, 2
            // does not. Otherwise both objects keep their current visibility.
            if (mRefreshTreasureTime < 0)
            {
                if (mLostTowerFightingData != null
                    && FubenID2Wave.ContainsKey(mLostTowerFightingData.FuBenId)
                    && FubenID2Wave[mLostTowerFightingData.FuBenId] <= mLostTowerFightingData.WaveTime)
                {
                    if (!m_OpenAll.activeSelf)
                    {
                        m_OpenAll.SetActive(true);
                    }
                    if (m_Time.activeSelf)
                    {
                        m_Time.SetActive(false);
                    }
                }
            }
            else
            {
                if (!m_Time.activeSelf)
                {
                    m_Time.SetActive(true);
                }

                if (m_OpenAll.activeSelf)
                {
                    m_OpenAll.SetActive(false);
                }

                m_TimeLb.text = UIHelper.FormatSecsWithColor(mRefreshTreasureTime, "-");
            }
        }
    }

    /// <summary>
    /// At most one tick per frame. Subtracting 1 keeps the fractional remainder, so ticks do not
    /// drift.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            if (m_TimeDelta > 1)
            {
                UpdateOneSec();
                m_TimeDelta -= 1;
            }
        }
    }

    /// <summary>
    /// Acts only in the LostTower scene and only while this window is open. The flag makes the next
    /// InitLostTowerData reload both countdowns from the server values.
    /// </summary>
    public static void CheckReconnectState()
    {
        AldaRix.GameFramework.Logic.SceneUIClasses sceneClass = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass();
        if (sceneClass == AldaRix.GameFramework.Logic.SceneUIClasses.LostTower)
        {
            LostTowerInfoUILogic uiInfoLostTower = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LostTowerInfo) as LostTowerInfoUILogic);
            if (uiInfoLostTower != null && uiInfoLostTower.isOpen())
            {
                uiInfoLostTower.isReConnect = true;
            }
        }
    }

}
