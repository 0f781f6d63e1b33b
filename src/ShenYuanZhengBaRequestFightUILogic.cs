/*
 * Shows a popup for one contested territory, filled from a KFLDFightInfo sent by the server, and
 * lets the player ask to enter it. Callers use the static ShowRequestFightUI, which opens the
 * window if needed and passes the data to updateUIByData. That method fills the labels, the
 * flag-hold slider and the territory sprites, and restarts a per-second countdown of the
 * activity's remaining time, which Update drives. The fight button works only while that data is
 * stored, and Close releases the blurred mask texture and drops the data.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;



public class ShenYuanZhengBaRequestFightUILogic : TMUIBase {
    /// <summary>
    /// Names of the child objects that InitializeComponent looks up in the loaded prefab; each must
    /// match an object name there.
    /// </summary>
    protected const string n_btnClose = "btnClose";
    protected const string n_BtnFight = "BtnFight";
    protected const string n_Mask = "Mask";
    protected const string n_teamNameValue = "teamNameValue";
    protected const string n_serverPlayName = "serverPlayName";
    protected const string n_currentPlaySizeValue = "currentPlaySizeValue";
    protected const string n_myPlaySizeValue = "myPlaySizeValue";
    protected const string n_ActivityTimeValue = "activityTimeValue";
    protected const string n_LingDiCell = "LingDiCell";
    protected const string n_QiZhiTimeValue = "QiZhiTimeValue";
    protected const string n_qiZhiSlider = "QiZhiTimeSlider";
    protected TMButton m_btnClose;
    protected TMButton m_BtnFight;
    protected UITexture m_Mask;
    protected UILabel m_teamNameValue;
    protected UILabel m_serverPlayName;
    protected UILabel m_currentScenePlaySizeValue;
    protected UILabel m_myPlaySizeValue;
    protected UILabel m_ActivityTimeValue;
    protected GameObject m_LingDiCell;
    protected UILabel m_QiZhiTimeValue;
    protected UISlider m_qiZhiSlider;

    /// <summary>
    /// Seconds gathered since the last countdown tick; each tick subtracts 1.0, so the fraction
    /// carries over.
    /// </summary>
    private float m_TimeDelta;
    private bool m_CountTime;
    /// <summary>
    /// Remaining activity time in seconds, shown in m_ActivityTimeValue and lowered by one on each
    /// tick.
    /// </summary>
    private int TotalTimes;
    /// <summary>
    /// Data from the last ShowRequestFightUI call; it is null before that and again after Close,
    /// and the fight button does nothing but log while it is null.
    /// </summary>
    private KFLDFightInfo serverInfo = null;
    public ShenYuanZhengBaRequestFightUILogic() {
      
	}

    public override E_UIWindows_Type UIWinowsType()
    {
		return E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_RequestFightUI;
	}

    public override E_UIWindow_Level UIWindowLevel() {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// An already open instance is closed first, so the prefab is loaded fresh before the form is
    /// shown.
    /// </summary>
    public override void Open()
    {
        if (isOpen()) {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ShenYuanZhengBaRequestFight_PATH);
        OpenForm();
    }

    /// <summary>
    /// If the mask comes from the prefab without a texture, it gets a blurred background, which
    /// Close later releases.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false) {
            Close();
            return;
        }
        m_btnClose = GetTMButton(n_btnClose);    
        m_BtnFight = GetTMButton(n_BtnFight);
        m_Mask = GetUITexture(n_Mask);
        m_teamNameValue = GetLabel(n_teamNameValue);
        m_serverPlayName = GetLabel(n_serverPlayName);
        m_currentScenePlaySizeValue = GetLabel(n_currentPlaySizeValue);
        m_myPlaySizeValue = GetLabel(n_myPlaySizeValue);
        m_ActivityTimeValue = GetLabel(n_ActivityTimeValue);
        m_LingDiCell = GetGameObject(n_LingDiCell);
        m_QiZhiTimeValue = GetLabel(n_QiZhiTimeValue);
        m_qiZhiSlider = GetSlider(n_qiZhiSlider);
        if (m_Mask != null && m_Mask.mainTexture == null)
        {
            m_Mask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitCtrl();
    }

    private void InitCtrl() {
        m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
        m_BtnFight.MouseLeftButtonUp = OnBtnFightClick;
        // Clicking the mask closes the window like the close button; Close clears this handler
        // again.
        UIEventListener.Get(m_Mask.gameObject).onClick = OnbtnCloseClick;
    }

    private void OnbtnCloseClick(GameObject go) {
        Close();
    }

    private void OnBtnFightClick(GameObject go) {
        if (serverInfo == null) {
            Debug.LogError("数据未初始化 ShenYuanZhengBaRequestFightUILogic->UpdateUIByData ()进行设置 服务器回复此消息后会调用");
            return;
        }
        // A player in a team is not sent in. The message box's confirm callback only asks to leave
        // the team, so the button must be pressed again afterwards.
        if (TeamUIManager.HasTeam)
        {//检查是否组队
            DalbeNo.MessageBox(TMLocalization.Get("STR_DANGQIANZHENGZAIDUIWU358"), ((GameObject e) =>
            {
                TeamUIManager.RequestLeaveTeam(true);
            }));
            return;
        }
        ShenYuanZhengBaDataManager.RequestEnterLingDiInfo(serverInfo.LingDiID);
    }

    /// <summary>
    /// If a window instance is registered for this type, it is opened when closed and then filled
    /// with serverInfo; with no instance, the data is dropped.
    /// </summary>
    static public void ShowRequestFightUI(KFLDFightInfo serverInfo) {
        E_UIWindows_Type t = E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_RequestFightUI;
        ShenYuanZhengBaRequestFightUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(t) as ShenYuanZhengBaRequestFightUILogic;
        if (instance != null) {
            if (instance.isOpen() == false) {
                DalbeNo.UI(t, true, false, true, true);
            }
            instance.updateUIByData(serverInfo);
        }
    }

    static public void CloseRequestFightUI() {
        E_UIWindows_Type t = E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_RequestFightUI;
        ShenYuanZhengBaRequestFightUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(t) as ShenYuanZhengBaRequestFightUILogic;
        if (instance != null && instance.isOpen()) {
            DalbeNo.UI(t, false, false, true, true);
        }
    }

    /// <summary>
    /// Configured flag-hold target time for the stored territory; it is 0 when no data is stored or
    /// no config row matches.
    /// </summary>
    private int GetSystemQiZhiTotalTime() {
        int totalTime = 0;
        if (serverInfo != null) {
            ZhengBaInfoVO vo = ShenYuanZhengBaVO.GetZhengBaInfoVOByID(serverInfo.LingDiID);
            if (vo != null) {
                totalTime = vo.Target_time;
            }
        }
        return totalTime;
    }

    private int GetSystemSceneMaxPlaySize() {
        int totalSize = 0;
        if (serverInfo != null) {
            ZhengBaInfoVO vo = ShenYuanZhengBaVO.GetZhengBaInfoVOByID(serverInfo.LingDiID);
            if (vo != null) {
                totalSize = vo.Max_people;
            }
        }
        return totalSize;
    }
    private void updateUIByData(KFLDFightInfo serverInfo) {
        this.serverInfo = serverInfo;
        if (serverInfo != null) {
            if (string.IsNullOrEmpty(serverInfo.BangHuiName))
            {
                m_teamNameValue.text = TMLocalization.Get("STR_ZANWUZHANMENG24");
            }
            else {
                m_teamNameValue.text = serverInfo.BangHuiName;
            }
            // A server id of 0 or below shows the placeholder for no holder; otherwise the
            // holder's server name and role name are joined by a space.
            if (serverInfo.ServerID > 0)
            {
                m_serverPlayName.text = string.Format("{0} {1}", Global.GetServerName(serverInfo.ServerID), serverInfo.RoleName);
            }
            else {
                m_serverPlayName.text = TMLocalization.Get("STR_ZANWUWANJIAYONGYOU540");
            }
            m_currentScenePlaySizeValue.text = string.Format("{0}/{1}", serverInfo.CurrentNum, GetSystemSceneMaxPlaySize());
            m_myPlaySizeValue.text = serverInfo.MinNum.ToString();
            //旗帜占领时间
            int systemTotalTime = GetSystemQiZhiTotalTime();
            long qizhiTotalTime = 0;
            // The difference is divided by 1000, so both values are treated as milliseconds: now
            // 1,000,000 and takeTick 940,000 give 60 seconds, and a takeTick of 0 leaves 0.
            if (serverInfo.takeTick > 0)
            {
                qizhiTotalTime = (Global.GetCorrectLocalTime() - serverInfo.takeTick) / 1000;
            }
            m_QiZhiTimeValue.text = string.Format("{0}/{1}", UIHelper.FormatSecs1(qizhiTotalTime, "-"), UIHelper.FormatSecs1(systemTotalTime, "-"));
            // The bar fills toward the configured target; for example, 60 seconds held against a
            // 120 second target gives 0.5.
            m_qiZhiSlider.value = qizhiTotalTime / (float)systemTotalTime;
            //活动时间
            int totalTime = ActivityTipManager.GetRemainTimeByActivity(ActivityTeamType.ShenYuanZhengBa);          
            if (totalTime < 0)//小于0代表没有这个活动
            {
                totalTime = 0;
            }
            // The activity countdown restarts from the current remaining time each time new data
            // arrives.
            StartTime(totalTime);
        }
        else {
            m_teamNameValue.text = string.Empty;
            m_serverPlayName.text = string.Empty;
            m_currentScenePlaySizeValue.text = string.Empty;
            m_myPlaySizeValue.text = string.Empty;
            // With no data, the config lookup returns 0, so the row shows zero held time over a
            // zero target.
            int systemTotalTime = GetSystemQiZhiTotalTime();
            int qizhiTotalTime = 0;
            m_QiZhiTimeValue.text = string.Format("{0}/{1}", UIHelper.FormatSecs1(qizhiTotalTime, "-"), UIHelper.FormatSecs1(systemTotalTime, "-"));
            m_qiZhiSlider.value = qizhiTotalTime / (float)systemTotalTime;

            StopTime();
        }

        // Territory art is set only when data exists; with null data, the cell keeps its previous
        // sprites.
        if (serverInfo != null) {
            ShenYuanZhengBaVO vo = ShenYuanZhengBaVO.GetDataByID(serverInfo.LingDiID);
            UISprite bgTexture = m_LingDiCell.GetComponent<UISprite>();
            if (bgTexture != null) {
                if (vo != null) {
                    bgTexture.spriteName = vo.BgTextureName;
                }
                else
                {
                    bgTexture.spriteName =  string.Empty;
                }
                bgTexture.MakePixelPerfect();
            }
            UISprite nameBgTexture = GetSprite("mapNameBg", m_LingDiCell);
            if (nameBgTexture != null) {
                if (vo != null) {
                    nameBgTexture.spriteName = vo.NameBgTextureName;
                }
                else
                {
                    nameBgTexture.spriteName =  string.Empty;
                }
            }
            UISprite nameTextTexture = GetSprite("mapNameText", m_LingDiCell);
            if (nameTextTexture != null) {
                if (vo != null) {
                    nameTextTexture.spriteName = vo.NameTextureName;
                    // Besides the atlas sprite name, the name image is also loaded from a network
                    // image path built from the same texture name.
                    NetAtlasManagerEx.SetPng(nameTextTexture.gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/ShenYuanZhengBaUI/" + vo.NameTextureName + ".png", 12);
                    nameTextTexture.MakePixelPerfect();
                }
                else
                {
                    nameTextTexture.spriteName =  string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Frames of 0.6 and 0.6 seconds add up to 1.2, which gives one tick and carries 0.2; at most
    /// one tick happens per frame.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (m_CountTime)
        {
            m_TimeDelta += deltaTime;
            if (m_TimeDelta >= 1.0f)
            {
                UpdateOneSec();
                m_TimeDelta -= 1.0f;
            }
        }
    }
    /// <summary>
    /// A time of 0 or less is shown as zero and leaves the countdown stopped. Either way, the value
    /// is displayed at once and the accumulator is reset.
    /// </summary>
    private void StartTime(int totalTime, bool isRefrushUI = true)
    {
        //计时小于0
        if (totalTime <= 0)
        {
            totalTime = 0;//时间初始化
            m_CountTime = false;//结束计时
        }
        else
        {
            m_CountTime = true;
        }

        TotalTimes = totalTime;
        m_TimeDelta = 0.0f;

        if (m_ActivityTimeValue != null)
        {
            m_ActivityTimeValue.text = UIHelper.FormatSecs1(TotalTimes, ":");
        }
        
    }

    private void StopTime(bool isRefrushUI = true)
    {
        TotalTimes = 0;
        m_TimeDelta = 0.0f;
        m_CountTime = false;
        if (m_ActivityTimeValue != null)
        {
            m_ActivityTimeValue.text = UIHelper.FormatSecs1(TotalTimes, ":");
        }
    }
 
    /// <summary>
    /// The tick that reaches 0 shows zero; the next one goes below zero and calls StopTime, which
    /// stops the countdown and shows zero again.
    /// </summary>
    private void UpdateOneSec()
    {
        TotalTimes--;
        if (TotalTimes < 0)//时间倒计时到0
        {
            StopTime();
        }
        else//时间还没到0
        {
            m_ActivityTimeValue.text = UIHelper.FormatSecs1(TotalTimes, ":");
        }
    }

    /// <summary>
    /// Clearing serverInfo means a fight click after reopening, before new data arrives, only logs
    /// an error.
    /// </summary>
    public override void Close()
    {
        base.Close();

        if (m_Mask && m_Mask.mainTexture)
        {
            UIEventListener.Get(m_Mask.gameObject).onClick = null;
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Mask.mainTexture as RenderTexture);
            m_Mask.mainTexture = null;
        }
        serverInfo = null;
    }
}
