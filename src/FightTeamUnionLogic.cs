/*
 * Full-screen window whose prefab is loaded by Open. After a successful load, InitializeComponent
 * looks up each button, sprite, label, panel, scroll view and grid by the child name in the
 * matching string constant and stores it in a field. It also reads the UIInput component of the
 * search input object. Rows for the main grid come from ZMObjPool, which reuses deactivated rows
 * before it clones the Item template under Gird. A failed load closes the window at once.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using System.Collections.Generic;
using UnityEngine;

public class FightTeamUnionLogic : TMUIBase
{
	/// <summary>
	/// Each constant is the exact child object name passed to a Get lookup in InitializeComponent;
	/// renaming a node in the prefab means changing the matching string here.
	/// </summary>
	private const string Item_Btn_Look = "Item_Btn_Look";

	private const string Btn_UnionInfo = "Btn_UnionInfo";

	private const string Btn_DeleteInput = "Btn_DeleteInput";

	private const string Btn_Search = "Btn_Search";

	private const string UnionInfo_CBox_Apply = "UnionInfo_CBox_Apply";

	private const string UnionInfo_CBox_Info = "UnionInfo_CBox_Info";

	private const string UnionInfoApply_Item_Btn_Agree = "UnionInfoApply_Item_Btn_Agree";

	private const string UnionInfoApply_Item_Btn_Refuse = "UnionInfoApply_Item_Btn_Refuse";

	private const string DetailInfo_Btn_Close = "DetailInfo_Btn_Close";

	private const string DetailInfo_Btn_Left = "DetailInfo_Btn_Left";

	private const string DetailInfo_Btn_Right = "DetailInfo_Btn_Right";

	private const string Item_Spr_DiDui = "Item_Spr_DiDui";

	private const string Item_Spr_Friend = "Item_Spr_Friend";

	private const string UnionInfo_CBox_Spr_Apply = "UnionInfo_CBox_Spr_Apply";

	private const string UnionInfo_CBox_Spr_Info = "UnionInfo_CBox_Spr_Info";

	private const string Item_Lbl_ZhanMengName = "Item_Lbl_ZhanMengName";

	private const string Item_Lbl_MengZhu = "Item_Lbl_MengZhu";

	private const string Item_Lbl_ZhanLi = "Item_Lbl_ZhanLi";

	private const string Item_Lbl_Level = "Item_Lbl_Level";

	private const string Item_Lbl_MerCount = "Item_Lbl_MerCount";

	private const string Lbl_DiDuiCount = "Lbl_DiDuiCount";

	private const string Lbl_FriendCount = "Lbl_FriendCount";

	private const string Lbl_FriendCount2 = "Lbl_FriendCount2";

	private const string UnionInfoApply_Item_Lbl_ZhanMengName = "UnionInfoApply_Item_Lbl_ZhanMengName";

	private const string UnionInfoApply_Item_Lbl_Level = "UnionInfoApply_Item_Lbl_Level";

	private const string UnionInfoApply_Item_Lbl_MengZhu = "UnionInfoApply_Item_Lbl_MengZhu";

	private const string UnionInfoApply_Item_Lbl_MerCount = "UnionInfoApply_Item_Lbl_MerCount";

	private const string UnionInfoEvent_Item_Lbl_Info = "UnionInfoEvent_Item_Lbl_Info";

	private const string UnionInfoEvent_Item_Lbl_Time = "UnionInfoEvent_Item_Lbl_Time";

	private const string DetailInfo_Lbl_TeamName = "DetailInfo_Lbl_TeamName";

	private const string DetailInfo_Lbl_MengZhu = "DetailInfo_Lbl_MengZhu";

	private const string DetailInfo_Lbl_ZhanLi = "DetailInfo_Lbl_ZhanLi";

	private const string DetailInfo_Lbl_Level = "DetailInfo_Lbl_Level";

	private const string DetailInfo_Lbl_MerCount = "DetailInfo_Lbl_MerCount";

	private const string DetailInfo_Lbl_Union = "DetailInfo_Lbl_Union";

	private const string DetailInfo_Lbl_DiDui = "DetailInfo_Lbl_DiDui";

	private const string Item = "Item";

	private const string UnionInfoPanel = "UnionInfoPanel";

	private const string Input_Search = "Input_Search";

	private const string UnionInfo_Btn_Close = "UnionInfo_Btn_Close";

	private const string UnionInfoApplyPanel = "UnionInfoApplyPanel";

	private const string UnionInfoApply_Item = "UnionInfoApply_Item";

	private const string UnionInfoEventPanel = "UnionInfoEventPanel";

	private const string UnionInfoEvent_Item = "UnionInfoEvent_Item";

	private const string SearchArea = "SearchArea";

	private const string DetailInfoPanel = "DetailInfoPanel";

	private const string DetailInfoHaveBtn = "DetailInfoHaveBtn";

	private const string DetailInfoNoBtn = "DetailInfoNoBtn";

	private const string ScrollView = "ScrollView";

	private const string UnionInfoApply_ScrollView = "UnionInfoApply_ScrollView";

	private const string UnionInfoEvent_ScrollView = "UnionInfoEvent_ScrollView";

	private const string Gird = "Gird";

	private const string UnionInfoApply_Gird = "UnionInfoApply_Gird";

	private const string UnionInfoEvent_Gird = "UnionInfoEvent_Gird";

	/// <summary>
	/// The fields below are assigned only in InitializeComponent after a successful load, so they
	/// hold nothing usable before then.
	/// </summary>
	private TMButton m_Item_Btn_Look;

	private TMButton m_Btn_UnionInfo;

	private TMButton m_Btn_DeleteInput;

	private TMButton m_Btn_Search;

	private TMButton m_UnionInfo_CBox_Apply;

	private TMButton m_UnionInfo_CBox_Info;

	private TMButton m_UnionInfoApply_Item_Btn_Agree;

	private TMButton m_UnionInfoApply_Item_Btn_Refuse;

	private TMButton m_DetailInfo_Btn_Close;

	private TMButton m_DetailInfo_Btn_Left;

	private TMButton m_DetailInfo_Btn_Right;

	private UISprite m_Item_Spr_DiDui;

	private UISprite m_Item_Spr_Friend;

	private UISprite m_UnionInfo_CBox_Spr_Apply;

	private UISprite m_UnionInfo_CBox_Spr_Info;

	private UILabel m_Item_Lbl_ZhanMengName;

	private UILabel m_Item_Lbl_MengZhu;

	private UILabel m_Item_Lbl_ZhanLi;

	private UILabel m_Item_Lbl_Level;

	private UILabel m_Item_Lbl_MerCount;

	private UILabel m_Lbl_DiDuiCount;

	private UILabel m_Lbl_FriendCount;

	private UILabel m_Lbl_FriendCount2;

	private UILabel m_UnionInfoApply_Item_Lbl_ZhanMengName;

	private UILabel m_UnionInfoApply_Item_Lbl_Level;

	private UILabel m_UnionInfoApply_Item_Lbl_MengZhu;

	private UILabel m_UnionInfoApply_Item_Lbl_MerCount;

	private UILabel m_UnionInfoEvent_Item_Lbl_Info;

	private UILabel m_UnionInfoEvent_Item_Lbl_Time;

	private UILabel m_DetailInfo_Lbl_TeamName;

	private UILabel m_DetailInfo_Lbl_MengZhu;

	private UILabel m_DetailInfo_Lbl_ZhanLi;

	private UILabel m_DetailInfo_Lbl_Level;

	private UILabel m_DetailInfo_Lbl_MerCount;

	private UILabel m_DetailInfo_Lbl_Union;

	private UILabel m_DetailInfo_Lbl_DiDui;

	private GameObject m_Item;

	private GameObject m_UnionInfoPanel;

	private GameObject m_Input_Search;

	private GameObject m_UnionInfo_Btn_Close;

	private GameObject m_UnionInfoApplyPanel;

	private GameObject m_UnionInfoApply_Item;

	private GameObject m_UnionInfoEventPanel;

	private GameObject m_UnionInfoEvent_Item;

	private GameObject m_SearchArea;

	private GameObject m_DetailInfoPanel;

	private GameObject m_DetailInfoHaveBtn;

	private GameObject m_DetailInfoNoBtn;

	private UIScrollView m_ScrollView;

	private UIScrollView m_UnionInfoApply_ScrollView;

	private UIScrollView m_UnionInfoEvent_ScrollView;

	private UIGrid m_Gird;

	private UIGrid m_UnionInfoApply_Gird;

	private UIGrid m_UnionInfoEvent_Gird;

	/// <summary>
	/// Read as a component of the Input_Search object rather than looked up by name; it stays null
	/// if that object has no UIInput.
	/// </summary>
	private UIInput InputSearch;

	/// <summary>
	/// Every row that ZMObjPool has created under m_Gird; a row whose activeSelf is false counts as
	/// free for reuse.
	/// </summary>
	private List<GameObject> ZMItemList = new List<GameObject>();

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_FightTeamUnion;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public override void Open()
	{
		// An already open window is closed before it is reopened, so the prefab is always loaded
		// onto a closed window.
		base.m_bIsFullScreenUI = true;
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_FightTeamUnion_PATH);
		OpenForm();
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	public override void Close()
	{
		base.Close();
	}

	/// <summary>
	/// The lookups run in field order; InputSearch comes last because it needs m_Input_Search to be
	/// found first.
	/// </summary>
	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
		}
		else
		{
			m_Item_Btn_Look = GetTMButton("Item_Btn_Look");
			m_Btn_UnionInfo = GetTMButton("Btn_UnionInfo");
			m_Btn_DeleteInput = GetTMButton("Btn_DeleteInput");
			m_Btn_Search = GetTMButton("Btn_Search");
			m_UnionInfo_CBox_Apply = GetTMButton("UnionInfo_CBox_Apply");
			m_UnionInfo_CBox_Info = GetTMButton("UnionInfo_CBox_Info");
			m_UnionInfoApply_Item_Btn_Agree = GetTMButton("UnionInfoApply_Item_Btn_Agree");
			m_UnionInfoApply_Item_Btn_Refuse = GetTMButton("UnionInfoApply_Item_Btn_Refuse");
			m_DetailInfo_Btn_Close = GetTMButton("DetailInfo_Btn_Close");
			m_DetailInfo_Btn_Left = GetTMButton("DetailInfo_Btn_Left");
			m_DetailInfo_Btn_Right = GetTMButton("DetailInfo_Btn_Right");
			m_Item_Spr_DiDui = GetSprite("Item_Spr_DiDui");
			m_Item_Spr_Friend = GetSprite("Item_Spr_Friend");
			m_UnionInfo_CBox_Spr_Apply = GetSprite("UnionInfo_CBox_Spr_Apply");
			m_UnionInfo_CBox_Spr_Info = GetSprite("UnionInfo_CBox_Spr_Info");
			m_Item_Lbl_ZhanMengName = GetLabel("Item_Lbl_ZhanMengName");
			m_Item_Lbl_MengZhu = GetLabel("Item_Lbl_MengZhu");
			m_Item_Lbl_ZhanLi = GetLabel("Item_Lbl_ZhanLi");
			m_Item_Lbl_Level = GetLabel("Item_Lbl_Level");
			m_Item_Lbl_MerCount = GetLabel("Item_Lbl_MerCount");
			m_Lbl_DiDuiCount = GetLabel("Lbl_DiDuiCount");
			m_Lbl_FriendCount = GetLabel("Lbl_FriendCount");
			m_Lbl_FriendCount2 = GetLabel("Lbl_FriendCount2");
			m_UnionInfoApply_Item_Lbl_ZhanMengName = GetLabel("UnionInfoApply_Item_Lbl_ZhanMengName");
			m_UnionInfoApply_Item_Lbl_Level = GetLabel("UnionInfoApply_Item_Lbl_Level");
			m_UnionInfoApply_Item_Lbl_MengZhu = GetLabel("UnionInfoApply_Item_Lbl_MengZhu");
			m_UnionInfoApply_Item_Lbl_MerCount = GetLabel("UnionInfoApply_Item_Lbl_MerCount");
			m_UnionInfoEvent_Item_Lbl_Info = GetLabel("UnionInfoEvent_Item_Lbl_Info");
			m_UnionInfoEvent_Item_Lbl_Time = GetLabel("UnionInfoEvent_Item_Lbl_Time");
			m_DetailInfo_Lbl_TeamName = GetLabel("DetailInfo_Lbl_TeamName");
			m_DetailInfo_Lbl_MengZhu = GetLabel("DetailInfo_Lbl_MengZhu");
			m_DetailInfo_Lbl_ZhanLi = GetLabel("DetailInfo_Lbl_ZhanLi");
			m_DetailInfo_Lbl_Level = GetLabel("DetailInfo_Lbl_Level");
			m_DetailInfo_Lbl_MerCount = GetLabel("DetailInfo_Lbl_MerCount");
			m_DetailInfo_Lbl_Union = GetLabel("DetailInfo_Lbl_Union");
			m_DetailInfo_Lbl_DiDui = GetLabel("DetailInfo_Lbl_DiDui");
			m_Item = GetGameObject("Item");
			m_UnionInfoPanel = GetGameObject("UnionInfoPanel");
			m_Input_Search = GetGameObject("Input_Search");
			m_UnionInfo_Btn_Close = GetGameObject("UnionInfo_Btn_Close");
			m_UnionInfoApplyPanel = GetGameObject("UnionInfoApplyPanel");
			m_UnionInfoApply_Item = GetGameObject("UnionInfoApply_Item");
			m_UnionInfoEventPanel = GetGameObject("UnionInfoEventPanel");
			m_UnionInfoEvent_Item = GetGameObject("UnionInfoEvent_Item");
			m_SearchArea = GetGameObject("SearchArea");
			m_DetailInfoPanel = GetGameObject("DetailInfoPanel");
			m_DetailInfoHaveBtn = GetGameObject("DetailInfoHaveBtn");
			m_DetailInfoNoBtn = GetGameObject("DetailInfoNoBtn");
			m_ScrollView = GetUIScrollView("ScrollView");
			m_UnionInfoApply_ScrollView = GetUIScrollView("UnionInfoApply_ScrollView");
			m_UnionInfoEvent_ScrollView = GetUIScrollView("UnionInfoEvent_ScrollView");
			m_Gird = GetGrid("Gird");
			m_UnionInfoApply_Gird = GetGrid("UnionInfoApply_Gird");
			m_UnionInfoEvent_Gird = GetGrid("UnionInfoEvent_Gird");
			InputSearch = m_Input_Search.GetComponent<UIInput>();
		}
	}

	public void ShowBangPaiData()
	{
	}

	/// <summary>
	/// Reactivates and returns the first inactive pooled row. Only when every pooled row is active
	/// does it clone m_Item under m_Gird and record the clone. Example: with three rows where the
	/// second is inactive, the second is returned; with all three active, a fourth row is created.
	/// </summary>
	private GameObject ZMObjPool()
	{
		GameObject result = null;
		for (int i = 0; i < ZMItemList.Count; i++)
		{
			GameObject gameObject = ZMItemList[i];
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
				return gameObject;
			}
		}
		// New rows are parented to the grid, so they stay there while inactive and the scan above
		// finds them again.
		result = NGUITools.AddChild(m_Gird.gameObject, m_Item);
		result.SetActive(true);
		ZMItemList.Add(result);
		return result;
	}

	public void InitUnionInfoPanel()
	{
	}

	public void InitDetailInfoPanel()
	{
	}
}
