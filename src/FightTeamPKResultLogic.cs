/*
 * Shows the end-of-match result window. SetData sorts the ranking and builds one grid row per
 * entry. It also fills in the player's own rank, kill/death counts, rewards and the result banner.
 * InitializeComponent binds the widgets and wires the Share and Leave buttons. Update counts down
 * 10 seconds from load, then invokes actLeave and closes. Close releases the blurred background,
 * restores the joystick and camera control, resumes auto-fight in some scene classes and drops the
 * widget references.
 */
using System;
using AldaRix.UIEngine;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using TMAudio;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using Server.Tools;
public class FightTeamPKResultLogic : TMUIBase
{
	private const string CommonReward = "CommonReward";
	private const string RankItem = "RankItem";
	private const string RankGrid = "RankGrid";
	private const string CopyButton1 = "CopyButton1";
	private const string shengli1 = "shengli1";
	private const string shibai1 = "shibai1";
	private const string JieShuCenter = "JieShuCenter";
	private const string Background = "Background";
	private const string TimeDownValue = "TimeDownValue";
	private GameObject goRankItemPrefab;
	private GameObject goRewardPrefab;
	private GameObject goWin;
	private GameObject goLost;
	private GameObject GoPing;
	private UIGrid gridRank;
	private TMButton butLeave;
	private TMButton m_BtnShare;
	private UITexture m_Background;
	private UILabel m_TimeDownValue;
	protected const string n_MyRank = "MyRank";
	protected const string n_MyKill = "MyKill";
	protected const string n_MyGold = "MyGold";
	protected const string n_MyExp = "MyExp";
	protected const string n_MyBangGong = "MyBangGong";
	protected const string n_BtnShare = "BtnShare";
    protected const string n_BangGongSprite = "BangGongSprite";
    protected UILabel m_MyRank;
	protected UILabel m_MyKill;
	protected UILabel m_MyGold;
	protected UILabel m_MyExp;
	protected UILabel m_MyBangGong;
    protected GameObject m_BangGongSprite;
	/// <summary>
	/// Called by the Leave button and by the timeout, each time before Close. Close sets it to
	/// null.
	/// </summary>
	public Action actLeave;
	/// <summary>
	/// An absolute deadline on Time.realtimeSinceStartup, set in OnUILoadFinish.
	/// realtimeSinceStartup is not affected by Time.timeScale.
	/// </summary>
	private float EndTime;
	private bool timeIsStop;
	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_Parent;
	}
	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_FightTeamPKResultUI;
	}
	protected override void InitializeComponent(bool bSuccess)
	{
        this.m_Background = this.GetUITexture("Background");
        this.goRankItemPrefab = this.GetGameObject("RankItem");
		this.goRewardPrefab = this.GetGameObject("RankItem");
		this.goWin = this.GetGameObject("shengli1");
		this.goLost = this.GetGameObject("shibai1");
		this.GoPing = this.GetGameObject("JieShuCenter");
        this.m_TimeDownValue = this.GetLabel("TimeDownValue");
        this.m_MyRank = this.GetLabel("MyRank");
        this.m_MyKill = this.GetLabel("MyKill");
        this.m_MyGold = this.GetLabel("MyGold");
        this.m_MyExp = this.GetLabel("MyExp");
        this.m_MyBangGong = this.GetLabel("MyBangGong");
        this.m_BangGongSprite = this.GetGameObject("BangGongSprite");
        NetAtlasManagerEx.SetAtlasAndSprite(this.m_BangGongSprite, "local_Atlas", "Zhangong");
        this.gridRank = this.GetGrid("RankGrid");
        this.m_BtnShare = this.GetTMButton("BtnShare");
		this.m_BtnShare.MouseLeftButtonUp = delegate(GameObject s)
		{
			DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SharePanel, true, false, true, true, null);
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindow_SharePanel, delegate() {
                UISceneManager.Instance.HideUIScene();
                if (GameUIFrameLogic.GetInstance().m_MainUILogic != null)
                {
                    GameUIFrameLogic.GetInstance().m_MainUILogic.SetVisibleState(true);
                }
                GameInstance.Game.SpriteRunNPCScript(1000000, 10);
            });
			SharePanelUILogic sharePanelUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel) as SharePanelUILogic;
			if (sharePanelUILogic != null && sharePanelUILogic.isOpen())
			{
				sharePanelUILogic.InitData(ShareType.ShareType_MengZhan, 1);
			}
		};
		this.butLeave = this.GetTMButton("CopyButton1");
		this.butLeave.MouseLeftButtonUp = delegate(GameObject s)
		{
			if (this.actLeave != null)
			{
				this.actLeave();
			}
			this.Close();
		};
		SceneUIClasses mapSceneUIClass = Global.GetMapSceneUIClass(-1);
		if (this.m_Background && mapSceneUIClass != SceneUIClasses.JingJiChang && mapSceneUIClass != SceneUIClasses.NormalCopy && mapSceneUIClass != SceneUIClasses.PKKing && mapSceneUIClass != SceneUIClasses.JinBiFuBen && mapSceneUIClass != SceneUIClasses.JingYanFuBen)
		{
			this.m_Background.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
		}
		JoystickLogic.SetJoyStickState(false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.goLost, "Text", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.goWin, "Text", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.goWin, "Text_glow", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.goWin, "Text_scale", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.GoPing, "Text", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.GoPing, "Text_glow", "_MainTex", false);
		NetAtlasManagerEx.SetMeshTextureInChildren(this.GoPing, "Text_scale", "_MainTex", false);
	}
	/// <summary>
	/// Sorts data.rankList in place by higher TotalJiFen, then higher KillNum, then lower
	/// KilledNum. For example, with equal points and 5 kills each, a player with 1 death ranks
	/// above one with 2 deaths.
	/// </summary>
	public void SetData(LeaguePKResult data)
	{
		if (data == null)
		{
			return;
		}
		data.rankList.Sort(delegate(LeaguePKResultInfo x, LeaguePKResultInfo y)
		{
			if (x.TotalJiFen > y.TotalJiFen)
			{
				return -1;
			}
			if (x.TotalJiFen < y.TotalJiFen)
			{
				return 1;
			}
			if (x.KillNum > y.KillNum)
			{
				return -1;
			}
			if (x.KillNum < y.KillNum)
			{
				return 1;
			}
			if (x.KilledNum > y.KilledNum)
			{
				return 1;
			}
			if (x.KilledNum < y.KilledNum)
			{
				return -1;
			}
			return 0;
		});
		// Tracks whether the local role appears in the list. If it does not, a localized rank text
		// is shown and the kill label is left empty.
		bool flag = false;
		for (int i = 0; i < data.rankList.Count; i++)
		{
			// Rank is set after sorting and is 1-based. updateRankItemInfor reads it to choose
			// between a sprite and a number.
			data.rankList[i].Rank = i + 1;
			GameObject gameObject = NGUITools.AddChild(this.gridRank.gameObject, this.goRankItemPrefab);
			gameObject.SetActive(true);
			this.updateRankItemInfor(gameObject, data.rankList[i]);
			if (data.rankList[i].RoleID == Global.Data.RoleID)
			{
				flag = true;
				this.m_MyRank.text = data.rankList[i].Rank.ToString();
				this.m_MyKill.text = string.Format("{0}/{1}", data.rankList[i].KillNum, data.rankList[i].KilledNum);
			}
		}
		if (!flag)
		{
			this.m_MyRank.text = TMLocalization.Get("STR_MINGYIWAI5960");
			this.m_MyKill.text = string.Empty;
		}
		this.m_MyGold.text = data.AddJinBi.ToString();
		this.m_MyExp.text = data.AddExp.ToString();
		this.m_MyBangGong.text = data.AddZhanGong.ToString();
		// A Result of 1 shows the win banner. A Result of 0 shows the loss banner and hides Share.
		// Any other value shows the GoPing banner.
		if (data.Result == 1)
		{
			this.goWin.SetActive(true);
		}
		else if (data.Result == 0)
		{
			this.goLost.SetActive(true);
			this.m_BtnShare.gameObject.SetActive(false);
		}
		else
		{
			this.GoPing.SetActive(true);
		}
		TMAudioManager.Instance.PlaySound("MOTION_Interface_Battlewin", 1f, 0f, false);
	}
	/// <summary>
	/// The local role's row gets the BgSel highlight and the NewUI_C color on every label. Ranks 1
	/// to 3 use a sprite named from the rank (rank 2 gives "PaiMing_02"); lower ranks show the
	/// number in MingCiLabel.
	/// </summary>
	private void updateRankItemInfor(GameObject goItem, LeaguePKResultInfo data)
	{
		if (goItem == null || data == null)
		{
			return;
		}
		bool flag = data.RoleID == Global.Data.roleData.RoleID;
		GameObject gameObject = this.GetGameObject("BgSel", goItem);
		gameObject.SetActive(flag);
		UILabel label = this.GetLabel("MingCiLabel", goItem);
		UISprite sprite = this.GetSprite("MingCiSprite", goItem);
		if (data.Rank <= 3)
		{
			sprite.gameObject.SetActive(true);
			sprite.spriteName = string.Format("PaiMing_0{0}", data.Rank);
			label.gameObject.SetActive(false);
		}
		else
		{
			sprite.gameObject.SetActive(false);
			label.gameObject.SetActive(true);
			label.text = data.Rank.ToString();
		}
		UILabel label2 = this.GetLabel("NameLabel", goItem);
		label2.text = Convert.ToString(data.Name);
		UILabel label3 = this.GetLabel("ZhanMengLabel", goItem);
		label3.text = data.FactionName;
		ShowNetImage netImage = this.GetNetImage("Occ", goItem);
		if (netImage != null)
		{
			netImage.AutoResize = true;
			netImage.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.Occ, data.ZhuanShen));
		}
		UILabel label4 = this.GetLabel("killsize", goItem);
		label4.text = Convert.ToString(data.KillNum);
		UILabel label5 = this.GetLabel("die", goItem);
		label5.text = Convert.ToString(data.KilledNum);
		UILabel label6 = this.GetLabel("maxkill", goItem);
		label6.text = Convert.ToString(data.MaxKillNum);
		UILabel label7 = this.GetLabel("jifen", goItem);
		label7.text = Convert.ToString(data.TotalJiFen);
		UILabel label8 = this.GetLabel("xiexian", goItem);
		Color color;
		if (flag)
		{
			color = NGUIText.ParseColor(UIConst.NewUI_C, 0);
		}
		else
		{
			color = Color.white;
		}
		label.color = color;
		label2.color = color;
		label3.color = color;
		label4.color = color;
		label5.color = color;
		label6.color = color;
		label7.color = color;
		label8.color = color;
	}
	/// <summary>
	/// Starts the 10-second auto-close window counted by Update.
	/// </summary>
	protected override void OnUILoadFinish(bool bSuccess)
	{
		this.timeIsStop = false;
		this.EndTime = Time.realtimeSinceStartup + 10f;
	}
	public override void Open()
	{
		this.m_bIsFullScreenUI = false;
		if (this.isOpen())
		{
			this.Close();
		}
		base.Open();
		base.LoadUIByPath(UIConst.UI_FightTeamPKResultUI_PATH);
		this.OpenForm();
	}
	/// <summary>
	/// Once the deadline passes, timeIsStop keeps actLeave and Close from running again. After
	/// Close, m_TimeDownValue is null, so the label update below is skipped.
	/// </summary>
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		if (this.timeIsStop)
		{
			return;
		}
		float num = this.EndTime - Time.realtimeSinceStartup;
		if (num <= 0f)
		{
			num = 0f;
			if (this.actLeave != null)
			{
				this.actLeave();
			}
			this.Close();
			this.timeIsStop = true;
		}
		if (this.m_TimeDownValue != null)
		{
			this.m_TimeDownValue.text = TMTools.GetString(new object[]
			{
				"[98aec3]（[-]",
				"[f94f4f]",
				(int)num,
				"[-]",
				TMLocalization.Get("STR_HOUZIDONGGUANBI5644")
			});
			// In multi-language builds, a single localized format string replaces the colored text
			// pieces.
			if (Context.IsMultiLanguage)
			{
				this.m_TimeDownValue.text = string.Format(TMLocalization.Get("STR_HOUZIDONGGUANBI79"), (int)num);
			}
		}
	}
	/// <summary>
	/// The blurred background is released only when a texture is assigned and the current scene
	/// class is not one of those listed.
	/// </summary>
	public override void Close()
	{
		SceneUIClasses mapSceneUIClass = Global.GetMapSceneUIClass(-1);
		if (this.m_Background && this.m_Background.mainTexture && mapSceneUIClass != SceneUIClasses.JingJiChang && mapSceneUIClass != SceneUIClasses.Challenge && mapSceneUIClass != SceneUIClasses.Challenge_KF && mapSceneUIClass != SceneUIClasses.NormalCopy && mapSceneUIClass != SceneUIClasses.PKKing && mapSceneUIClass != SceneUIClasses.JinBiFuBen && mapSceneUIClass != SceneUIClasses.JingYanFuBen)
		{
			UIManage.GetInstance().ReleaseBlurSceneBackground(this.m_Background.mainTexture as RenderTexture, false);
			this.m_Background.mainTexture = null;
		}
		JoystickLogic.SetJoyStickState(true);
		GodLikeUILogic godLikeUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
		if (godLikeUILogic != null && godLikeUILogic.isOpen())
		{
			godLikeUILogic.Close();
		}
		SystemHelpPart.HideMask();
		GameObject gameObject = GameObject.Find("scene");
		if (gameObject && null != gameObject.GetComponent<PlayerCamera>())
		{
			gameObject.GetComponent<PlayerCamera>().IsStopCameraCtrl = false;
		}
		SceneUIClasses mapSceneUIClass2 = Global.GetMapSceneUIClass(-1);
		if (mapSceneUIClass2 == SceneUIClasses.NormalCopy || mapSceneUIClass2 == SceneUIClasses.TaskCopy)
		{
			if (!Global.IsAutoFighting())
			{
				Global.Data.GameScene.StartAutoFight(-1);
			}
		}
		// References are cleared after base.Close. timeIsStop stays true so any later Update
		// returns early.
		base.Close();
		this.goRankItemPrefab = null;
		this.goRewardPrefab = null;
		this.goWin = null;
		this.goLost = null;
		this.GoPing = null;
		this.gridRank = null;
		this.butLeave = null;
		this.m_Background = null;
		this.m_TimeDownValue = null;
		this.actLeave = null;
		this.timeIsStop = true;
	}
}
