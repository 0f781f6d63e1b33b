/*
 * Drives a full-screen window for a timed event with three tiers. The player picks a tier card,
 * and a single button then applies for that tier, reports it as already held, or joins it. The
 * static tier details come from the GleeFeastAwardVO and GleeFeastExpAwardVO tables in
 * ShowClientDataInfo. Server replies reach ShowPanelInfoByServerData and JuBanSuccess, which set
 * currChooseType and GetAwardBtnState; the button handler reads both. While a held event's time
 * window runs, Update counts lastTime down once per second and asks the server for fresh info
 * every 300 seconds.
 */
using UnityEngine;
using System;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.Common;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

/// <summary>
/// Window logic registered under E_UIWindow_CastleWarEatUI. Its child widgets are found by the
/// names below once the prefab has loaded, and all later handlers assume those lookups succeeded.
/// </summary>
public class CastleWarEatUILogic : TMUIBase 
{
    #region UI Define

    /// <summary>
    /// Child object names in the loaded prefab. The n_CastleWarTip* names are searched inside each
    /// of the three tier cards rather than at the window root.
    /// </summary>
    protected const string n_CastleWarEatClose = "CastleWarEatClose";
    protected const string n_CastleWarEatBtnOpen = "CastleWarEatBtnOpen";
    protected const string n_CastleWarEatBtnGet = "CastleWarEatBtnGet";
    protected const string n_CastleWarEatValue = "CastleWarEatValue";
    protected const string n_HuoBi = "HuoBi";
    protected const string n_CastleWarEatTime = "CastleWarEatTime";
    protected const string n_Value_Label = "Value_Label";
    protected const string n_HuoBi_Label = "HuoBi_Label";
    protected const string n_CastleWarEatGetTime = "CastleWarEatGetTime";
    protected const string n_CastleWarTipItem1 = "CastleWarTipItem1";
    protected const string n_CastleWarEatFin = "CastleWarEatFin";
    protected const string n_CastleWarTipItem2 = "CastleWarTipItem2";
    protected const string n_CastleWarTipItem3 = "CastleWarTipItem3";
    protected const string n_CastleWarEatGrid = "CastleWarEatGrid";
    protected const string n_Background = "Background";
    protected const string n_PanelTip = "PanelTip";
    protected const string n_TipBg = "TipBg";
    protected const string n_TipClose = "TipClose";
    protected const string n_TipName = "TipName";
    protected const string n_CastleWarEatQuestion = "CastleWarEatQuestion";
    protected const string n_tween = "tween";
    protected const string n_CastleWarTipSelect = "CastleWarTipSelect";
    protected const string n_CastleWarTipTitleLabel = "CastleWarTipTitleLabel";
    protected const string n_CastleWarTipLevel = "CastleWarTipLevel";
    protected const string n_LeftHuoBi_Label = "LeftHuoBi_Label";
    protected const string n_RightHuoBi_Label = "RightHuoBi_Label";
    protected const string n_CastleWarTipBlackLeft = "CastleWarTipBlackLeft";
    protected const string n_CastleWarTipGrid = "CastleWarTipGrid";
    protected const string n_CastleWarTipIcon = "CastleWarTipIcon";

    /// <summary>
    /// Widget references filled by InitializeComponent. They stay null until the UI load succeeds,
    /// so Close checks m_Background before using it.
    /// </summary>
    protected TMButton m_CastleWarEatClose;
    protected TMButton m_CastleWarEatBtnOpen;
    protected TMButton m_CastleWarEatBtnGet;
    protected UISprite m_CastleWarEatValue;
    protected UILabel m_CastleWarEatTime;
    protected UILabel m_Value_Label;
    protected UILabel m_HuoBi_Label;
    protected UILabel m_CastleWarEatGetTime;
    protected GameObject m_CastleWarTipItem1;
    protected GameObject m_CastleWarEatFin;
    protected GameObject m_HuoBi;
    protected GameObject m_CastleWarTipItem2;
    protected GameObject m_CastleWarTipItem3;
    protected UIGrid m_CastleWarEatGrid;
    protected UITexture m_Background;
    protected GameObject m_PanelTip;
    protected UISprite m_TipBg;
    protected TMButton m_TipClose;
    protected UILabel m_TipName;
    protected TMButton m_CastleWarEatQuestion;

