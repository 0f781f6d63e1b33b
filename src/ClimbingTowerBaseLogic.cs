/*
 * Drives a full-screen climbing-tower screen whose concrete subclasses supply the prefab, tower
 * type, team type, feature id, image URLs and per-group dungeon ranges. Opening loads the prefab,
 * and InitializeComponent binds widgets and click handlers. OnUILoadFinish then fetches the
 * tower's config and server progress and hands them to InitAllData. InitAllData clamps the
 * progress to the tower's layer count and picks the activity row for the next layer to fight. It
 * also fills the info labels, builds a five-slot window of layer items and selects the current
 * layer through SetChooseItem, which fills the name, description and reward icons. The challenge,
 * sweep and hint buttons use that shared state, and OnSaoDangOver refreshes the sweep count after
 * a sweep finishes.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using UnityEngine;

/// <summary>
/// Subclasses only provide configuration through the abstract members; all layout and button logic
/// lives here.
/// </summary>
public abstract class ClimbingTowerBaseLogic : AldaRix.UIEngine.TMUIBase
{
	protected abstract string MaxLayerNetImageURL { get; }

	protected abstract string NormalLayerNetImageURL { get; }

	public abstract int CurrentTowerType();

	public abstract AldaRix.GameEngine.Logic.ActivityTeamType CurrentActivityTeamType();

	public abstract string GetUIPrefabName();

	public abstract string[] GetClimbingTowerFuBenID(int groupIndex);

	public abstract int CurrentGongNengIDs();

	public abstract int StartIdxOffset();

	protected const string n_NameLb = "NameLb";

	protected const string n_NameSubLb = "NameSubLb";

	protected const string n_DescLb = "DescLb";

	protected const string n_BtnHint = "BtnHint";

	protected const string n_InfoGrid = "InfoGrid";

	protected const string n_RewardGrid = "RewardGrid";

	protected const string n_HelpLb = "HelpLb";

	protected const string n_Collider = "Collider";

	protected const string n_HelpPanel = "HelpPanel";

	protected const string n_ActivityPanel = "ActivityPanel";

	protected const string n_ActivityLeftTimeSp = "ActivityLeftTimeSp";

	protected const string n_ActivityLeftTimeLb = "ActivityLeftTimeLb";

	protected const string DiffcultItem = "DiffcultItem";

	protected const string Grid = "Grid";

	protected const string BtnTeamList = "BtnTeamList";

	protected const string BtnSaoDang = "BtnSaoDang";

	protected const string Num0 = "Num0";

	protected const string Num1 = "Num1";

	protected const string ChooseState = "ChooseState";

	/// <summary>
	/// Set at the end of Open and cleared in Close, so Instance is null while no tower screen is
	/// open.
	/// </summary>
	private static ClimbingTowerBaseLogic _instance;

	protected UILabel m_NameLb;

	protected UILabel m_NameSubLb;

	protected UILabel m_DescLb;

	protected TMButton m_BtnHint;

	protected GameObject m_InfoGrid;

	protected UIGrid m_RewardGrid;

	protected UILabel m_HelpLb;

	protected TMButton m_Collider;

	protected GameObject m_HelpPanel;

	protected GameObject m_ActivityPanel;

	protected UITexture m_HelpBlurTex;

	protected Transform m_InfoGridTrans;

	protected UISprite m_ActivityLeftTimeSp;

	protected UILabel m_ActivityLeftTimeLb;

	protected GameObject m_DiffcultItem;

	protected UIGrid m_Grid;

	protected TMButton m_BtnTiaoZhan;

	protected TMButton m_BtnSaoDang;

	protected GameObject towerTop;

	protected GameObject towerBG;

	protected GameObject goTowerTopEffect;

	protected ListView<ActivityAllVO> m_ActivityAllVo;

	protected ActivityAllVO _curFightActivityAllVO;

	/// <summary>
	/// Cleared layer count from the server, clamped to 0..MaxLayer; sweeping needs it above zero.
	/// </summary>
	protected int _myCurrentLayer;

	/// <summary>
	/// One-based layer the player fights next: cleared count plus one, capped at MaxLayer.
	/// </summary>
	protected int _currentFightLayer;

	/// <summary>
	/// Sweeps left, the tower's total sweep allowance minus sweeps used; zero or below blocks
	/// sweeping.
	/// </summary>
	private int _reminSweepNum;

	protected bool _isPassed;

	protected ClimbingTowerVO currentClimbingTowerVO;

	protected Server.Data.ClimbingTowerData currentClimbingTowerData;

	protected GameObject chooseItemObj;

	protected GameObject blurObj;

	protected bool forceUpdate;

	/// <summary>
	/// Layers per dungeon group; InitAllData divides and multiplies by it to map a layer to its
	/// group.
	/// </summary>
	protected int _max = 5;

	/// <summary>
	/// Holds the same dictionary last passed to SetInfoData, so OnSaoDangOver can replace entry 4
	/// and redraw all lines.
	/// </summary>
	protected Dictionary<int, string> m_InfoStrDic = new Dictionary<int, string>();

	public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
	{
		return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public static ClimbingTowerBaseLogic Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Closing first when already open resets the blur texture and the activity list before the
	/// prefab is loaded again.
	/// </summary>
	public override void Open()
	{
		m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(GetUIPrefabName());
		OpenForm();
		_instance = this;
	}

	/// <summary>
	/// Looks up the named widgets and wires the buttons. InfoGrid, Collider, BtnTeamList and
	/// BtnSaoDang are used without null checks and must exist in the prefab. The full-area Collider
	/// is set to alpha 1/255, which keeps it almost invisible but not fully transparent.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		m_NameLb = GetLabel("NameLb");
		m_NameSubLb = GetLabel("NameSubLb");
		m_DescLb = GetLabel("DescLb");
		m_BtnHint = GetTMButton("BtnHint");
		if (m_BtnHint != null)
		{
			m_BtnHint.MouseLeftButtonUp = OnBtnHintClick;
		}
		m_InfoGrid = GetGameObject("InfoGrid");
		m_RewardGrid = GetGrid("RewardGrid");
		m_InfoGridTrans = m_InfoGrid.transform;
		m_HelpLb = GetLabel("HelpLb");
		m_Collider = GetTMButton("Collider");
		m_Collider.MouseLeftButtonUp = OnColliderClick;
		m_Collider.isMU2Normal = false;
		m_Collider.UsePressedColor = false;
		m_Collider.target.alpha = 0.003921569f;
		m_HelpPanel = GetGameObject("HelpPanel");
		m_ActivityPanel = GetGameObject("ActivityPanel");
		m_ActivityLeftTimeSp = GetSprite("ActivityLeftTimeSp", m_ActivityPanel);
		m_ActivityLeftTimeLb = GetLabel("ActivityLeftTimeLb", m_ActivityPanel);
		m_DiffcultItem = GetGameObject("DiffcultItem", m_ActivityPanel);
		m_Grid = GetGrid("Grid", m_ActivityPanel);
		m_BtnTiaoZhan = GetTMButton("BtnTeamList", m_ActivityPanel);
		m_BtnTiaoZhan.MouseLeftButtonUp = OnTiaoZhanBtnClick;
		m_BtnSaoDang = GetTMButton("BtnSaoDang", m_ActivityPanel);
		m_BtnSaoDang.MouseLeftButtonUp = OnSaoDangBtnClick;
		goTowerTopEffect = GetGameObject("ShengTianTaBaoShi_effect");
		towerTop = GetGameObject("TowerTop");
		towerBG = GetGameObject("TowerBG");
	}

	/// <summary>
	/// Both the tower VO and the activity list must be set before InitAllData, because MaxLayer,
	/// totalSweepNum and the layer lookup read them; with no server record the screen starts at
	/// layer 0 with no sweeps used.
	/// </summary>
	protected override void OnUILoadFinish(bool bSuccess)
	{
		int towerType = CurrentTowerType();
		currentClimbingTowerData = ClimbingTowerDataManager.GetClimbingTowerDataByType(towerType);
		m_ActivityAllVo = ActivityShowUIBaseLogic.GetVoData(CurrentActivityTeamType());
		currentClimbingTowerVO = ClimbingTowerDataManager.GetClimbingTowerVOByType(towerType);
		if (currentClimbingTowerData != null)
		{
			InitAllData(currentClimbingTowerData.passLayerCount, currentClimbingTowerData.sweepTimes);
		}
		else
		{
			InitAllData(0, 0);
		}
	}

	/// <summary>
	/// Appends one icon per goods entry without clearing the grid, so callers clear it first when
	/// needed, then lays the icons out 87 units apart.
	/// </summary>
	private void CrreateRewardGoods(List<Server.Data.GoodsData> _list)
	{
		for (int i = 0; i < _list.Count; i++)
		{
			GoodsIcon goodsIcon = GoodIconManager.GetGoodsIcon();
			goodsIcon.goodsData = _list[i];
			goodsIcon.SetPartent(m_RewardGrid.transform);
			goodsIcon.TipType = 1;
			// Clicking an icon re-enables the main camera if present before showing the goods tip.
			goodsIcon.OnMouseButtonUp = delegate(GameObject s)
			{
				if (AldaRix.GameEngine.Logic.Global.MainCamera != null)
				{
					AldaRix.GameEngine.Logic.Global.MainCamera.enabled = true;
				}
				TMTools.ShowTip(goodsIcon, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts, goodsIcon.goodsData);
			};
			goodsIcon.EnhanceLevel.gameObject.SetActive(false);
		}
		m_RewardGrid.cellWidth = 87f;
		m_RewardGrid.repositionNow = true;
	}

	/// <summary>
	/// Parses the reward string and appends its icons; isFirst marks them with the first-clear
	/// flag.
	/// </summary>
	public void AddFirstRewardGoods(string goodsStr, bool isFirst = false)
	{
		List<Server.Data.GoodsData> rwardList = UIHelper.ParseRewardGoodsListBeautifu2(goodsStr, (!isFirst) ? GoodsIcon.GoodsFlagType.None : GoodsIcon.GoodsFlagType.ShouTong);
		CrreateRewardGoods(rwardList);
	}

	/// <summary>
	/// Rebuilds the whole screen from a cleared-layer count and a used-sweep count. It returns
	/// early, leaving labels and items untouched, when the subclass has no dungeon range for the
	/// group or no activity row matches the fight layer.
	/// </summary>
	public void InitAllData(int currentLayer, int saodangNum)
	{
		if (currentLayer < 0)
		{
			currentLayer = 0;
		}
		else if (currentLayer > MaxLayer)
		{
			currentLayer = MaxLayer;
		}
		// With MaxLayer 50, a cleared count of 50 gives fight layer 50 and _isPassed true, which
		// disables the challenge button.
		_currentFightLayer = currentLayer + 1;
		if (_currentFightLayer > MaxLayer)
		{
			_currentFightLayer = MaxLayer;
		}
		_isPassed = currentLayer >= MaxLayer;
		_myCurrentLayer = currentLayer;
		_reminSweepNum = totalSweepNum - saodangNum;
		if (_isPassed)
		{
			m_BtnTiaoZhan.Label.text = TMLocalization.Get("STR_YITONGGUAN5182");
			m_BtnTiaoZhan.isEnabled = false;
		}
		else
		{
			m_BtnTiaoZhan.Label.text = TMLocalization.Get("STR_TIAOZHAN74");
			m_BtnTiaoZhan.isEnabled = true;
		}
		UpdateSaoDangBtnState();
		// Layer 7 with _max 5 gives group index (7-1)/5 = 1.
		string[] climbingTowerFuBenID = GetClimbingTowerFuBenID((_currentFightLayer - 1) / _max);
		if (climbingTowerFuBenID == null)
		{
			return;
		}
		int num = LibExt.SafeToInt32(climbingTowerFuBenID[1]);
		int num2 = LibExt.SafeToInt32(climbingTowerFuBenID[2]);
		int num3 = int.Parse(climbingTowerFuBenID[0]) - 1;
		int num4 = 1;
		// The array holds a one-based group number and a map range. Matching rows are counted from
		// 1, and the row whose count satisfies num3*_max+num4 == fight layer is chosen. For group
		// "2", num3 is 1, so layer 7 takes the second row whose map falls in the range.
		for (int i = 0; i < m_ActivityAllVo.Count; i++)
		{
			if (m_ActivityAllVo[i].HuoDongMap >= num && m_ActivityAllVo[i].HuoDongMap <= num2)
			{
				if (_currentFightLayer == num3 * _max + num4)
				{
					_curFightActivityAllVO = m_ActivityAllVo[i];
					break;
				}
				num4++;
			}
		}
		if (_curFightActivityAllVO == null)
		{
			return;
		}
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		dictionary.Add(0, TMLocalization.Get("STR_JINRUDENGJI5218") + AldaRix.GameEngine.Logic.Global.SetLevel(_curFightActivityAllVO.MinLevel) + TMLocalization.Get("STR_YISHANG291"));
		dictionary.Add(1, TMLocalization.Get("STR_HUODONGSHIJIAN5219") + _curFightActivityAllVO.HuoDongTime.ToString());
		dictionary.Add(2, TMLocalization.Get("STR_HUODONGRENSHU5220") + _curFightActivityAllVO.HuoDongNum.ToString());
		if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
		{
			dictionary.Add(3, string.Format(TMLocalization.Get("STR_WODEJILUDICENG309"), currentLayer));
		}
		else
		{
			dictionary.Add(3, TMLocalization.Get("STR_WODEJILU5285") + currentLayer + TMLocalization.Get("STR_CENG5286"));
		}
		// The bracketed hex codes are color markup: the sweep count turns red once no sweeps
		// remain and stays white otherwise.
		dictionary.Add(4, TMLocalization.Get("STR_SAODANGCISHU5287") + ((_reminSweepNum <= 0) ? "[F94F4F]" : "[FFFFFF]") + saodangNum + "/" + totalSweepNum);
		SetInfoData(dictionary);
		m_NameSubLb.text = string.Format(TMLocalization.Get("STR_DICENG5456"), _currentFightLayer);
		GameObject gameObject = GetGameObject("boss");
		UILabel label = GetLabel("NumNow");
		if (label != null)
		{
			if (_currentFightLayer > 0)
			{
				label.text = _currentFightLayer.ToString();
			}
			else
			{
				label.text = "1";
			}
		}
		if (gameObject != null)
		{
			UITexture component = gameObject.GetComponent<UITexture>();
			if (component != null)
			{
				component.depth = label.depth + 1;
			}
			// Indexes the activity list directly by fight layer, so row n-1 is treated as layer n
			// here.
			ActivityAllVO activityAllVO = m_ActivityAllVo[_currentFightLayer - 1];
			if (activityAllVO != null)
			{
				gameObject.SetActive(activityAllVO.BossId != -1);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		for (int j = 0; j < m_Grid.transform.childCount; j++)
		{
			m_Grid.transform.GetChild(j).gameObject.SetActive(false);
		}
		// Shows up to five layers, from the fight layer up to four above it, capped at the list
		// size. Reaching the cap sets isMoPaTaCeng so the tower top is drawn. For example, fight
		// layer 48 of 50 shows layers 50 down to 48.
		int num5 = 4;
		int num6 = _currentFightLayer;
		int num7 = num6 + num5;
		bool isMoPaTaCeng = false;
		if (num7 >= m_ActivityAllVo.Count)
		{
			num7 = m_ActivityAllVo.Count;
			isMoPaTaCeng = true;
		}
		bool isFirstPassLayer = false;
		if (_currentFightLayer == m_ActivityAllVo.Count)
		{
			isFirstPassLayer = true;
		}
		int num8 = 0;
		// Filled from the highest layer down, so grid child 0 holds the topmost shown layer, which
		// the tower-top placement relies on.
		for (int num9 = num7; num9 >= num6; num9--)
		{
			GameObject gameObject2 = ItemObjPool(num8);
			gameObject2.GetComponent<BoxCollider>().enabled = true;
			// The name "layer|map" is parsed later by ClickItemObj, SetChooseItem and EnterFuBen.
			gameObject2.name = num9 + "|" + m_ActivityAllVo[num9 - 1].HuoDongMap;
			gameObject2.SetActive(true);
			UILabel label2 = GetLabel("Num1", gameObject2);
			UISprite sprite = GetSprite("Boss", gameObject2);
			label2.text = num9.ToString();
			// Only the layer directly above the fight layer gets depth 11; the others use 6, and
			// the boss image is always drawn one depth above the label.
			if (num9 == num6 || num9 > num6 + 1)
			{
				label2.depth = 6;
			}
			else
			{
				label2.depth = 11;
			}
			UITexture uITexture = GetUITexture("Bg", gameObject2);
			if (uITexture != null)
			{
				// The background shows only for layers more than StartIdxOffset above the fight
				// layer.
				uITexture.gameObject.SetActive(num9 > num6 + StartIdxOffset());
			}
			UITexture component2 = sprite.transform.Find("Sprite").GetComponent<UITexture>();
			if (component2 != null)
			{
				component2.depth = label2.depth + 1;
			}
			if (m_ActivityAllVo[num9 - 1].BossId == -1)
			{
				sprite.gameObject.SetActive(false);
			}
			else
			{
				sprite.gameObject.SetActive(true);
			}
			// This reads the sprite of the item being built.
			UISprite sprite2 = GetSprite("ChooseState", gameObject2);
			if (sprite2 != null)
			{
				if (m_ActivityAllVo[num9 - 1].BossId != -1)
				{
					sprite2.spriteName = "PaTa_BOSSBG01";
				}
				else
				{
					sprite2.spriteName = "PaTa_BG01";
				}
				sprite2.MakePixelPerfect();
			}
			UIEventListener.Get(gameObject2).onClick = ClickItemObj;
			num8++;
		}
		// Selects the fight layer, which also fills the name, description and rewards from
		// _curFightActivityAllVO.
		SetChooseItem(_currentFightLayer);
		m_Grid.Reposition();
		ShowNetImage showNetImage = null;
		Transform transform = null;
		if (towerBG != null)
		{
			towerBG.SetActive(true);
			showNetImage = towerBG.GetComponent<ShowNetImage>();
			showNetImage.AutoResize = true;
			transform = showNetImage.transform.Find("ShengTianTa_effect");
		}
		Vector3 zero = Vector3.zero;
		if (showNetImage != null)
		{
			zero = showNetImage.transform.localPosition;
		}
		// True when the fight layer is the last row, so the max-layer image and the top effect
		// replace the normal tower art at fixed offsets.
		if (isFirstPassLayer)
		{
			if (showNetImage != null)
			{
				showNetImage.URL = MaxLayerNetImageURL;
				showNetImage.transform.localPosition = new Vector3(zero.x, -54.7f, zero.z);
			}
			Vector3 zero2 = Vector3.zero;
			if (transform != null)
			{
				zero2 = transform.transform.localPosition;
			}
			if (transform != null)
			{
				transform.transform.localPosition = new Vector3(zero2.x, 48.2f, zero2.z);
			}
			if (goTowerTopEffect != null && towerBG != null)
			{
				goTowerTopEffect.transform.parent = towerBG.transform;
				goTowerTopEffect.transform.localPosition = new Vector3(-266.5f, -2.9f, 0f);
			}
		}
		else
		{
			if (showNetImage != null)
			{
				showNetImage.URL = NormalLayerNetImageURL;
				showNetImage.transform.localPosition = new Vector3(zero.x, -136f, zero.z);
			}
			// When the window reaches the top, the tower top is moved under the grid's parent and
			// placed 88.5 units above child 0, the highest layer shown.
			if (isMoPaTaCeng && towerTop != null)
			{
				towerTop.SetActive(true);
				towerTop.transform.parent = m_Grid.transform.parent;
				Transform transform2 = towerTop.transform.Find("TowerTopSprite");
				if (transform2 != null)
				{
					UITexture component3 = transform2.GetComponent<UITexture>();
					if (component3 != null)
					{
						component3.depth = 6;
					}
				}
				Vector3 vector = m_Grid.transform.localPosition + m_Grid.transform.GetChild(0).localPosition;
				towerTop.transform.localPosition = new Vector3(vector.x, vector.y + 88.5f, vector.z);
			}
		}
	}

	/// <summary>
	/// Called after a sweep with the new used count; it edits only entry 4 of the stored info lines
	/// and redraws them.
	/// </summary>
	public void OnSaoDangOver(int saodangNum)
	{
		_reminSweepNum = totalSweepNum - saodangNum;
		UpdateSaoDangBtnState();
		m_InfoStrDic[4] = TMLocalization.Get("STR_SAODANGCISHU5287") + ((_reminSweepNum <= 0) ? "[F94F4F]" : "[FFFFFF]") + saodangNum + "/" + totalSweepNum;
		SetInfoData(m_InfoStrDic);
	}

	/// <summary>
	/// Sweeping needs at least one cleared layer and at least one sweep left.
	/// </summary>
	protected void UpdateSaoDangBtnState()
	{
		if (_myCurrentLayer > 0 && _reminSweepNum > 0)
		{
			m_BtnSaoDang.isEnabled = true;
		}
		else
		{
			m_BtnSaoDang.isEnabled = false;
		}
	}

	/// <summary>
	/// Only the fight layer can be selected; a higher layer hints that earlier layers must be
	/// cleared first, and a lower one hints that it is already cleared.
	/// </summary>
	public void ClickItemObj(GameObject obj)
	{
		int num = int.Parse(obj.name.Split('|')[0]);
		if (_currentFightLayer == num)
		{
			SetChooseItem(int.Parse(obj.name.Split('|')[0]));
			return;
		}
		if (num > _currentFightLayer)
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QINGTONGGUANQIANZHICENG5288"));
			return;
		}
		AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YITONGGUANGAICENG5289"));
	}

	/// <summary>
	/// Hides every info label first, so a null list clears the panel. Labels are then filled in the
	/// dictionary's enumeration order, one child per entry.
	/// </summary>
	public void SetInfoData(Dictionary<int, string> infoList)
	{
		m_InfoStrDic = infoList;
		NGUITools.SetActiveChildren(m_InfoGrid.gameObject, false);
		if (infoList == null)
		{
			return;
		}
		// Shows nothing if the entries outnumber the label children.
		if (infoList.Count > m_InfoGridTrans.childCount)
		{
			Debug.LogError("显示信息的条数也太多了，放不下了。");
			return;
		}
		int num = 0;
		Dictionary<int, string>.Enumerator enumerator = infoList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			UILabel component = m_InfoGridTrans.GetChild(num).GetComponent<UILabel>();
			component.text = enumerator.Current.Value;
			component.gameObject.SetActive(true);
			num++;
		}
		enumerator.Dispose();
	}

	/// <summary>
	/// Moves the highlight to the item named with this layer, then refreshes the detail panel from
	/// _curFightActivityAllVO rather than from the clicked item.
	/// </summary>
	public void SetChooseItem(int chooseItemId)
	{
		// Selecting the already chosen layer does nothing, so the rewards are not rebuilt twice.
		if (chooseItemObj != null && chooseItemObj.name.Split('|')[0] == chooseItemId.ToString())
		{
			return;
		}
		if (chooseItemObj != null)
		{
			UISprite sprite = GetSprite("ChooseState", chooseItemObj);
			if (sprite != null)
			{
				sprite.gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < m_Grid.transform.childCount; i++)
		{
			// Stops at the first match that has a ChooseState sprite; a match without one is still
			// stored but the search continues.
			if (m_Grid.transform.GetChild(i) != null && m_Grid.transform.GetChild(i).gameObject.name.Split('|')[0] == chooseItemId.ToString())
			{
				chooseItemObj = m_Grid.transform.GetChild(i).gameObject;
				UISprite sprite2 = GetSprite("ChooseState", chooseItemObj);
				if (sprite2 != null)
				{
					sprite2.gameObject.SetActive(true);
					break;
				}
			}
		}
		if (_curFightActivityAllVO != null)
		{
			m_NameLb.text = _curFightActivityAllVO.HuoDongName;
			try
			{
				// The description uses {0} as a line break; a badly formed format string is logged
				// and the old text kept.
				m_DescLb.text = string.Format(_curFightActivityAllVO.HuoDongDes, "\n");
			}
			catch (Exception)
			{
				Debug.LogError("ActivityAll.xml 表格 HuoDongDes配置错误");
			}
			m_RewardGrid.Clear();
			List<Server.Data.GoodsData> list = UIHelper.ParseRewardGoodsListBeautifu(_curFightActivityAllVO.AwardGoods);
			if (list != null && list.Count > 0)
			{
				CrreateRewardGoods(list);
			}
			// Literal backslash-n sequences in the help text become line breaks, and the hint
			// button shows only when help text exists.
			string text = _curFightActivityAllVO.Explain.Replace("\\n", "\n");
			m_HelpLb.text = text;
			m_BtnHint.gameObject.SetActive(!string.IsNullOrEmpty(text));
			if (!_isPassed)
			{
				if (_curFightActivityAllVO.MinLevel > AldaRix.GameEngine.Logic.Global.Data.roleData.Level)
				{
					m_BtnTiaoZhan.isEnabled = false;
				}
				else
				{
					m_BtnTiaoZhan.isEnabled = true;
				}
			}
			// First-clear rewards are appended when the map's step is not below the cleared count
			// and the tower is not fully passed.
			int stepByID = ClimbingTowerDataManager.GetStepByID(_curFightActivityAllVO.HuoDongMap);
			if (stepByID >= _myCurrentLayer && !_isPassed)
			{
				FubenMapVO data = ConfigVO<FubenMapVO>.Instance.GetData(_curFightActivityAllVO.HuoDongMap);
				if (data != null)
				{
					List<Server.Data.GoodsData> rwardList = UIHelper.ParseRewardGoodsListBeautifu2(data.FirstGoodsID, GoodsIcon.GoodsFlagType.ShouTong);
					CrreateRewardGoods(rwardList);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing while the feature is forbidden; cross-server maps and scenes whose UI class is
	/// not 0 only show a hint.
	/// </summary>
	public void OnTiaoZhanBtnClick(GameObject go)
	{
		if (!AldaRix.GameEngine.Logic.Global.IsForbidFun(CurrentGongNengIDs()))
		{
			if (AldaRix.GameEngine.Logic.Global.isKuaFuMap())
			{
				AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
			}
			else if (AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass() != 0)
			{
				AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUNENG5276"));
			}
			else
			{
				EnterFuBen();
			}
		}
	}

	/// <summary>
	/// Enters the map stored after the bar in the selected item's name, after a level check,
	/// showing the network wait indicator until the server replies.
	/// </summary>
	private void EnterFuBen()
	{
		if (chooseItemObj != null)
		{
			ActivityAllVO dataByHuoDongMap = ActivityAllVO.GetDataByHuoDongMap(int.Parse(chooseItemObj.name.Split('|')[1]));
			if (dataByHuoDongMap != null)
			{
				if (dataByHuoDongMap.MinLevel <= AldaRix.GameEngine.Logic.Global.Data.roleData.Level)
				{
					AldaRix.GameFramework.Logic.Super.ShowNetWaiting();
					AldaRix.GameEngine.Network.GameInstance.Game.SpriteEnterFuBen(dataByHuoDongMap.HuoDongMap);
				}
				else
				{
					AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU5278"));
				}
			}
		}
	}

	/// <summary>
	/// Falls back to 0 when no tower config is loaded.
	/// </summary>
	public virtual int SweepCostGold
	{
		get
		{
			int result = 0;
			if (currentClimbingTowerVO != null)
			{
				result = currentClimbingTowerVO.SweepCostGold;
			}
			return result;
		}
	}

	/// <summary>
	/// The confirmation text receives the currency icon, the cost, a count of 1 and the cleared
	/// layer count.
	/// </summary>
	public void OnSaoDangBtnClick(GameObject go)
	{
		if (!AldaRix.GameEngine.Logic.Global.IsForbidFun(CurrentGongNengIDs()))
		{
			if (AldaRix.GameEngine.Logic.Global.isKuaFuMap())
			{
				AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
				return;
			}
			if (_reminSweepNum <= 0)
			{
				AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SAODANGCISHUBUZU5279"));
				return;
			}
			string iconStr = TMLocalization.Get("STR_Common_Gold");
			ISymbolParamParser symbolParamParser = null;
			if (SymbolPaserManager.Inst.TryGetSymbolParser(SymbolFlag.Currency, out symbolParamParser))
			{
				iconStr = symbolParamParser.Encode(1, 1);
			}
			string text = string.Format(TMLocalization.Get("STR_QUERENXIAOHAOSAODANG5280"), iconStr, SweepCostGold, 1, _myCurrentLayer);
			// Money is checked only after confirming: too little gold opens the gold guide, and
			// enough sends the sweep request for this tower type.
			DalbeNo.MessageBox(text, delegate
			{
				if (SweepCostGold > AldaRix.GameEngine.Logic.Global.Data.roleData.Money1)
				{
					AldaRix.GameFramework.Logic.Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null);
				}
				else
				{
					AldaRix.GameEngine.Network.GameInstance.Game.Send_CMD_SPR_TOWER_SWEEP(CurrentTowerType());
				}
			});
		}
	}

	/// <summary>
	/// Opens the help panel and lazily creates a blurred backdrop under it, sized to the first UI
	/// root.
	/// </summary>
	protected void OnBtnHintClick(GameObject go)
	{
		m_HelpPanel.SetActive(true);
		if (!blurObj)
		{
			blurObj = new GameObject("helpBlur");
			Transform transform = blurObj.transform;
			transform.SetParent(m_HelpPanel.transform);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
		}
		if (!m_HelpBlurTex)
		{
			m_HelpBlurTex = blurObj.AddComponent<UITexture>();
			NGUITools.AddMissingComponent<TMUIAdaption>(blurObj);
		}
		// The blur is captured only when the texture is empty or forceUpdate is set, and any
		// previous render texture is released first.
		if (!(m_HelpBlurTex == null) && (m_HelpBlurTex.mainTexture == null || forceUpdate))
		{
			if ((bool)m_HelpBlurTex.mainTexture)
			{
				UIManage.GetInstance().ReleaseBlurSceneBackground(m_HelpBlurTex.mainTexture as RenderTexture, false);
			}
			m_HelpBlurTex.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
			m_HelpBlurTex.height = UIRoot.list[0].manualHeight;
			m_HelpBlurTex.width = UIRoot.list[0].manualWidth;
		}
	}

	/// <summary>
	/// The near-invisible collider acts as a tap-anywhere dismiss for the help panel.
	/// </summary>
	protected void OnColliderClick(GameObject go)
	{
		m_HelpPanel.SetActive(false);
	}

	/// <summary>
	/// Counts dungeon ids inclusively: ids 1001 to 1050 give 50 layers, and with no config this
	/// yields 0-0+1 = 1.
	/// </summary>
	public int MaxLayer
	{
		get
		{
			return MaxLevelFuBenID - MinLevelFuBenID + 1;
		}
	}

	public virtual int MinLevelFuBenID
	{
		get
		{
			if (currentClimbingTowerVO == null)
			{
				return 0;
			}
			return currentClimbingTowerVO.FuBenIDMin;
		}
	}

	public virtual int MaxLevelFuBenID
	{
		get
		{
			if (currentClimbingTowerVO == null)
			{
				return 0;
			}
			return currentClimbingTowerVO.FuBenIDMax;
		}
	}

	/// <summary>
	/// Total sweep allowance from config, 0 when no config is loaded.
	/// </summary>
	private int totalSweepNum
	{
		get
		{
			if (currentClimbingTowerVO == null)
			{
				return 0;
			}
			return currentClimbingTowerVO.SweepTimes;
		}
	}

	/// <summary>
	/// Reuses grid child i when it exists; otherwise clones the DiffcultItem template into the
	/// grid.
	/// </summary>
	public GameObject ItemObjPool(int i = 0)
	{
		GameObject gameObject = null;
		gameObject = ((i >= m_Grid.transform.childCount) ? NGUITools.AddChild(m_Grid.gameObject, m_DiffcultItem) : m_Grid.transform.GetChild(i).gameObject);
		gameObject.SetActive(true);
		return gameObject;
	}

	/// <summary>
	/// Only acts when open. It clears the static instance, releases the blur render texture and
	/// drops the activity list before the base close.
	/// </summary>
	public override void Close()
	{
		if (m_bIsOpen)
		{
			_instance = null;
			if ((bool)m_HelpBlurTex)
			{
				UIManage.GetInstance().ReleaseBlurSceneBackground(m_HelpBlurTex.mainTexture as RenderTexture, true);
				m_HelpBlurTex.mainTexture = null;
			}
			m_ActivityAllVo = null;
			base.Close();
		}
	}
}
