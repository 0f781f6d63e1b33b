/*
 * Shows the end-of-battle result screen for a territory fight: a ranked list of players, the local
 * player's rank and kill counts, a title naming the winning union and territory, and a win or loss
 * banner. SetData fills the screen from a KFLDJieSuanData, and testCode builds sample data to
 * drive it. A ten-second countdown starts when loading finishes and closes the window on its own,
 * first running the optional actLeave callback, as the leave button also does. Opening blurs the
 * scene background and disables the joystick; Close undoes both, restores camera control and may
 * restart auto-fighting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;


public class ShenYuanZhengBaResultLogic : TMUIBase
{
    public ShenYuanZhengBaResultLogic()
    {

    }

    /// <summary>
    /// Names of the child objects looked up in the loaded prefab.
    /// </summary>
    private const string CommonReward = "CommonReward";
    private const string RankItem = "RankItem";
    private const string MoneyItem = "MoneyItem";
    private const string RankGrid = "RankGrid";
    private const string MoneyGrid = "MoneyGrid";
    private const string GoodGrid = "GoodGrid";
    private const string CopyButton1 = "CopyButton1";
    private const string shengli1 = "shengli1";
    private const string shibai1 = "shibai1";
    private const string JieShuCenter = "JieShuCenter";//平局
    private const string Background = "Background";
    private const string TimeDownValue = "TimeDownValue";
    protected const string n_MyRank = "MyRank";
    protected const string n_MyKill = "MyKill";
    protected const string n_Title = "Title";

    protected const string n_BtnShare = "BtnShare";

    /// <summary>
    /// Template rows; SetData clones goRankItemPrefab once per rank entry.
    /// </summary>
    private GameObject goRankItemPrefab;
    private GameObject goMoneyItemPrefab;

    //胜利失败
    private GameObject goWin;
    private GameObject goLost;
    private GameObject GoPing;
    private UIGrid gridRank;
    private UIGrid gridMoney;
    private UIGrid gridGood;
    private TMButton butLeave;
    private TMButton m_BtnShare;

    private UITexture m_Background;

    private UILabel m_TimeDownValue;


    protected UILabel m_MyRank;
    protected UILabel m_MyKill;
    protected UILabel m_Title;

    /// <summary>
    /// Runs before closing, both from the leave button and from the automatic countdown. Close
    /// resets it to null, so it must be set again after each opening.
    /// </summary>
    public System.Action actLeave = null;

    /// <summary>
    /// Set from Time.realtimeSinceStartup, so the countdown ignores game time scaling.
    /// </summary>
    private float EndTime = 0.0f;//停止时间
    private bool timeIsStop = false;//是否停止倒计时

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Parent;
    }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_ResultUI;
    }

    /// <summary>
    /// The share button opens the share panel and registers a callback that, when the panel closes,
    /// hides the UI scene, shows the main UI again and runs an NPC script. The panel gets
    /// ShareType_MengZhan data only if it is open right after the call. The background is blurred
    /// unless the current scene class is one of the listed ones, and the joystick is disabled until
    /// Close.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        m_Background = GetUITexture(Background);
        goRankItemPrefab = GetGameObject(RankItem);
        goMoneyItemPrefab = GetGameObject(MoneyItem);
        goWin = GetGameObject(shengli1);
        goLost = GetGameObject(shibai1);
        GoPing = GetGameObject(JieShuCenter);
        m_TimeDownValue = GetLabel(TimeDownValue);
        m_MyRank = GetLabel(n_MyRank);
        m_MyKill = GetLabel(n_MyKill);
        m_Title = GetLabel(n_Title);
        gridRank = GetGrid(RankGrid);
        gridMoney = GetGrid(MoneyGrid);
        gridGood = GetGrid(GoodGrid);
        m_BtnShare = GetTMButton(n_BtnShare);
        m_BtnShare.MouseLeftButtonUp = (GameObject s) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SharePanel, true, false, true, true);
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindow_SharePanel, () => {
                UISceneManager.Instance.HideUIScene();
                if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                {
                    GameUIFrameLogic.GetInstance().m_MainUILogic.SetVisibleState(true);
                }
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            });
            SharePanelUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel) as SharePanelUILogic;
            if (instance != null && instance.isOpen())
            {
                instance.InitData(ShareType.ShareType_MengZhan, 1);
            }
        };
        butLeave = GetTMButton(CopyButton1);
        butLeave.MouseLeftButtonUp = (GameObject s) =>
        {
            if (actLeave != null)
            {
                actLeave();
            }
            Close();
        };
        SceneUIClasses CurrentSceneClass = Global.GetMapSceneUIClass(-1);
        if ((bool)m_Background && CurrentSceneClass != SceneUIClasses.JingJiChang &&
                                  CurrentSceneClass != SceneUIClasses.NormalCopy &&
                                  CurrentSceneClass != SceneUIClasses.PKKing &&
                                  CurrentSceneClass != SceneUIClasses.JinBiFuBen &&
                                  CurrentSceneClass != SceneUIClasses.JingYanFuBen)
        {
            m_Background.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
        }

        JoystickLogic.SetJoyStickState(false);

        NetAtlasManagerEx.SetMeshTextureInChildren(goWin.gameObject, "Text", "_MainTex");
        NetAtlasManagerEx.SetMeshTextureInChildren(goWin.gameObject, "Text_scale", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(goWin.gameObject, "Text_glow", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(goLost.gameObject, "Text", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(GoPing.gameObject, "Text", "_MainTex");
        NetAtlasManagerEx.SetMeshTextureInChildren(GoPing.gameObject, "Text_scale", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(GoPing.gameObject, "Text_glow", "_MainTex", false);
    }

    /// <summary>
    /// Opens the window if needed and feeds it made-up data: ten rows ranked 1 to 10, with the
    /// sixth row carrying the local role id, plus a win, rank 2, 10 kills, 5 deaths and goods
    /// parsed from a fixed list. The data is applied only if the window is open after the open
    /// call.
    /// </summary>
    public static void testCode()
    {
        E_UIWindows_Type t = E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_ResultUI;
        ShenYuanZhengBaResultLogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(t) as ShenYuanZhengBaResultLogic;
        if (instance != null)
        {
            if (instance.isOpen() == false)
            {
                DalbeNo.UI(t, true, true, true, true);
            }

            if (instance.isOpen())
            {
                KFLDJieSuanData data = new KFLDJieSuanData();
                List<KFLDJieSuanRankItem> items = new List<KFLDJieSuanRankItem>();
                for (int i = 0; i < 10; i++)
                {
                    KFLDJieSuanRankItem item = new KFLDJieSuanRankItem();
                    item.Rank = i + 1;
                    item.RoleName = "xx"+i;
                    item.BHName = TMLocalization.Get("STR_ZHANMENG172")+i;
                    item.KillNum = i;
                    item.KilledNum = i;
                    item.ServerID = Global.Data.ServerData.LastServer.nServerID;
                    if (i == 5)
                    {
                        item.RoleID = Global.Data.RoleID;
                    }
                    items.Add(item);
                }
                data.JieSuanRank = items;
                data.Win = 1;
                data.ServerID = Global.Data.ServerData.LastServer.nServerID;
                data.WinBangHuiName = TMLocalization.Get("STR_XIAOAGEMENG548");
                data.Rank = 2;
                data.KillNum = 10;
                data.KilledNum =5;
                data.AddBangGong = 55;
                data.AddBindZuan = 66;
                data.AddGoods = UIHelper.ParseRewardGoodsList("7005,10|4169,20",0,int.MaxValue);
                data.LingDiId = 1;
                instance.SetData(data);
            }
        }
    }

    public void SetData(KFLDJieSuanData data)
    {
        if (data == null)
        {
            return;
        }

        // Each row's Rank is overwritten with its list position plus one, so the order of
        // JieSuanRank sets the shown ranks. Each row clones the template under the rank grid and
        // activates it.
        for (int i = 0; i < data.JieSuanRank.Count; i++)
        {
            data.JieSuanRank[i].Rank= i+1;
            GameObject go = NGUITools.AddChild(gridRank.gameObject, goRankItemPrefab);
            go.SetActive(true);
            updateRankItemInfor(go, data.JieSuanRank[i]);
        }

        // The player's own rank and kills/deaths come from the summary fields, not from the rows.
        m_MyRank.text = data.Rank.ToString();
        m_MyKill.text = string.Format("{0}/{1}", data.KillNum, data.KilledNum);//玩家参与击杀数 玩家参与被击杀数

        if (m_Title != null)
        {
            // The title puts the winner's server name in brackets before the winning union name,
            // and uses empty text for the territory name when it has no config row.
            string serverName = string.Format("[{0}]{1}", Global.GetServerName(data.ServerID), data.WinBangHuiName);
            string lingDiName = null;
            ShenYuanZhengBaVO vo = ShenYuanZhengBaVO.GetDataByID(data.LingDiId);
            if (vo != null)
            {
                lingDiName = vo.NameTextShow;
            }
            else
            {
                lingDiName = string.Empty;
            }
            m_Title.text = string.Format(TMLocalization.Get("STR_GONGXIZHANMENGCHENGGONG549"), serverName, lingDiName);
        }
        //胜利
        if (data.Win == 1)
        {
            // On a win, the Text mesh under the win banner is hidden before the banner is shown.
            MeshRenderer Mr = NetAtlasManagerEx.GetNGUIComponent<MeshRenderer>("Text", goWin.gameObject);
            Mr.gameObject.SetActive(false);
            goWin.SetActive(true);
        }
        //失败
        else if (data.Win == 0)
        {
            // Win 0 shows the loss banner and hides the share button; any other value shows
            // neither banner.
            NetAtlasManagerEx.SetMeshTextureInChildren(goLost.gameObject, "Text", "_MainTex", false);
            goLost.SetActive(true);
            m_BtnShare.gameObject.SetActive(false);
        }
        // The same sound plays whatever the outcome.
        TMAudio.TMAudioManager.Instance.PlaySound("MOTION_Interface_Battlewin");
    }

    /// <summary>
    /// Ranks 1 to 3 show a sprite named from the rank (rank 2 gives PaiMing_02) and hide the number
    /// label; higher ranks show the number as text. The local player's row turns on BgSel and uses
    /// the UIConst.NewUI_C colour for its labels; other rows are white.
    /// </summary>
    private void updateRankItemInfor(GameObject goItem, KFLDJieSuanRankItem data)
    {
        if (goItem == null || data == null)
        {
            return;
        }
        bool isPlayerRank = (data.RoleID == Global.Data.roleData.RoleID);
        GameObject bgSel = GetGameObject("BgSel", goItem);
        bgSel.SetActive(isPlayerRank);
        UILabel numberLabel = GetLabel("MingCiLabel", goItem);
        UISprite numberImg = GetSprite("MingCiSprite", goItem);
        if (data.Rank <= 3)
        {
            numberImg.gameObject.SetActive(true);
            numberImg.spriteName = string.Format("PaiMing_0{0}", data.Rank);
            numberLabel.gameObject.SetActive(false);
        }
        else
        {
            numberImg.gameObject.SetActive(false);
            numberLabel.gameObject.SetActive(true);
            numberLabel.text = data.Rank.ToString();
        }
        UILabel nameLabel = GetLabel("NameLabel", goItem);
        // The name and union columns both start with the row's server name in brackets.
        nameLabel.text = string.Format("[{0}]{1}", Global.GetServerName(data.ServerID), data.RoleName);

        UILabel zhanmengLabel = GetLabel("ZhanMengLabel", goItem);
        zhanmengLabel.text = string.Format("[{0}]{1}", Global.GetServerName(data.ServerID), data.BHName);

        UILabel killsize = GetLabel("killsize", goItem);
        killsize.text = Convert.ToString(data.KillNum);

        UILabel die = GetLabel("die", goItem);
        die.text = Convert.ToString(data.KilledNum);

        UILabel xiexian = GetLabel("xiexian", goItem);

        GameObject bgBlue = GetGameObject("BgBlue", goItem);
        GameObject bgRed = GetGameObject("BgRed", goItem);

        Color col;
        if (isPlayerRank)
        {
            col = NGUIText.ParseColor(UIConst.NewUI_C);
        }
        else
        {
            col = Color.white;
        }
        numberLabel.color = col;
        nameLabel.color = col;
        zhanmengLabel.color = col;
        killsize.color = col;
        die.color = col;
        xiexian.color = col;
    }

    /// <summary>
    /// Starts the auto-close countdown ten real-time seconds from when the prefab finishes loading.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        timeIsStop = false;
        EndTime = Time.realtimeSinceStartup + 10;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ShenYuanZhengBaResultUI_PATH);
        OpenForm();
    }

    /// <summary>
    /// The remaining time is recomputed each frame from EndTime: EndTime 110.0 at realtime 102.7
    /// leaves 7.3, shown as 7. At zero, the leave callback runs, the window closes and timeIsStop
    /// blocks further work. Close also clears m_TimeDownValue, so the label is skipped on that
    /// frame.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (timeIsStop)
        {
            return;
        }
        float time = EndTime - Time.realtimeSinceStartup;
        if (time <= 0)
        {
            time = 0;
            if (actLeave != null)
            {
                actLeave();
            }
            Close();
            timeIsStop = true;
        }
        if (m_TimeDownValue != null)
        {
            m_TimeDownValue.text = TMTools.GetString(
                new object[]{
                "[98aec3]（[-]",
                "[f94f4f]",
                (int)time,
                "[-]",
                TMLocalization.Get("STR_HOUZIDONGGUANBI5644")});

            // Multi-language builds replace the coloured markup text with one localized format
            // string.
            if (Context.IsMultiLanguage)
            {
                m_TimeDownValue.text = string.Format(TMLocalization.Get("STR_HOUZIDONGGUANBI79"), (int)time);
            }
        }

    }

    public override void Close()
    {
        // The blurred background is released only when a texture is set and the scene class is
        // outside this list.
        SceneUIClasses CurrentSceneClass = Global.GetMapSceneUIClass(-1);

        if ((bool)m_Background && m_Background.mainTexture && CurrentSceneClass != SceneUIClasses.JingJiChang &&
                                                               CurrentSceneClass != SceneUIClasses.Challenge &&
                                                               CurrentSceneClass != SceneUIClasses.Challenge_KF &&
                                                               CurrentSceneClass != SceneUIClasses.NormalCopy &&
                                                               CurrentSceneClass != SceneUIClasses.PKKing &&
                                                               CurrentSceneClass != SceneUIClasses.JinBiFuBen &&
                                                               CurrentSceneClass != SceneUIClasses.JingYanFuBen)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Background.mainTexture as RenderTexture);
            m_Background.mainTexture = null;
        }

        // Lifts the joystick lock set in InitializeComponent.
        JoystickLogic.SetJoyStickState(true);

        GodLikeUILogic godLikeUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
        // Close is called here only when the GodLike window is open.
        if (godLikeUILogic != null&& godLikeUILogic.isOpen())
        {
            godLikeUILogic.Close();
        }

        SystemHelpPart.HideMask();
        // Looks up the scene camera object by name and re-enables camera control if it has a
        // PlayerCamera.
        GameObject m_pSceneCameraObj = GameObject.Find("scene");
        if (m_pSceneCameraObj && null != m_pSceneCameraObj.GetComponent<PlayerCamera>())
            m_pSceneCameraObj.GetComponent<PlayerCamera>().IsStopCameraCtrl = false;

        // In normal and task copies, auto-fighting is started again if it is not already running.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.NormalCopy || Global.GetMapSceneUIClass(-1) == SceneUIClasses.TaskCopy)
        {
            if (Global.IsAutoFighting() == false)
            {
                Global.Data.GameScene.StartAutoFight(-1);
            }
        }

        // References are dropped after base.Close; Open reloads the prefab, and
        // InitializeComponent fetches them again.
        base.Close();

        goRankItemPrefab = null;
        goMoneyItemPrefab = null;

        goWin = null;
        goLost = null;
        GoPing = null;
        gridRank = null;
        butLeave = null;

        m_Background = null;

        m_TimeDownValue = null;

        gridGood = null;
        gridMoney = null;

        actLeave = null;
        // Keeps Update from counting down until OnUILoadFinish resets it.
        timeIsStop = true;
    }
}