    #endregion UI Define

    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_CastleWarEatUI;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // The full-screen flag is set before base.Open so the base class sees it during opening.
        this.m_bIsFullScreenUI = true;

        // Reopening an already open window first goes through Close, so the previous blurred
        // background texture is released before a new load starts.
        if (this.isOpen())
        {
            this.Close();
        }
        base.Open();

        this.LoadUIByPath(UIConst.UI_CastleWarEatUI_PATH);
        this.OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {

    }

    public override void Close()
    {
        // The background holds a blurred scene texture from UIManage. It is handed back and the
        // field is cleared so InitializeComponent requests a new one on the next open instead of
        // reusing a released texture.
        if (m_Background != null)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(this.m_Background.mainTexture as RenderTexture, false);
            m_Background.mainTexture = null;
        }

        base.Close();
    }

    /// <summary>
    /// Runs once the prefab load finishes. A failed load closes the window at once. Otherwise it
    /// binds widgets and handlers, fills the static tier text from config, and then requests the
    /// server state, whose reply is shown through ShowPanelInfoByServerData.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            this.Close();
            return;
        }
        m_CastleWarEatClose = GetTMButton(n_CastleWarEatClose);
        m_CastleWarEatBtnOpen = GetTMButton(n_CastleWarEatBtnOpen);
        m_CastleWarEatBtnGet = GetTMButton(n_CastleWarEatBtnGet);
        m_CastleWarEatValue = GetSprite(n_CastleWarEatValue);
        m_CastleWarEatTime = GetLabel(n_CastleWarEatTime);
        m_Value_Label = GetLabel(n_Value_Label);
        m_HuoBi_Label = GetLabel(n_HuoBi_Label);
        m_CastleWarEatGetTime = GetLabel(n_CastleWarEatGetTime);
        m_CastleWarTipItem1 = GetGameObject(n_CastleWarTipItem1);
        m_CastleWarEatFin = GetGameObject(n_CastleWarEatFin);
        m_HuoBi = GetGameObject(n_HuoBi);
        m_CastleWarTipItem2 = GetGameObject(n_CastleWarTipItem2);
        m_CastleWarTipItem3 = GetGameObject(n_CastleWarTipItem3);
        m_CastleWarEatGrid = GetGrid(n_CastleWarEatGrid);
        m_Background = GetUITexture(n_Background);
        m_PanelTip = GetGameObject(n_PanelTip);
        m_TipBg = GetSprite(n_TipBg);
        m_TipClose = GetTMButton(n_TipClose);
        m_TipName = GetLabel(n_TipName);
        m_CastleWarEatQuestion = GetTMButton(n_CastleWarEatQuestion);

        m_CastleWarEatClose.MouseLeftButtonUp = this.OnCastleWarEatCloseClick;
        m_CastleWarEatBtnOpen.MouseLeftButtonUp = this.OnCastleWarEatBtnOpenClick;
        m_CastleWarEatBtnGet.MouseLeftButtonUp = this.OnCastleWarEatBtnGetClick;
        m_CastleWarEatQuestion.MouseLeftButtonUp = this.OnCastleWarEatQuestionClick;
        UIEventListener.Get(m_CastleWarTipItem1.transform.GetChild(0).gameObject).onClick = ChooseItem1;
        UIEventListener.Get(m_CastleWarTipItem2.transform.GetChild(0).gameObject).onClick = ChooseItem2;
        UIEventListener.Get(m_CastleWarTipItem3.transform.GetChild(0).gameObject).onClick = ChooseItem3;

        m_TipClose.MouseLeftButtonUp = delegate(GameObject s)
        {
            m_PanelTip.SetActive(false);
        };

        UIEventListener.Get(m_TipBg.gameObject).onClick = delegate(GameObject s)
        {
            m_PanelTip.SetActive(false);
        };

        ShowClientDataInfo();
        GameInstance.Game.GetYanHuiInfo();

        if (m_Background != null && m_Background.mainTexture == null)
        {
            m_Background.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
    }

    /// <summary>
    /// Layout adjustments: the tip background found beside m_TipName is set to height 350, and the
    /// action button's target widget is widened to 250 with pixel snapping turned off.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        UISprite tempSprite = m_TipName.transform.parent.Find(n_TipBg).GetComponent<UISprite>();
        tempSprite.height = 350;

        m_CastleWarEatBtnGet.pixelSnap = false;
        m_CastleWarEatBtnGet.target.width = 250;

    }

    /// <summary>
    /// The close button goes through Close, so the blurred background is released on this path too.
    /// </summary>
    private void OnCastleWarEatCloseClick(GameObject go)
    {
        this.Close();
    }

    private void OnCastleWarEatBtnOpenClick(GameObject go)
    {
        
    }

    /// <summary>
    /// The action is chosen from GetAwardBtnState as set by the latest server data or countdown
    /// expiry. 0 shows the already-held hint, 1 sends an apply request for the selected tier, and 2
    /// joins or travels. Any other value, such as the initial -1, does nothing.
    /// </summary>
    private void OnCastleWarEatBtnGetClick(GameObject go)
    {

        // currChooseType stays at -1 until a card is tapped or the server reports a tier, so the
        // player gets a hint instead of a request.
        if (currChooseType <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGXIANXUANZHONGYIGE5015"), 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            if (GetAwardBtnState == 0)
            {//已局办
                Super.HintMainText(TMLocalization.Get("STR_YANHUIYIJUBAN5016"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (GetAwardBtnState == 1)
            {//申请
                GameInstance.Game.ApplyYanHui(currChooseType, 0);
            }
            else if (GetAwardBtnState == 2)
            {//参与
                // The tier config is indexed by the tier number 1 to 3, so currChooseType selects
                // the map, position and NPC of that tier.
                var datas = ConfigVO<GleeFeastAwardVO>.Instance.GetData();
                if (datas != null && datas.Count > 0)
                {
                    Point leaderPos = Global.Data.GameScene.Leader.Coordinate;
                    // Joining needs the leader on the tier's map and within radius 400 of the
                    // configured point. Otherwise the code auto-paths to the NPC there and opens
                    // its dialog on arrival.
                    if (Global.Data.roleData.MapCode == datas[currChooseType].MapCode
                        && MovingUtils.InCircle(new Point(leaderPos.X, leaderPos.Y), new Point(datas[currChooseType].X, datas[currChooseType].Y), 400))
                    {
                        GameInstance.Game.JoinYanHui();
                    }
                    else
                    {
                        Point pt = new Point(datas[currChooseType].X, datas[currChooseType].Y);
                        Global.Data.TargetNpcID = datas[currChooseType].NPCID;

                        // The stop distance is 2 for most NPCs and 32 for NPC id 60900.
                        int sp = datas[currChooseType].NPCID == 60900 ? 30 : 0;
                        Global.Data.GameScene.AutoFindRoad(datas[currChooseType].MapCode, pt, 2 + sp, ExtActionTypes.EXTACTION_NPCDLG, -1, true);
                    }
                }
                // The window closes after any join or travel attempt, including when the config is
                // empty.
                this.Close();
            }
        }

    }

    /// <summary>
    /// Only shows the help panel. Both TipClose and a tap on TipBg hide it again.
    /// </summary>
    private void OnCastleWarEatQuestionClick(GameObject go)
    {
		this.m_PanelTip.SetActive(true);
    }

    /// <summary>
    /// Card taps only set the local choice and the button caption. Nothing is sent until the action
    /// button is pressed. These taps are possible only while ShowPanelInfoByServerData leaves the
    /// card colliders enabled.
    /// </summary>
    void ChooseItem1(GameObject obj)
    {
        currChooseType = 1;
        SetChooseState(1);
    }

    void ChooseItem2(GameObject obj)
    {
        currChooseType = 2;
        SetChooseState(2);
    }

    void ChooseItem3(GameObject obj)
    {
        currChooseType = 3;
        SetChooseState(3);
    }
    /// <summary>
    /// Shows the selection frame on the chosen card only. The button caption becomes that tier's
    /// ConductBindJinBi cost followed by the localized suffix, and the cost icon is shown. The
    /// label moves 14 units right to make room for the icon. A state outside 1 to 3 leaves the
    /// frames unchanged.
    /// </summary>
    public void SetChooseState(int state)
    {
        UISprite item1Sprite = GetSprite(n_CastleWarTipSelect, m_CastleWarTipItem1);
        UISprite item2Sprite = GetSprite(n_CastleWarTipSelect, m_CastleWarTipItem2);
        UISprite item3Sprite = GetSprite(n_CastleWarTipSelect, m_CastleWarTipItem3);

        if (state == 1)
        {
            item1Sprite.gameObject.SetActive(true);
            item2Sprite.gameObject.SetActive(false);
            item3Sprite.gameObject.SetActive(false);
        }
        else if (state == 2)
        {
            item1Sprite.gameObject.SetActive(false);
            item2Sprite.gameObject.SetActive(true);
            item3Sprite.gameObject.SetActive(false);
        }
        else if (state == 3)
        {
            item1Sprite.gameObject.SetActive(false);
            item2Sprite.gameObject.SetActive(false);
            item3Sprite.gameObject.SetActive(true);
        }

        var datas = ConfigVO<GleeFeastAwardVO>.Instance.GetData();
        if (datas != null && datas.Count > 0)
        {
            m_CastleWarEatBtnGet.Text = datas[state].ConductBindJinBi.ToString() + TMLocalization.Get("STR_JUBAN194");
			m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(true);
			m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(14, 0, 0);
		}
    }

    /// <summary>
    /// currChooseType is -1 when nothing is chosen and 1 to 3 for a tier. GetAwardBtnState is -1
    /// until set, then 0 for held, 1 for apply or 2 for join.
    /// </summary>
    int currChooseType = -1;
    int GetAwardBtnState = -1;

    /// <summary>
    /// Countdown state used by Update. IsOpening gates the whole tick, lastTime holds the seconds
    /// left, and num and timeTmp accumulate frame time for the one-second tick and the 300-second
    /// refresh.
    /// </summary>
    bool IsOpening;
    int lastTime;
    int CurrBHID;
    float num=0;
    float timeTmp = 0;
    /// <summary>
    /// Applies the server state. A type from 1 to 3 marks that tier as taken: its frame is shown,
    /// the other cards are dimmed, and all cards are locked. Any other type unlocks the cards so
    /// the player can pick one. The button state is then chosen from the current time against the
    /// configured BeginTime and OverTime of tier entry 1.
    /// </summary>
    public void ShowPanelInfoByServerData(int type,int getzuanshi,int bHID,int lastCount,int canCanYu)
    {
        currChooseType = type;
        CurrBHID = bHID;

        TMButton item1 = GetTMButton(n_tween, m_CastleWarTipItem1);
        TMButton item2 = GetTMButton(n_tween, m_CastleWarTipItem2);
        TMButton item3 = GetTMButton(n_tween, m_CastleWarTipItem3);
        UISprite item1Sprite = GetSprite(n_CastleWarTipSelect, m_CastleWarTipItem1);
        UISprite item2Sprite = GetSprite(n_CastleWarTipSelect, m_CastleWarTipItem2);
        UISprite item3Sprite = GetSprite(n_CastleWarTipSelect, m_CastleWarTipItem3);
        GameObject item1Black = GetGameObject(n_CastleWarTipBlackLeft, m_CastleWarTipItem1);
        GameObject item2Black = GetGameObject(n_CastleWarTipBlackLeft, m_CastleWarTipItem2);
        GameObject item3Black = GetGameObject(n_CastleWarTipBlackLeft, m_CastleWarTipItem3);
        // Cards start locked. Only the no-tier branch below enables them again.
        item1.GetComponent<BoxCollider>().enabled = false;
        item2.GetComponent<BoxCollider>().enabled = false;
        item3.GetComponent<BoxCollider>().enabled = false;

        if (type == 1)
        {
            item1Sprite.gameObject.SetActive(true);
            item2Sprite.gameObject.SetActive(false);
            item3Sprite.gameObject.SetActive(false);
            item1Black.SetActive(false);
            item2Black.SetActive(true);
            item3Black.SetActive(true);
            m_Value_Label.text = getzuanshi.ToString();
        }
        else if (type == 2)
        {
            item1Sprite.gameObject.SetActive(false);
            item2Sprite.gameObject.SetActive(true);
            item3Sprite.gameObject.SetActive(false);
            item1Black.SetActive(true);
            item2Black.SetActive(false);
            item3Black.SetActive(true);
            m_Value_Label.text = getzuanshi.ToString();
        }
        else if (type == 3)
        {
            item1Sprite.gameObject.SetActive(false);
            item2Sprite.gameObject.SetActive(false);
            item3Sprite.gameObject.SetActive(true);
            item1Black.SetActive(true);
            item2Black.SetActive(true);
            item3Black.SetActive(false);
            m_Value_Label.text = getzuanshi.ToString();
        }
        else
        {
            item1.GetComponent<BoxCollider>().enabled = true;
            item2.GetComponent<BoxCollider>().enabled = true;
            item3.GetComponent<BoxCollider>().enabled = true;
            item1Sprite.gameObject.SetActive(false);
            item2Sprite.gameObject.SetActive(false);
            item3Sprite.gameObject.SetActive(false);
            item1Black.SetActive(false);
            item2Black.SetActive(false);
            item3Black.SetActive(false);
            m_Value_Label.text = "0";
        }

        var datas = ConfigVO<GleeFeastAwardVO>.Instance.GetData();

        DateTime DateCurrent = Global.GetCorrectDateTime();
        string DateCurrentstr = DateCurrent.ToShortDateString();
        // time1 and time2 are the seconds from now until today's BeginTime and OverTime. For
        // example, at 19:00 with BeginTime 20:00 and OverTime 21:00, time1 is 3600 and time2 is
        // 7200, so the before-start branch runs.
        int time1 = (int)((datas == null ? default(DateTime) : Convert.ToDateTime(DateCurrentstr + " " + datas[1].BeginTime)) - DateCurrent).TotalSeconds;
        int time2 = (int)((datas == null ? default(DateTime) : Convert.ToDateTime(DateCurrentstr + " " + datas[1].OverTime)) - DateCurrent).TotalSeconds;

        // Before the start, the button shows only apply or held, with no cost icon.
        if (time1 > 0)
        {
            m_CastleWarEatBtnGet.gameObject.SetActive(true);
            if (type <= 0)
            {
                GetAwardBtnState = 1;
                m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_JUBAN194");
            }
            else
            {
                GetAwardBtnState = 0;
                m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_YIJUBAN5017");
            }
            m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(false);
            m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            // Inside the window, for example at 20:30 with time1 -1800 and time2 1800, the button
            // offers joining when canCanYu is nonzero. A canCanYu of 0 shows held, and no tier
            // shows apply.
            if (time1 <= 0 && time2 > 0)
            {
                m_CastleWarEatBtnGet.gameObject.SetActive(true);
                if (currChooseType > 0 && canCanYu != 0)
                {//这个判断是后台返回的 就是判断 触发类型进入游戏的在次 应当不可提交招待报名
                    // When bHID is the player's own faction and BHZhiWu is 1, only the time label
                    // is shown and GetAwardBtnState keeps its earlier value. Every other player
                    // gets state 2, which joins.
                    if (bHID == Global.Data.roleData.Faction && Global.Data.roleData.BHZhiWu == 1)
                    {//是会长状态
                        m_CastleWarEatGetTime.gameObject.SetActive(true);
                    }
                    else if (bHID != Global.Data.roleData.Faction || (bHID == Global.Data.roleData.Faction && Global.Data.roleData.BHZhiWu != 1))
                    {//帮会不同 或者帮会相同但是权限不是会长
                        GetAwardBtnState = 2;
                        m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_CANYU1458");
                        m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(false);
                        m_CastleWarEatGetTime.gameObject.SetActive(false);
                        m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(0, 0, 0);
                       
                    }
                }
                else if (currChooseType > 0)
                {//已经申请报名罗兰晚宴
                    GetAwardBtnState = 0;
                    m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_YIJUBAN5017");
                    m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(false);
                    m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    GetAwardBtnState = 1;
                    m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_JUBAN194") + "";
                    m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(false);
                    m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
            else if (time1 < 0 && time2 < 0)
            {
                m_CastleWarEatBtnGet.gameObject.SetActive(true);
                if (type > 0)
                {
                    GetAwardBtnState = 0;
                    m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_YIJUBAN5017");
                }
                else
                {
                    GetAwardBtnState = 1;
                    m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_JUBAN194") + "";
                }
                m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(false);
                m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        // With a taken tier and canCanYu 0, the cards are locked again. If the window is running,
        // the countdown starts from time2; for example, 1800 seconds are left at 20:30 when
        // OverTime is 21:00.
        if (currChooseType > 0 && canCanYu == 0)
        {
            item1.GetComponent<BoxCollider>().enabled = false;
            item2.GetComponent<BoxCollider>().enabled = false;
            item3.GetComponent<BoxCollider>().enabled = false;

            if (datas != null && datas.Count > 0)
            {
                if (time1 <= 0 && time2 > 0)
                {
                    IsOpening = true;
                    lastTime = time2;
                }
                else
                {
                    m_CastleWarEatGetTime.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// An isSuccess of 0 is treated as success. The panel is redrawn as though the server reported
    /// the chosen tier for the player's own faction with a reward of 0, which runs the same button
    /// and countdown rules.
    /// </summary>
    public void JuBanSuccess(int isSuccess, int type, int canCanyu)
    {
        if (isSuccess == 0)
        {//申请局办成功刷新UI启动倒计时
            ShowPanelInfoByServerData(type, 0, Global.Data.roleData.Faction, 0, canCanyu);
        }
    }

    /// <summary>
    /// Fills each tier card from config: a fixed currency icon, the SumNum count with its suffix,
    /// ZhanGongAward, and the picture URL built from Picture. It also sets the help text and the
    /// time range taken from entry 1.
    /// </summary>
    public void ShowClientDataInfo()
    {
        NetAtlasManagerEx.SetAtlasAndSprite(m_CastleWarTipItem1.transform.Find("tween/CastleWarTipGrid/HuoBi (1)").gameObject, "local_Atlas", "Zhangong");
        NetAtlasManagerEx.SetAtlasAndSprite(m_CastleWarTipItem2.transform.Find("tween/CastleWarTipGrid/HuoBi (1)").gameObject, "local_Atlas", "Zhangong");
        NetAtlasManagerEx.SetAtlasAndSprite(m_CastleWarTipItem3.transform.Find("tween/CastleWarTipGrid/HuoBi (1)").gameObject, "local_Atlas", "Zhangong");

        UILabel labelLevel1 = GetLabel(n_CastleWarTipLevel, m_CastleWarTipItem1);
        UILabel labelLevel2 = GetLabel(n_CastleWarTipLevel, m_CastleWarTipItem2);
        UILabel labelLevel3 = GetLabel(n_CastleWarTipLevel, m_CastleWarTipItem3);
        UILabel ExplabelAward1 = GetLabel(n_LeftHuoBi_Label, m_CastleWarTipItem1);
        UILabel ExplabelAward2 = GetLabel(n_LeftHuoBi_Label, m_CastleWarTipItem2);
        UILabel ExplabelAward3 = GetLabel(n_LeftHuoBi_Label, m_CastleWarTipItem3);
        UILabel ZhanLabelAward1 = GetLabel(n_RightHuoBi_Label, m_CastleWarTipItem1);
        UILabel ZhanLabelAward2 = GetLabel(n_RightHuoBi_Label, m_CastleWarTipItem2);
        UILabel ZhanLabelAward3 = GetLabel(n_RightHuoBi_Label, m_CastleWarTipItem3);
        ShowNetImage imageAward1 = GetNetImage(n_CastleWarTipIcon, m_CastleWarTipItem1);
        ShowNetImage imageAward2 = GetNetImage(n_CastleWarTipIcon, m_CastleWarTipItem2);
        ShowNetImage imageAward3 = GetNetImage(n_CastleWarTipIcon, m_CastleWarTipItem3);

        m_TipName.text = DalbeNo.GetStringByLocalization("STR_LUOLANSHENGYAN_SHUOMING");
        var datas = ConfigVO<GleeFeastAwardVO>.Instance.GetData();
        if (datas != null && datas.Count > 0)
        {
            m_CastleWarEatTime.text = datas[1].BeginTime + "-" + datas[1].OverTime;
            // Entries are read by keys 1 to Count, but only keys 1, 2 and 3 have a card, so any
            // further entries are ignored.
            for (int i = 1; i <= datas.Count; i++)
            {
              
                if (i == 1)
                {
                    // The first experience row whose type matches the card and whose minlvl to
                    // maxlvl range includes the role level wins. If no row matches, the label
                    // keeps its prefab text.
                    foreach (var expData in ConfigVO<GleeFeastExpAwardVO>.Instance.GetData())
                    {
                        if (expData.Value.type == 1)
                            if (Global.Data.roleData.Level >= expData.Value.minlvl)
                                if (Global.Data.roleData.Level <= expData.Value.maxlvl)
                                { 
                                    ExplabelAward1.text = expData.Value.exp.ToString() ;
                                    break;
                                }
                    }
           
                    ZhanLabelAward1.text = datas[i].ZhanGongAward.ToString();
                    labelLevel1.text = datas[i].SumNum.ToString() + TMLocalization.Get("STR_RENCI5018");
                    if (imageAward1 != null)
                    {
                        imageAward1.URL = "NetImages/GameRes/MU2ImagesNew/CastleWarUI/" + datas[i].Picture;
                    }
                }
                else if (i == 2)
                {
                    foreach (var expData in ConfigVO<GleeFeastExpAwardVO>.Instance.GetData())
                    {
                        if (expData.Value.type == 2)
                            if (Global.Data.roleData.Level >= expData.Value.minlvl)
                                if (Global.Data.roleData.Level <= expData.Value.maxlvl)
                                { 
                                    ExplabelAward2.text = expData.Value.exp.ToString() ;
                                    break;
                                }
                    }
                    ZhanLabelAward2.text = datas[i].ZhanGongAward.ToString();
                    labelLevel2.text = datas[i].SumNum.ToString() + TMLocalization.Get("STR_RENCI5018");
                    if (imageAward2 != null)
                    {
                        imageAward2.URL = "NetImages/GameRes/MU2ImagesNew/CastleWarUI/" + datas[i].Picture;
                    }
                }
                else if (i == 3)
                {
                    foreach (var expData in ConfigVO<GleeFeastExpAwardVO>.Instance.GetData())
                    {
                        if (expData.Value.type == 3)
                            if (Global.Data.roleData.Level >= expData.Value.minlvl)
                                if (Global.Data.roleData.Level <= expData.Value.maxlvl)
                                {
                                    ExplabelAward3.text = expData.Value.exp.ToString();
                                    break;
                                }
                    }
                    ZhanLabelAward3.text = datas[i].ZhanGongAward.ToString();
                    labelLevel3.text = datas[i].SumNum.ToString() + TMLocalization.Get("STR_RENCI5018");
                    if (imageAward3 != null)
                    {
                        imageAward3.URL = "NetImages/GameRes/MU2ImagesNew/CastleWarUI/" + datas[i].Picture;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Runs only while IsOpening is true. num carries the remainder past each whole second, so
    /// frames of 0.3 seconds tick once after four frames, at 1.2 seconds, and keep 0.2.
    /// </summary>
    public override void Update(float deltaTime)
    {
        if (IsOpening)
        {
            num += deltaTime;
            if (num >= 1)
            {
                num -= 1;
                // When the count reaches 0, the button is hidden and reset to the host state, and
                // the countdown stops.
                if (lastTime > 0)
                {
                    lastTime--;
                    Time_Label = UIHelper.FormatSecs1(lastTime, "-");
                }
                else
                {
                    // Hiding the button also resets it to the apply state with no icon, so the
                    // layout is clean when server data next shows it.
                    m_CastleWarEatBtnGet.gameObject.SetActive(false);
                    m_CastleWarEatBtnGet.Text = TMLocalization.Get("STR_JUBAN194");
                    m_CastleWarEatBtnGet.transform.Find("CastleWarEatIcon").gameObject.SetActive(false);
                    m_CastleWarEatBtnGet.Label.transform.localPosition = new Vector3(0, 0, 0);
                    GetAwardBtnState = 1;
                    IsOpening = false;
                }
            }

            // The periodic refresh runs only while the countdown is active; its reply re-enters
            // ShowPanelInfoByServerData.
            timeTmp += deltaTime;
            if (timeTmp >= 300)
            {
                timeTmp -= 300;
                GameInstance.Game.GetYanHuiInfo();
            }
        }
    }

    /// <summary>
    /// Write-only helper that puts the color code prefix and the localized suffix around the
    /// formatted remaining time.
    /// </summary>
    private string Time_Label
    {
        set
        {
            m_CastleWarEatGetTime.text = "[7AE47A]" + value + TMLocalization.Get("STR_YIHOUKEYILINGQU5019");
        }
    }
}
