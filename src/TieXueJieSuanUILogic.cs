/*
 * Shows the post-battle result window for several activity map types and lets the player leave,
 * retry or share. Open loads the UI prefab, InitializeComponent binds the widgets and sets which
 * buttons are visible, and OnUILoadFinish picks the recent result data for the current map scene
 * class and hands it to ShowJieSuanPanelType11. ShowJieSuanPanelType11 fills side scores, rewards
 * and one cloned row per player, and relies on the fields that InitializeComponent assigns.
 * Leaving, retrying and the share handlers each close the window and run the same NPC script, and
 * Close releases the blurred scene background.
 */
using UnityEngine;
using System;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Share.Protocol;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Msdk;

public class TieXueJieSuanUILogic : TMUIBase
{
	/// <summary>
	/// Child object names used for widget lookups; most pair with the m_ field of the same suffix
	/// assigned in InitializeComponent.
	/// </summary>
	protected const string n_jiangliJbLb = "jiangliJbLb";

    protected const string n_binJiFenLb = "binJiFenLb";

    protected const string n_huoJiFenLb = "huoJiFenLb";

    protected const string n_getJiangLiLb = "getJiangLiLb";

    protected const string n_DuiWuItem = "DuiWuItem";

    protected const string n_BingList = "BingList";

    protected const string n_HuoList = "HuoList";

    protected const string n_zhandoushibai = "zhandoushibai";

    protected const string n_zhandoushengli = "zhandoushengli";

    private const string n_CurrencyTable = "CurrencyTable";

    protected const string n_nameLb = "nameLb";

    protected const string n_zhanMengLb = "zhanMengLb";

    protected const string n_killdeathNum = "killdeathNum";

    protected const string n_jifenLb = "jifenLb";

    protected const string n_InfoObj = "InfoObj";

    protected const string n_zhiYeIcon = "zhiYeIcon";

    protected const string n_ExitBtn = "ExitBtn";

    protected const string n_ReTryBtn = "ReTryBtn";

    protected UILabel m_jiangliJbLb;

    protected UILabel m_binJiFenLb;

    protected UILabel m_huoJiFenLb;

    protected UILabel m_getJiangLiLb;

    /// <summary>
    /// Template row that ShowJieSuanPanelType11 clones once per player with NGUITools.AddChild; the
    /// template itself is never filled with player data.
    /// </summary>
    protected GameObject m_DuiWuItem;

    /// <summary>
    /// Each list holds a UIGrid for the rows and a UIScrollView on itself; rows for the viewer's
    /// own side go into m_BingList, all others into m_HuoList.
    /// </summary>
    protected GameObject m_BingList;

    protected GameObject m_HuoList;

    protected GameObject m_zhandoushibai;

    protected GameObject m_zhandoushengli;

    private UITable m_CurrencyTable;

    protected GameObject m_Bg;

    /// <summary>
    /// These four labels first point into the template row, then are re-pointed at each cloned row
    /// while rows are filled, so after filling they refer to the last row.
    /// </summary>
    protected UILabel m_nameLb;

    protected UILabel m_zhanMengLb;

    protected UILabel m_killdeathNum;

    protected UILabel m_jifenLb;

    protected ShowNetImage m_InfoObj;

    protected ShowNetImage m_zhiYeIcon;

    /// <summary>
    /// Receives the blurred scene background in InitializeComponent; Close hands it back to
    /// UIManage and clears it.
    /// </summary>
    protected UITexture m_Background;

    protected TMButton m_ExitBtn;

    protected TMButton m_ReTryBtn;

    /// <summary>
    /// LeftImg and RightImg are the side banners for most scene classes; the QuFu pair replaces
    /// them in HuanYingSiYuan.
    /// </summary>
    protected UITexture LeftImg;

    protected UITexture RightImg;

    protected UITexture LeftQuFuImg;

    protected UITexture RightQuFuImg;

    /// <summary>
    /// Hold the textures first loaded into the chosen left and right banners, so
    /// ShowJieSuanPanelType11 can swap them when the viewer is not on side 0.
    /// </summary>
    private Texture m_binTx;

