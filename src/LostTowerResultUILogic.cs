/*
 * Shows a post-run result window with a ranking table, the player's own gold, experience and goods
 * rewards, and a button that either leaves or requests the next floor. InitializeComponent binds
 * the widgets and may set a blurred scene background. OnUILoadFinish starts a ten-second deadline,
 * builds the actLeave callback and loads the map's FuBenVO. SetData fills the rows and rewards and
 * decides mCanLeave. Update counts down and fires actLeave at zero, while Close releases the
 * background, restores joystick, camera and auto-fight, and clears the fields.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LostTowerResultUILogic : TMUIBase
{
    /// <summary>
    /// Each n_ constant is the child name passed to the matching GetX lookup in
    /// InitializeComponent, so renaming a prefab node means changing its constant.
    /// </summary>
    protected const string n_CopyButton1 = "CopyButton1";

    protected const string n_BackBgSprite = "BackBgSprite";

    protected const string n_TimeDownValue = "TimeDownValue";

    protected const string n_MyOpen = "MyOpen";

    protected const string n_MyKill = "MyKill";

    protected const string n_TimeName = "TimeName";

    protected const string n_ShiBaiLabel = "ShiBaiLabel";

    protected const string n_MyGold = "MyGold";

    protected const string n_MyExp = "MyExp";

    protected const string n_Label01 = "Label01";

    protected const string n_Label02 = "Label02";

    protected const string n_ResultLabel = "ResultLabel";

    protected const string n_Background = "Background";

    protected const string n_ResultTexture = "ResultTexture";

    protected const string n_shengli1 = "shengli1";

    protected const string n_TimeDown = "TimeDown";

    protected const string n_PingJiaItem = "PingJiaItem";

    protected const string n_JieShuCenter = "JieShuCenter";

    protected const string n_shibai1 = "shibai1";

    protected const string n_RankItem = "RankItem";

    protected const string n_RightUI = "RightUI";

    protected const string n_AwardTable = "AwardTable";

    protected const string n_RankGrid = "RankGrid";

    protected TMButton m_CopyButton1;

    protected UISprite m_BackBgSprite;

    protected UILabel m_TimeDownValue;

    protected UILabel m_MyOpen;

    protected UILabel m_MyKill;

    protected UILabel m_TimeName;

    protected UILabel m_ShiBaiLabel;

    protected UILabel m_MyGold;

    protected UILabel m_MyExp;

    protected UILabel m_Label01;

    protected UILabel m_Label02;

    protected UILabel m_ResultLabel;

    protected UITexture m_Background;

    protected UITexture m_ResultTexture;

    protected GameObject m_shengli1;

    protected GameObject m_TimeDown;

    protected GameObject m_PingJiaItem;

    protected GameObject m_JieShuCenter;

    protected GameObject m_shibai1;

    protected GameObject m_RankItem;

    protected GameObject m_RightUI;

    protected UIGrid m_AwardTable;

    protected UIGrid m_RankGrid;

    /// <summary>
    /// Run by the button and by the countdown. OnUILoadFinish assigns it and Close sets it back to
    /// null, so each caller checks for null first.
    /// </summary>
    public Action actLeave;

    /// <summary>
    /// Deadline in Time.realtimeSinceStartup seconds, so the countdown keeps running even when
    /// Time.timeScale is changed.
    /// </summary>
    private float EndTime;

    /// <summary>
    /// When true, Update skips the countdown. Close sets it, so a closed window never fires
    /// actLeave again.
    /// </summary>
    private bool timeIsStop;

    private Server.Data.ActivityJieSuanData mActivityJieSuanData;

    /// <summary>
    /// Only assigned in OnUILoadFinish. If SetData runs while it is still null, the result label is
    /// left alone and mCanLeave depends only on the win flag.
    /// </summary>
    private FuBenVO mfubenVO;

    /// <summary>
    /// False means the run was won and the config does not mark a negative DownCopyID, so the
    /// button asks for the next floor instead of leaving.
    /// </summary>
    private bool mCanLeave;

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Parent;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LostTowerJieSuan;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        m_CopyButton1 = GetTMButton(n_CopyButton1);
        m_BackBgSprite = GetSprite(n_BackBgSprite);
        m_TimeDownValue = GetLabel(n_TimeDownValue);
        m_MyOpen = GetLabel(n_MyOpen);
        m_MyKill = GetLabel(n_MyKill);
        m_TimeName = GetLabel(n_TimeName);
        m_ShiBaiLabel = GetLabel(n_ShiBaiLabel);
        m_MyGold = GetLabel(n_MyGold);
        m_MyExp = GetLabel(n_MyExp);
        m_Label01 = GetLabel(n_Label01);
        m_Label02 = GetLabel(n_Label02);
        m_ResultLabel = GetLabel(n_ResultLabel);
        m_Background = GetUITexture(n_Background);
        m_ResultTexture = GetUITexture(n_ResultTexture);
        m_shengli1 = GetGameObject(n_shengli1);
        m_TimeDown = GetGameObject(n_TimeDown);
        m_PingJiaItem = GetGameObject(n_PingJiaItem);
        m_JieShuCenter = GetGameObject(n_JieShuCenter);
        m_shibai1 = GetGameObject(n_shibai1);
        m_RankItem = GetGameObject(n_RankItem);
        m_RightUI = GetGameObject(n_RightUI);
        m_AwardTable = GetGrid(n_AwardTable);
        m_RankGrid = GetGrid(n_RankGrid);

        m_CopyButton1.MouseLeftButtonUp = OnCopyButton1Click;

        SceneUIClasses _enSceneUIClass = Global.GetMapSceneUIClass(-1);
        if (m_Background && _enSceneUIClass != SceneUIClasses.JingJiChang && _enSceneUIClass != SceneUIClasses.Challenge &&
            _enSceneUIClass != SceneUIClasses.Challenge_KF && _enSceneUIClass != SceneUIClasses.NormalCopy &&
           _enSceneUIClass != SceneUIClasses.PKKing && _enSceneUIClass != SceneUIClasses.JinBiFuBen &&
           _enSceneUIClass != SceneUIClasses.JingYanFuBen)
        {
            m_Background.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
        }

        JoystickLogic.SetJoyStickState(false);

        NetAtlasManagerEx.SetMeshTextureInChildren(m_JieShuCenter.gameObject, "Text", "_MainTex");
        NetAtlasManagerEx.SetMeshTextureInChildren(m_JieShuCenter.gameObject, "Text_scale", "_MainTex");
        NetAtlasManagerEx.SetMeshTextureInChildren(m_JieShuCenter.gameObject, "Text_glow", "_MainTex");
    }

    /// <summary>
    /// Moves the button to a fixed local position.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_CopyButton1.transform.localPosition = new Vector3(230, -342, 0);

    }

    void OnCopyButton1Click(GameObject go)
    {
        if(actLeave!=null)
        {
            actLeave();
        }
        // Close runs here even though actLeave also closes, so the window shuts when actLeave is
        // null.
        Close();
    }

    public void SetData(Server.Data.ActivityJieSuanData data)
    {
        if (data == null) return;
        mActivityJieSuanData = data;

        int iter = 0;
        // Each rank entry clones the hidden m_RankItem template under m_RankGrid. Nothing clears
        // old rows first, so a second SetData call appends more.
        for (iter = 0; iter < data.RankList.Count; ++iter)
        {
            GameObject goItem = NGUITools.AddChild(m_RankGrid.gameObject, m_RankItem);
            goItem.SetActive(true);
            updateRankItemInfor(goItem, data.RankList[iter]);
        }

        // The gold and exp rows hide independently when their value is zero or less, and their
        // shared container hides only when both are. For example, gold 0 and exp 150 hides gold,
        // shows "150" and keeps the container visible.
        if (data.IMyAwardParam3 <= 0)
            m_MyGold.transform.parent.gameObject.SetActive(false);
        else
        {
            m_MyGold.transform.parent.gameObject.SetActive(true);
            m_MyGold.text = data.IMyAwardParam3.ToString();
        }

        if (data.IMyAwardParam2 <= 0)
            m_MyExp.transform.parent.gameObject.SetActive(false);
        else
        {
            m_MyExp.transform.parent.gameObject.SetActive(true);
            m_MyExp.text = data.IMyAwardParam2.ToString();
        }

        if (data.IMyAwardParam3 <= 0 && data.IMyAwardParam2 <= 0)
            m_MyExp.transform.parent.parent.gameObject.SetActive(false);
        else
            m_MyExp.transform.parent.parent.gameObject.SetActive(true);
        // The double is cast to int, which truncates, so 3.9 shows as "3".
        m_MyOpen.text = ((int)data.MyRankData.DParam02).ToString();

        List<Server.Data.GoodsData> tmpGoodsList = UIHelper.ParseRewardGoodsList(
            data.SMyAwardParam1,
            0,
            int.MaxValue);
        // A null or empty parsed list hides the whole award block rather than leaving an empty
        // grid. Reposition lays out the icons after they are parented.
        if (tmpGoodsList != null && tmpGoodsList.Count > 0)
        {
            m_AwardTable.transform.parent.gameObject.SetActive(true);
            for (int i = 0; i < tmpGoodsList.Count; i++)
            {
                GoodsIcon tmpIcon = GetGoodsIcon();

                tmpIcon.SetPartent(m_AwardTable.transform);
                tmpIcon.goodsData = tmpGoodsList[i];
            }
            m_AwardTable.Reposition();
        }
        else
        {
            m_AwardTable.transform.parent.gameObject.SetActive(false);
        }

        // Any DParam01 of 1 or more counts as a win.
        var bWin = data.MyRankData.DParam01 >= 1;
        if (mfubenVO != null)
        {
            // A DownCopyID above zero shows a win or loss text with the texture visible. Zero or
            // below hides the texture and leaves the label unchanged.
            if (mfubenVO.DownCopyID > 0)
            {
                if (bWin)
                {
                    m_ResultLabel.text = TMLocalization.Get("STR_HUODEJINRUXIAYI5323");
                }
                else
                {
                    m_ResultLabel.text = TMLocalization.Get("STR_WEIHUODEJINRUXIA5324");
                }
                m_ResultTexture.alpha = 1;
            }
            else
                m_ResultTexture.alpha = 0;
        }

        // Examples: a loss always leaves; a win with DownCopyID -1 leaves; a win with DownCopyID 0
        // or 5 shows the next-floor text.
        mCanLeave = (mfubenVO != null && mfubenVO.DownCopyID < 0) || !bWin;
        if (mCanLeave)
        {
            m_CopyButton1.Label.text = TMLocalization.Get("STR_LIKAI86");
        }
        else
        {
            m_CopyButton1.Label.text = TMLocalization.Get("STR_QIANWANGXIAYICENG5325");
        }

        TMAudio.TMAudioManager.Instance.PlaySound("MOTION_Interface_Battlewin");
        
    }

    private void updateRankItemInfor(GameObject goItem, Server.Data.ActivityJieSuanRoleData data)
    {
        if (goItem == null || data == null) return;
        // True only for the row whose RoleID equals the local role's ID. It drives both the
        // highlight and the text colour.
        bool idNotZero = data.RoleID == Global.Data.roleData.RoleID;
        GameObject bgSel = GetGameObject("BgSel", goItem);
        bgSel.SetActive(idNotZero);

        UILabel mingci = GetLabel("MingCiLabel", goItem);
        UISprite mingC = GetSprite("MingCiSprite", goItem);
        // Ranks of 3 or less, including zero or negatives, use a sprite named from the rank, so
        // rank 2 gives "PaiMing_02". Higher ranks show the number in the label instead.
        if (data.Rank <= 3)
        {
            mingC.gameObject.SetActive(true);
            mingC.spriteName = string.Format("PaiMing_0{0}", data.Rank);
            mingci.gameObject.SetActive(false);
        }
        else
        {
            mingC.gameObject.SetActive(false);
            mingci.gameObject.SetActive(true);
            mingci.text = data.Rank.ToString();
        }

        UILabel nameLabel = GetLabel("NameLabel", goItem);
        nameLabel.text = Convert.ToString(data.RoleName);

        UILabel zhanmengLabel = GetLabel("ZhanMengLabel", goItem);
        zhanmengLabel.text = data.BangHuiName;

        UILabel killsize = GetLabel("killsize", goItem);
        killsize.text = Convert.ToString(data.IParam01);

        UILabel died = GetLabel("die", goItem);
        died.text = Convert.ToString(data.IParam02);

        UILabel DParam02 = GetLabel("baoxiang", goItem);
        // The double is truncated to int before display.
        DParam02.text = Convert.ToString((int)data.DParam02);

        UILabel xiexian = GetLabel("xiexian", goItem);

        // The same colour goes to every text field, including "xiexian", whose text this method
        // never sets.
        Color color;
        if (idNotZero)
        {
            color = NGUIText.ParseColor(UIConst.NewUI_C);
        }
        else
            color = Color.white;
        mingci.color = color;
        nameLabel.color = color;
        zhanmengLabel.color = color;
        killsize.color = color;
        died.color = color;
        DParam02.color = color;
        xiexian.color = color;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        timeIsStop = false;
        // The countdown starts here, not in SetData, so it always counts from ten seconds after
        // the UI finishes loading.
        EndTime = Time.realtimeSinceStartup + 10;
        actLeave = () =>
        {
            // When the player cannot leave, the role ID and LostTowerInfoUILogic.FuBenID are sent
            // as "roleId:fubenId". Otherwise an NPC script call with fixed arguments is made.
            // Either way the window closes.
            if(!mCanLeave)
            {
                SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_LOST_TOWER_ENTER_NEXT_FLOOR,
                    string.Format("{0}:{1}", Global.Data.roleData.RoleID,
                    LostTowerInfoUILogic.FuBenID)
                    );
            }
            else
            {
                AldaRix.GameEngine.Network.GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            }
            Close();
        };
        // The config is looked up by the current map code, so SetData needs this to have run for
        // its DownCopyID logic.
        mfubenVO = ConfigVO<FuBenVO>.Instance.GetData(Global.Data.roleData.MapCode);
    }

    public override void Open()
    {
        base.m_bIsFullScreenUI = false;
        // Reopening closes the current instance first, so it releases its background and resets
        // its state before loading again.
        if (isOpen()) Close();
        base.Open();

        LoadUIByPath(UIConst.UI_ACTIVITY_LOSTTOWER_RESULT_PATH);
        OpenForm();

        m_JieShuCenter.gameObject.SetActive(true);
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (timeIsStop)
            return;
        // The remaining time is clamped to 0 and the display truncates it, so 9.7 seconds shows as
        // 9.
        var deltaTime1 = EndTime - Time.realtimeSinceStartup;
        if (deltaTime1 <= 0)
        {
            deltaTime1 = 0;
            if (actLeave != null)
            {
                // actLeave runs before Close because Close sets it to null.
                actLeave();
            }
            Close();
            timeIsStop = true;
        }

        if (m_TimeDownValue != null)
        {
            // The text is built from NGUI colour-tagged fragments. In multi-language mode it is
            // overwritten by a single localized format string that takes the same truncated
            // seconds.
            m_TimeDownValue.text = TMTools.GetString(new object[] {
                "[98aec3]（[-]", "[f94f4f]",
               (int)deltaTime1,
               "[-]", TMLocalization.Get("STR_HOUZIDONG5326"),
               !mCanLeave ? TMLocalization.Get("STR_QIANWANGXIAYICENG5328") : TMLocalization.Get("STR_LIKAI5327") });

            if (Context.IsMultiLanguage)
                m_TimeDownValue.text = string.Format(
                    !mCanLeave ? TMLocalization.Get("STR_HOUZIDONQIANWANGXIA83") : TMLocalization.Get("STR_HOUZIDONLIKAI82"),
                    (int)deltaTime1);
        }
    }

    public override void Close()
    {
        SceneUIClasses _enSceneUIClass = Global.GetMapSceneUIClass(-1);
        // The texture is only released when it is non-null and the scene class is outside the list
        // used in InitializeComponent, and it is then cleared so it is not released twice.
        if (m_Background && m_Background.mainTexture &&
            _enSceneUIClass != SceneUIClasses.JingJiChang && _enSceneUIClass != SceneUIClasses.Challenge &&
            _enSceneUIClass != SceneUIClasses.Challenge_KF && _enSceneUIClass != SceneUIClasses.NormalCopy &&
           _enSceneUIClass != SceneUIClasses.PKKing && _enSceneUIClass != SceneUIClasses.JinBiFuBen &&
           _enSceneUIClass != SceneUIClasses.JingYanFuBen)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Background.mainTexture as RenderTexture);
            m_Background.mainTexture = null;
        }

        // This undoes the joystick disable from InitializeComponent.
        JoystickLogic.SetJoyStickState(true);

        var _GodLikeUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
        if (_GodLikeUILogic != null)
        {
            // This closes the GodLike window only when isOpen reports true.
            if (_GodLikeUILogic.isOpen())
            {
                _GodLikeUILogic.Close();
            }
        }

        SystemHelpPart.HideMask();

        var _goSceneMsg = GameObject.Find("scene");
        if (_goSceneMsg)
        {
            if (null != _goSceneMsg.GetComponent<PlayerCamera>())
            {
                // The camera is looked up on the GameObject named "scene" and control is handed
                // back only if a PlayerCamera is found.
                _goSceneMsg.GetComponent<PlayerCamera>().IsStopCameraCtrl = false;
            }
        }

        // In NormalCopy and TaskCopy maps, auto-fight restarts unless it is already running.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.NormalCopy
            || Global.GetMapSceneUIClass(-1) == SceneUIClasses.TaskCopy
            )
        {
            if (!Global.IsAutoFighting())
            {
                Global.Data.GameScene.StartAutoFight(-1);//启动自动战斗
            }
        }

        base.Close();

        // These are cleared after base.Close, so a late Update finds a null label, a null callback
        // and timeIsStop set.
        m_Background = null;
        m_TimeDownValue = null;
        actLeave = null;
        timeIsStop = true;
    }

}