    private Texture m_huoTx;


    private Texture m_MVPTx;

    private Texture m_FirstKill;

    private Texture m_LastKill;

    /// <summary>
    /// Scroll view and grid that hold one GoodsIcon per item reward.
    /// </summary>
    private UIScrollView m_AwardScroll;

    private UIGrid m_AwardGrid;

    //- 分享
    private GameObject UIContainer;

    /// <summary>
    /// Share panel and its buttons; InitializeComponent hides the panel and ShareBtnEventInit wires
    /// the buttons.
    /// </summary>
    private GameObject SharePanel;

    private TMButton ShareWechatBtn;

    private TMButton ShareFrendBtn;

    private TMButton BtnShareQQ;

    private TMButton BtnShareZone;

    private TMButton CloseBtn;

    /// <summary>
    /// Image bytes for the Weixin share calls; while null those handlers send nothing but still
    /// close the window.
    /// </summary>
    private byte[] dataText = null;

    private UITexture SharePic;

    private GameObject LogoImg;

    /// <summary>
    /// File name appended to ShareManager.ShareImgFilePath to build the image path for both QQ
    /// shares.
    /// </summary>
    private string ShareImgName = "sharetiexue.png";

    /// <summary>
    /// Identifies which activity a retry request came from.
    /// </summary>
    public enum ActivityReTryType
    {
        //- 铁血
        None=0,
        ReTrySingleTieXue=1,
        ReTryTeamTieXue=2,
        //- 天空龙
        ReTrySingleDragon = 3,
        ReTryTeamDragon = 4,
        //- 幻影死域
        ReTryHuanYingSiYuan=5,
    }
    /// <summary>
    /// Static, so the value set by OnReTryBtnClick outlives this window instance; only
    /// OnReTryBtnClick assigns it here.
    /// </summary>
    static public ActivityReTryType ReTryType = ActivityReTryType.None;

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI;
	}

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Parent;
    }

	/// <summary>
	/// Closes an already-open instance first so the window is rebuilt from scratch, sets Unity's
	/// time scale back to 1 so the screen runs at normal speed even if gameplay time was slowed or
	/// stopped, and dismisses any current message box before loading the prefab.
	/// </summary>
	public override void Open()
	{
		m_bIsFullScreenUI = false;
		if (this.isOpen())
		{
			this.Close();
		}

		base.Open();
		Time.timeScale = 1;
		if(MsgBoxUILogic.Current!=null)
		{
			MsgBoxUILogic.Current.Close();
		}

		LoadUIByPath(UIConst.UI_TieXueJieSuanUI_PATH);

        OpenForm();
	}

	/// <summary>
	/// On a failed load the window closes and nothing is bound. Otherwise it binds every widget,
	/// shows the blurred scene background, hides both victory and defeat effects until result data
	/// arrives, and applies retry rules: in DragonBattle or when the role's MapCode is 8000 the
	/// retry button is hidden, and DragonBattle also relabels the exit button; otherwise, when the
	/// team target is 22 or 50, only the team leader keeps retry. For example, a non-leader with
	/// team target 50 outside those maps sees only exit.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			this.Close();
			return;
		}

        m_jiangliJbLb = GetLabel(n_jiangliJbLb);
        m_binJiFenLb = GetLabel(n_binJiFenLb);
        m_huoJiFenLb = GetLabel(n_huoJiFenLb);
        m_getJiangLiLb = GetLabel(n_getJiangLiLb);

        m_DuiWuItem = GetGameObject(n_DuiWuItem);
        m_BingList = GetGameObject(n_BingList);
        m_HuoList = GetGameObject(n_HuoList);
        m_zhandoushibai = GetGameObject(n_zhandoushibai);
        m_zhandoushengli = GetGameObject(n_zhandoushengli);
        m_CurrencyTable = GetTable(n_CurrencyTable);

        m_Bg = GetGameObject("Bg");

        m_Background = GetUITexture("SceneBg");
        m_Background.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
        LeftImg = GetUITexture("LeftImg");
        RightImg = GetUITexture("RightImg");
        LeftQuFuImg = GetUITexture("LeftQuFuImg");
        RightQuFuImg = GetUITexture("RightQuFuImg");
        m_nameLb = GetLabel(n_nameLb,m_DuiWuItem);
        m_zhanMengLb = GetLabel(n_zhanMengLb, m_DuiWuItem);
        m_killdeathNum = GetLabel(n_killdeathNum, m_DuiWuItem);
        m_jifenLb = GetLabel(n_jifenLb, m_DuiWuItem);
        
        NetAtlasManagerEx.SetPng(GetUITexture("Title1", m_DuiWuItem).gameObject, string.Empty, 21);
        NetAtlasManagerEx.SetPng(GetUITexture("Title2", m_DuiWuItem).gameObject, string.Empty, 21);
        NetAtlasManagerEx.SetPng(GetUITexture("Title3", m_DuiWuItem).gameObject, string.Empty, 21);
        GetUITexture("Title1", m_DuiWuItem).mainTexture = null;
        GetUITexture("Title2", m_DuiWuItem).mainTexture = null;
        GetUITexture("Title3", m_DuiWuItem).mainTexture = null;
        m_MVPTx = GetUITexture("Title1", m_DuiWuItem).mainTexture;
        m_FirstKill = GetUITexture("Title2", m_DuiWuItem).mainTexture;
        m_LastKill = GetUITexture("Title3", m_DuiWuItem).mainTexture;


        m_AwardScroll = GetUIScrollView("AwardScroll");
        m_AwardGrid = GetGrid("AwardGrid");

        //分享
        UIContainer = GetGameObject("UIContainer");
        UIContainer.SetActive(true);
        SharePanel = GetGameObject("SharePanel");
        SharePanel.SetActive(false);
        ShareWechatBtn = GetTMButton("ShareWechatBtn");
        ShareFrendBtn = GetTMButton("ShareFrendBtn");
        BtnShareQQ = GetTMButton("BtnShareQQ");
        BtnShareZone = GetTMButton("BtnShareZone");
        CloseBtn = GetTMButton("CloseBtn");
        SharePic = GetUITexture("SharePic");
        LogoImg = GetGameObject("LogoImg");

        m_ExitBtn = GetTMButton(n_ExitBtn);
        m_ReTryBtn = GetTMButton(n_ReTryBtn);
        m_ExitBtn.MouseLeftButtonUp = OnExitBtnClick;
        m_ReTryBtn.MouseLeftButtonUp = OnReTryBtnClick;

        m_zhandoushengli.gameObject.SetActive(false);
        m_zhandoushibai.gameObject.SetActive(false);

        SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
        if (mapType == SceneUIClasses.DragonBattle || Global.Data.roleData.MapCode == 8000)
        {
            m_ReTryBtn.gameObject.SetActive(false);
            if (mapType == SceneUIClasses.DragonBattle)
            {
                m_ExitBtn.Text = TMLocalization.Get("STR_GUANBIJIEMIAN5665");
            }
        }
        else if (TeamUIManager.CurTeamTarget == 22 || TeamUIManager.CurTeamTarget == 50)
        {
            if (!TeamUIManager.IsMeLeader)
            {
                m_ReTryBtn.gameObject.SetActive(false);
            }
        }

        NetAtlasManagerEx.SetMeshTextureInChildren(m_zhandoushibai, "Text","_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(m_zhandoushengli, "Text", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(m_zhandoushengli, "Text_glow", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(m_zhandoushengli, "Text_scale", "_MainTex", false);

        NetAtlasManagerEx.SetMeshTextureInChildren(GetGameObject("zhandoujiesuan"), "Text", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(GetGameObject("zhandoujiesuan"), "Text_glow", "_MainTex", false);
        NetAtlasManagerEx.SetMeshTextureInChildren(GetGameObject("zhandoujiesuan"), "Text_scale", "_MainTex", false);
        NetAtlasManagerEx.SetPng(GetUITexture("LeftImg").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/Image/JieSuan_Blue.png", 25);
        NetAtlasManagerEx.SetPng(GetUITexture("RightImg").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/Image/JieSuan_Red.png", 25);
        NetAtlasManagerEx.SetPng(GetUITexture("LeftQuFuImg").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/Image/FuWuQi2.png", 25);
        NetAtlasManagerEx.SetPng(GetUITexture("RightQuFuImg").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/Image/FuWuQi1.png", 25);
	}

    /// <summary>
    /// Outside DragonBattle it runs NPC script 1000000 with argument 10 before closing; in
    /// DragonBattle it only closes. The clicked object is not used, so ShowJieSuanPanelType11 can
    /// call this with null.
    /// </summary>
    void OnExitBtnClick(GameObject go)
    {
        SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
        if (mapType != SceneUIClasses.DragonBattle)
        {
            //- 重新进入游戏
            GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        }

        this.Close();
    }
    /// <summary>
    /// Runs the same NPC script as exit, closes, then records which activity to retry.
    /// </summary>
    void OnReTryBtnClick(GameObject go)
    {
        //- 重新进入游戏
        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
        
        this.Close();
        // The scene class is read after Close; TieXueLuJing gives ReTrySingleTieXue, DragonBattle
        // gives ReTrySingleDragon, HuanYingSiYuan gives ReTryHuanYingSiYuan, and any other class,
        // such as WangZheXiaGu, leaves ReTryType unchanged.
        SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
        if (mapType == SceneUIClasses.TieXueLuJing)
        {
            ReTryType = ActivityReTryType.ReTrySingleTieXue;
        }
        else if(mapType == SceneUIClasses.DragonBattle)
        {
            ReTryType = ActivityReTryType.ReTrySingleDragon;
        }
        else if (mapType == SceneUIClasses.HuanYingSiYuan)
        {
            ReTryType = ActivityReTryType.ReTryHuanYingSiYuan;
        }

    }
    /// <summary>
    /// When the window is open, the current map scene class picks which manager's RecentResultData
    /// is shown; since a scene has a single class, at most one of these branches runs.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
	{
		if (isOpen())
		{
            SceneUIClasses mapType = Global.GetMapSceneUIClass(-1);
            if (mapType == SceneUIClasses.WangZheXiaGu)
            {
                ShowJieSuanPanelType11(WangZheXiaGuManager.RecentResultData);
            }
            if (mapType == SceneUIClasses.TieXueLuJing)
            {
                ShowJieSuanPanelType11(TieXueLuJingManager.RecentResultData);
            }
            if (mapType == SceneUIClasses.DragonBattle)
            {
                ShowJieSuanPanelType11(DragonBattleManager.RecentResultData);
            }
            if (mapType == SceneUIClasses.HuanYingSiYuan)
            {
                GoodsIcon.GoodsFlagType goodFlagType = GoodsIcon.GoodsFlagType.None;
                // A HuanYingSiYuan result with BattleResultType 1 marks every reward icon with
                // ShouSheng and switches the reward heading text.
                if (HuanYingSiYuanManager.RecentResultData != null && HuanYingSiYuanManager.RecentResultData.BattleResultType == 1)
                    goodFlagType = GoodsIcon.GoodsFlagType.ShouSheng;
                ShowJieSuanPanelType11(HuanYingSiYuanManager.RecentResultData,goodFlagType);
            }
		}
        // Runs whether or not the window is open, so auto-fight is cancelled once the result UI
        // load finishes.
        if (Global.IsAutoFighting())
        {
            Global.Data.GameScene.CancelAutoFight(0, true);
        }
    }

    /// <summary>
    /// With null data it shows a hint and leaves through OnExitBtnClick, which also closes the
    /// window. DragonBattle always shows the zhandoujiesuan effect whatever bSucceed holds;
    /// elsewhere bSucceed 1 shows victory and any other value defeat.
    /// </summary>
    public void ShowJieSuanPanelType11(Share.Protocol.IronBloodResultData data, GoodsIcon.GoodsFlagType goodsFlag = GoodsIcon.GoodsFlagType.None)
    {
        if (data == null)
        { 
            
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JIESUANSHUJULIAOBU345"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            this.OnExitBtnClick(null);
            return;
        }

        //- 设置界面数据
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.DragonBattle)
        {
            GetGameObject("zhandoujiesuan").SetActive(true);
        }
        else if (data.bSucceed == 1)
        {
            m_zhandoushengli.gameObject.SetActive(true);
        }
        else
        {
            m_zhandoushibai.gameObject.SetActive(true);
        }
        // The banner pair is chosen by scene class, and its loaded textures are captured into
        // m_binTx and m_huoTx before any swap below.
        UITexture leftTx = null;
        UITexture rightTx = null;
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan)
        {
            m_binTx = LeftQuFuImg.mainTexture;
            m_huoTx = RightQuFuImg.mainTexture;
            LeftQuFuImg.gameObject.SetActive(true);
            RightQuFuImg.gameObject.SetActive(true);

            leftTx = LeftQuFuImg;
            rightTx = RightQuFuImg;

            LeftImg.gameObject.SetActive(false);
            RightImg.gameObject.SetActive(false);
        }
        else
        {
            m_binTx = LeftImg.mainTexture;
            m_huoTx = RightImg.mainTexture;
            LeftQuFuImg.gameObject.SetActive(false);
            RightQuFuImg.gameObject.SetActive(false);

            LeftImg.gameObject.SetActive(true);
            RightImg.gameObject.SetActive(true);

            leftTx = LeftImg;
            rightTx = RightImg;
        }

        // 取得玩家自己的战斗结果(以及阵营) 
        Share.Protocol.IronBloodResult playerData = data.GetBattleResultByRoleID(Global.Data.roleData.RoleID);
        // bIsMe is true only when the viewer's own record is found and has nPlayerSide 0; a
        // missing record or side 1 both leave it false, so the layout treats the viewer as side 1.
        bool bIsMe = false;
        if (null != playerData)
        {
            if (playerData.nPlayerSide == 0)
            {
                bIsMe = true;
            }
            else
            {
                bIsMe = false;
            }
        }

        // When bIsMe, nIceSidePoint is shown as the own-side score; otherwise nFireSidePoint is.
        // In the else branch the label colours and banner textures swap and the background turns
        // 180 degrees around Y, mirroring the layout.
        if (bIsMe)
        {
            m_binJiFenLb.text = TMLocalization.Get("STR_WOFANGJIFEN5667") + data.nIceSidePoint;
            m_huoJiFenLb.text = TMLocalization.Get("STR_DIFANGJIFEN5668") + data.nFireSidePoint;
            m_binJiFenLb.color = NGUIText.ParseColor("76AEE8");
            m_huoJiFenLb.color = NGUIText.ParseColor("F88F76");
            m_Bg.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            leftTx.mainTexture = m_binTx;
            rightTx.mainTexture  = m_huoTx;
        }
        else
        {
            m_binJiFenLb.text = TMLocalization.Get("STR_WOFANGJIFEN5667") + data.nFireSidePoint;
            m_huoJiFenLb.text = TMLocalization.Get("STR_DIFANGJIFEN5668") + data.nIceSidePoint;
            m_huoJiFenLb.color = NGUIText.ParseColor("76AEE8");
            m_binJiFenLb.color = NGUIText.ParseColor("F88F76");
            m_Bg.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            leftTx.mainTexture = m_huoTx;
            rightTx.mainTexture =m_binTx;
        }
        // Each dicGoods entry becomes one icon, with the key as GoodsID and the value as GCount;
        // the grid is repositioned and the scroll reset once, after all icons are added.
        if (null != data.dicGoods && data.dicGoods.Count > 0)
        {
            foreach (KeyValuePair<int, int> pair in data.dicGoods)
            {
                GoodsIcon icon = GetGoodsIcon(null);
                GoodsData temp = new GoodsData();
                temp.GoodsID = pair.Key;
                temp.GCount = pair.Value;
                icon.goodsData = temp;
                icon.flagType = goodsFlag;
                icon.SetPartent(m_AwardGrid.transform);
            }
            m_AwardGrid.repositionNow = true;
            m_AwardScroll.ResetPosition();
        }
        if (goodsFlag == GoodsIcon.GoodsFlagType.ShouSheng)
        {
            m_getJiangLiLb.text = TMLocalization.Get("STR_HUODESHOUSHENGJIANGLI346");
        }
        else
        {
            m_getJiangLiLb.text = TMLocalization.Get("STR_HUODEJIANGLI1075");
        }
        // A brave award of zero or less hides the currency table and shows the no-award label,
        // except in DragonBattle where that label also stays hidden.
        m_jiangliJbLb.text = data.nBraveAward.ToString();

        if (data.nBraveAward <= 0)
        {
            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.DragonBattle)
            {
                GetLabel("OutNoAward").gameObject.SetActive(false);
            }
            else
            {
                GetLabel("OutNoAward").gameObject.SetActive(true);
            }
            m_CurrencyTable.gameObject.SetActive(false);
        }
        else
        {
            GetLabel("OutNoAward").gameObject.SetActive(false);
            m_CurrencyTable.gameObject.SetActive(true);
        }
        // Experience and gold entries appear only for positive amounts; Reposition runs after the
        // toggles so the table lays out only the visible entries.
        if (data.nExpAward > 0)
        {
            GetGameObject("expobj").SetActive(true);
            GetLabel("expLb").text = data.nExpAward.ToString();
        }
        else
        {
            GetGameObject("expobj").SetActive(false);
        }
        if (data.nMoneyAward > 0)
        {
            GetGameObject("goldobj").SetActive(true);
            GetLabel("goldLb").text = data.nMoneyAward.ToString();
        }
        else
        {
            GetGameObject("goldobj").SetActive(false);
        }
        m_CurrencyTable.Reposition();

        if (null != data.pIronBloodResultList)
        {
            if (data.pIronBloodResultList.Count > 0)
            {
                int binInt = 0, huoTnt = 0;
                GameObject duiWu = null;
                bool isFirstSide = false;
                UIGrid BingGrid = m_BingList.GetComponentInChildren<UIGrid>();
                UIGrid HuoGrid = m_HuoList.GetComponentInChildren<UIGrid>();
                for (int i = 0; i < data.pIronBloodResultList.Count; i++)
                {
                    IronBloodResult temp = data.pIronBloodResultList[i];
                    // && binds tighter than ||, so this reads (bIsMe and side 0) or (not bIsMe and
                    // side 1): the viewer's own side always goes to BingGrid. For example, with
                    // bIsMe false, a side 1 player lands in BingGrid and a side 0 player in
                    // HuoGrid.
                    if (bIsMe && temp.nPlayerSide == 0 || !bIsMe && temp.nPlayerSide == 1)
                    {
                        duiWu = NGUITools.AddChild(BingGrid.gameObject, m_DuiWuItem);
                        binInt++;
                    }
                    else
                    {
                        duiWu = NGUITools.AddChild(HuoGrid.gameObject, m_DuiWuItem);
                        huoTnt++;
                    }
                    duiWu.SetActive(true);

                    // Badges fill slots Title1 to Title3 in order MVP, first attacker, last
                    // attacker, with no gaps. A player who is not MVP but is both first and last
                    // attacker gets ShouGong in Title1 and ZhongJie in Title2; unused slots keep
                    // the template's state.
                    int num = 1;

                    if (temp.bIsMVP)
                    {
                        GetUITexture("Title" + num, duiWu).gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/MU2ImagesFromAtlas/Image/mvp.png";
                        GetUITexture("Title" + num, duiWu).MakePixelPerfect();
                        GetUITexture("Title" + num, duiWu).gameObject.SetActive(true);
                        num++;
                    }

                    if (temp.bIsFirstAttacker)
                    {
                        GetUITexture("Title" + num, duiWu).gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/MU2ImagesFromAtlas/Image/ShouGong.png";
                        GetUITexture("Title" + num, duiWu).MakePixelPerfect();
                        GetUITexture("Title" + num, duiWu).gameObject.SetActive(true);
                        num++;
                    }
                    if (temp.bIsLastAttacker)
                    {
                        GetUITexture("Title" + num, duiWu).gameObject.GetComponent<ShowNetImage>().URL = "NetImages/GameRes/MU2ImagesFromAtlas/Image/ZhongJie.png";
                        GetUITexture("Title" + num, duiWu).MakePixelPerfect();
                        GetUITexture("Title" + num, duiWu).gameObject.SetActive(true);
                        num++;
                    }

                    // Zero-padding to three digits, so rank 7 becomes 007, makes the alphabetical
                    // order of row names follow rank order for ranks below 1000.
                    duiWu.name = string.Format("{0:000}", temp.nPaiMing);
                    m_nameLb = GetLabel(n_nameLb,duiWu);
                    m_zhanMengLb = GetLabel(n_zhanMengLb, duiWu);
                    m_killdeathNum = GetLabel(n_killdeathNum, duiWu);
                    m_jifenLb = GetLabel(n_jifenLb, duiWu);
                    // The viewer's own row is tinted green in every column, and isFirstSide
                    // records whether the viewer's rank is 1.
                    if (temp.nRoleID == Global.Data.roleData.RoleID)
                    {
                        m_nameLb.color = NGUIText.ParseColor("4D9150");
                        m_zhanMengLb.color = NGUIText.ParseColor("4D9150");
                        m_killdeathNum.color = NGUIText.ParseColor("4D9150");
                        m_jifenLb.color = NGUIText.ParseColor("4D9150");

                        isFirstSide = (temp.nPaiMing == 1);
                    }
                    // The head icon is set only when the row has an InfoObj image, whereas the
                    // zhiYeIcon lookup below is used without a null check.
                    var InfoObj = GetNetImage(n_InfoObj, duiWu);
                    if (InfoObj != null)
                    {
                        SetHeadIconTex(InfoObj.gameObject, Global.CalcOriginalOccupationID(temp.Occupation), temp.openid, temp.headIconURL, 80, 80);
                    }
                    this.GetNetImage(n_zhiYeIcon, duiWu).URL = TouXianUILogic.GetZhiYeTitleTextureName(temp.Occupation, temp.Level);
                    // The role name goes through TMLocalization.Get before display.
                    m_nameLb.text = TMLocalization.Get(temp.strRoleName);
                    if (string.IsNullOrEmpty(temp.strGuildName))
                    {
                        m_zhanMengLb.text = TMLocalization.Get("STR_Common_None");
                    }
                    else
                    {
                        m_zhanMengLb.text = temp.strGuildName;
                    }
                    // Shown as kills over deaths, for example 12/3.
                    m_killdeathNum.text = temp.nKilledMonsterCount + "/" + temp.nDeadCount;
                    m_jifenLb.text = temp.nSelfPoint.ToString();
                }
                BingGrid.Reposition();
                HuoGrid.Reposition();

                UIScrollView binScroll = m_BingList.GetComponent<UIScrollView>();
                // Scrolling is enabled only with more than five rows; with six rows it is turned
                // on and reset to the top, and with five or fewer it is turned off.
                if (binInt > 5)
                {
                    binScroll.enabled = true;
                    binScroll.ResetPosition();
                }
                else
                {
                    binScroll.enabled = false;
                }

                UIScrollView huoScroll = m_HuoList.GetComponent<UIScrollView>();
                if (huoTnt > 5)
                {
                    huoScroll.enabled = true;
                    huoScroll.ResetPosition();
                }
                else
                {
                    huoScroll.enabled = false;
                }
            }
        }

        JieSuanData jiesuanData = new JieSuanData();
        jiesuanData.JinBiRewardNum = data.nMoneyAward;
        jiesuanData.JingYanRewardNum = data.nExpAward;
    }

    /// <summary>
    /// With true, the QQ pair shows only on the QQ platform and the Weixin pair only on Weixin,
    /// both also requiring ShareManager.ShareOpen; with false all four share buttons hide. CloseBtn
    /// is not affected.
    /// </summary>
    private void SetShareBtnActiveFlag(bool flag)
    {
        if (flag)
        {
            ePlatform curPlat = PlatSDKMgr.MsdkPlatform;
            BtnShareQQ.gameObject.SetActive(curPlat == ePlatform.ePlatform_QQ && ShareManager.ShareOpen);
            BtnShareZone.gameObject.SetActive(curPlat == ePlatform.ePlatform_QQ && ShareManager.ShareOpen);
            ShareWechatBtn.gameObject.SetActive(curPlat == ePlatform.ePlatform_Weixin && ShareManager.ShareOpen);
            ShareFrendBtn.gameObject.SetActive(curPlat == ePlatform.ePlatform_Weixin && ShareManager.ShareOpen);
        }
        else
        {
            BtnShareQQ.gameObject.SetActive(false);
            BtnShareZone.gameObject.SetActive(false);
            ShareWechatBtn.gameObject.SetActive(false);
            ShareFrendBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes this window, hides the UI scene, makes the main UI visible again when it exists, then
    /// runs the same NPC script as exit.
    /// </summary>
    private void CloseUIByShare()
    {
        Close();
        UISceneManager.Instance.HideUIScene();
        if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
        {
            GameUIFrameLogic.GetInstance().m_MainUILogic.SetVisibleState(true);
        }

        GameInstance.Game.SpriteRunNPCScript(1000000, 10);
    }

    /// <summary>
    /// Both QQ handlers stop with a hint, leaving the window open, if QQ is not installed or the
    /// image path is empty; they differ only in sending to a session or QZone. The Weixin handlers
    /// check only that Weixin is installed, then close even when dataText is null.
    /// </summary>
    private void ShareBtnEventInit()
    {
        BtnShareQQ.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_QQ))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            if (String.IsNullOrEmpty(ShareManager.ShareImgFilePath))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            // Adds a slash only when the path lacks one, so both a/b and a/b/ give
            // a/b/sharetiexue.png.
            string imagePath = ShareManager.ShareImgFilePath + (ShareManager.ShareImgFilePath.EndsWith("/") ? "" : "/") + ShareImgName;
            Msdk.WGPlatformUnity.MsdkAndroidQQShareImage(eQQScene.QQScene_Session, imagePath);
            CloseUIByShare();
        };
        BtnShareZone.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_QQ))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            if (String.IsNullOrEmpty(ShareManager.ShareImgFilePath))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            string imagePath = ShareManager.ShareImgFilePath + (ShareManager.ShareImgFilePath.EndsWith("/") ? "" : "/") + ShareImgName;
            Msdk.WGPlatformUnity.MsdkAndroidQQShareImage(eQQScene.QQScene_QZone, imagePath);
            CloseUIByShare();
        };
        ShareWechatBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_Weixin))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            if (dataText != null)
            {
                Msdk.WGPlatformUnity.MsdkShareImageToFriend(dataText, "");
            }
            CloseUIByShare();
        };
        ShareFrendBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_Weixin))
            {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return;
            }
            if (dataText != null)
            {
                Msdk.WGPlatformUnity.MsdkShareImage(dataText, "");
            }
            CloseUIByShare();
        };
        CloseBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            CloseUIByShare();
        };
    }

    /// <summary>
    /// Notifies the guide manager, then returns the blurred background to UIManage and clears the
    /// texture so a later Close does not release it again; base.Close runs last.
    /// </summary>
    public override void Close()
    {
        if (UserHelpManager.Instance != null)
        {
            UserHelpManager.Instance.OnGuideLeaveMap();
        }
        //---释放图片内存-----
        if (m_Background != null && m_Background.mainTexture != null)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Background.mainTexture as RenderTexture);
            m_Background.mainTexture = null;
        }
        
        base.Close();
    }
}
