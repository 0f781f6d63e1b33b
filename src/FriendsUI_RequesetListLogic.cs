/*
 * A list window of pending friend applications in which the player ticks rows and accepts or
 * refuses them in one request. SetData rebuilds one row per application, newest first, and
 * switches between the empty and filled layouts. A select-all toggle and the per-row clicks keep
 * each other in step through mItems. Apply and Refuse send the same translate-friend command, with
 * op type 0 or 1 and the ticked role ids. mItems is set to null by Close and recreated by Open, so
 * handlers that use it only work while the window is open. A blurred background sits on Mask, and
 * clicking it closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using Server.Protocol;
using Server.Data;
using Server.Tools;
using Share.Protocol;
using AldaRix.GameEngine;

public class FriendsUI_RequesetListLogic : TMUIBase {

	protected const String btnClose = "btnClose";
	protected const String BtnApply = "BtnApply";
	protected const String BtnRefuse = "BtnRefuse";
	protected const String BtnCancel = "BtnCancel";
	protected const String QJBG = "QJBG";
	protected const String NoRequestHint = "NoRequestHint";
	protected const String Mask = "Mask";

	protected const String toggleSelectAll = "toggleSelectAll";
	protected const String NoRequest = "NoRequest";
	protected const String HaveRequest = "HaveRequest";
	protected const String FriendRequestItem = "FriendRequestItem";
	protected const String listBox = "listBox";

	protected TMButton m_btnClose;
	protected TMButton m_BtnApply;
	protected TMButton m_BtnRefuse;
	protected TMButton m_BtnCancel;
	protected UISprite m_QJBG;
	protected UILabel m_NoRequestHint;
	protected UITexture m_Mask;

	protected UIToggle m_toggleSelectAll;
	protected GameObject m_NoRequest;
	protected GameObject m_HaveRequest;
	protected GameObject m_FriendRequestItem;
	protected UIGrid m_listBox;


	/// <summary>
	/// Holds the row components in display order, which is the order used by the select-all logic
	/// and GetSelectRoleIdList.
	/// </summary>
	private	List<global::FriendRequestItem> mItems = new List<global::FriendRequestItem>();
	public override E_UIWindows_Type UIWinowsType() {
		return E_UIWindows_Type.E_UIWindows_FriendUIRequestList;
	}
	public override E_UIWindow_Level UIWindowLevel() {
		return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
	}
	public override void Open() {
		if (isOpen()) {
			Close();
		}
		// Recreated here because Close leaves this field null.
		mItems = new List<global::FriendRequestItem>();
		base.Open();
		LoadUIByPath(UIConst.UI_Friends_RequestListPath);
		OpenForm();
	}
	public override void Close() {
		mItems.Clear();
		mItems = null;
		base.Close();
		// The blur texture is released only when the mask holds one, and the click hook is cleared
		// with it.
		if (m_Mask && m_Mask.mainTexture) {
			UIEventListener.Get(m_Mask.gameObject).onClick = null;
			UIManage.GetInstance().ReleaseBlurSceneBackground(m_Mask.mainTexture as RenderTexture, false);
			m_Mask.mainTexture = null;
		}
	}
	protected override void InitializeComponent(bool bSuccess) {
		if (!bSuccess) {
			Close();
			return;
		}
		m_btnClose = GetTMButton(btnClose);
		m_BtnApply = GetTMButton(BtnApply);
		m_BtnRefuse = GetTMButton(BtnRefuse);
		m_BtnCancel = GetTMButton(BtnCancel);
		m_QJBG = GetSprite(QJBG);
		m_NoRequestHint = GetLabel(NoRequestHint);
		m_Mask = GetUITexture(Mask);

		m_toggleSelectAll = GetToggle(toggleSelectAll);
		m_NoRequest = GetGameObject(NoRequest);
		m_HaveRequest = GetGameObject(HaveRequest);
		m_FriendRequestItem = GetGameObject(FriendRequestItem);
		m_listBox = GetGrid(listBox);
		if (m_Mask != null && m_Mask.mainTexture == null) {
			m_Mask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
		}
	}

    /// <summary>
    /// Widens the window and moves its decorations by fixed hierarchy paths. Transform.Find returns
    /// null for a missing child, so renaming a node in the prefab throws a NullReferenceException
    /// here.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        //大
        (m_HaveRequest.transform.parent.Find("bg").Find("Bak").GetComponent<UITexture>()).width = 1100;
        (m_HaveRequest.transform.parent.Find("bg").Find("Sprite").GetComponent<UISprite>()).width = 800;
        m_btnClose.transform.localPosition = new Vector3(440f, 231f, 0f);
        m_toggleSelectAll.transform.localPosition = new Vector3(-220f, -210f, 0f);
        m_HaveRequest.transform.parent.Find("GanTanHao").localPosition = new Vector3(-380f,185f,0f);
        m_HaveRequest.transform.Find("TitleObj").Find("TitleBg").GetComponent<UISprite>().width = 800;
        m_HaveRequest.transform.Find("TitleObj").Find("HuaWen").localPosition = new Vector3(-360f, 0f, 0f);
        m_HaveRequest.transform.Find("TitleObj").Find("ZhuangShis").Find("ZhuangShi1").localPosition = new Vector3(-330f, 0f, 0f);
        m_HaveRequest.transform.Find("TitleObj").Find("ZhuangShis").Find("ZhuangShi2").localPosition = new Vector3(-195f, 0f, 0f);
        m_HaveRequest.transform.Find("TitleObj").Find("ZhuangShis").Find("ZhuangShi3").localPosition = new Vector3(-37f, 0f, 0f);
        m_HaveRequest.transform.Find("TitleObj").Find("ZhuangShis").Find("ZhuangShi4").localPosition = new Vector3(250f, 0f, 0f);
        // The clip region is kept the same width (800) as the widened title background and rows.
        m_listBox.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(63f,-17f,800f,280f);

        // This edits the row template, not a row, so every row cloned later in SetData inherits
        // the checkbox position and the 800 width.
        m_FriendRequestItem.GetComponent<global::FriendRequestItem>().chkSelected.transform.localPosition = new Vector3(-325f,0f,0f);
		m_FriendRequestItem.GetComponent<global::FriendRequestItem>().texBak.width = 800;
    }

	protected override void OnUILoadFinish(bool bSuccess) {
		InitCtrl();
		InitTextInPrefabs();
		// The rows are filled from the cached application list through OnInitLocalFinish rather
		// than being built directly here.
		OnInitLocalFinish = delegate() {
			SetData(Global.Data.FriendApplyList);
		};
		// Opening the list removes the queued friend-add hint, if the hint queue exists.
		HintQueueUILogic huui = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
		if (huui != null) {
			huui.RemoveHint(HintQueueUILogic.HintTypes.HaoYouTianJia, false);
		}
	}
	public override void Release() {
		base.Release();
	}
	private void InitCtrl() {
		m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
		m_BtnApply.MouseLeftButtonUp = OnBtnApplyClick;
		m_BtnRefuse.MouseLeftButtonUp = OnBtnRefuseClick;
		m_BtnCancel.MouseLeftButtonUp = OnBtnCancelClick;
		UIEventListener.Get(m_Mask.gameObject).onClick = OnbtnCloseClick;
		EventDelegate.Add(m_toggleSelectAll.onChange, OnSelectAllTogglChange);
	}

	void OnbtnCloseClick(GameObject go) {
		DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUIRequestList, false, false, true, true);
	}
	void OnBtnApplyClick(GameObject go) {
		List<int> roleIdList = GetSelectRoleIdList();
		// With nothing ticked, only a hint is shown and no message is sent.
		if (roleIdList == null || roleIdList.Count <= 0) {
			Super.HintMainText(TMLocalization.Get("STR_QINGGOUXUANXIANGYAOCAO5997"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}
		int RoleID = GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID;
		FriendTranslate data = new FriendTranslate();
		// Op type 0 is used for Apply and 1 for Refuse; the rest of the payload is built the same
		// way.
		data.nOpType = 0;
		data.nRoleID = RoleID;
		data.nTargetRoleIDs = roleIdList;
		// The payload is the current session's role id plus the ticked target ids.
		GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_TRANSLATE_FRIEND, DataHelperEx.ObjectToBytes<FriendTranslate>(data));
	}
	void OnBtnRefuseClick(GameObject go) {
		List<int> roleIdList = GetSelectRoleIdList();
		if (roleIdList == null || roleIdList.Count <= 0) {
			Super.HintMainText(TMLocalization.Get("STR_QINGGOUXUANXIANGYAOCAO5997"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}
		int RoleID = GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID;
		FriendTranslate data = new FriendTranslate();
		data.nOpType = 1;
		data.nRoleID = RoleID;
		data.nTargetRoleIDs = roleIdList;
		GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_TRANSLATE_FRIEND, DataHelperEx.ObjectToBytes<FriendTranslate>(data));
	}

	void OnBtnCancelClick(GameObject go) {
		DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUIRequestList, false, false, true, true);
	}

	void OnFriendRequestItemClick(GameObject go) {
		global::FriendRequestItem item = go.GetComponent<global::FriendRequestItem>();
		if (item == null) {
			return;
		}
		item.SelectedState = !item.SelectedState;
		// The row click flips that row and then recomputes whether every row is ticked. An empty
		// or null list gives false.
		bool value = mItems != null && mItems.Count > 0;
		if (mItems != null) {
			for (int i = 0; i < mItems.Count; i++) {
				if (!mItems[i].SelectedState) {
					value = false;
					break;
				}
			}
		}
		if (m_toggleSelectAll != null && m_toggleSelectAll.value != value) {
			// The handler is detached while the value is set, so OnSelectAllTogglChange cannot
			// push the new value back onto every row. For example, unticking one of three rows
			// turns the toggle off without clearing the other two.
			EventDelegate.Remove(m_toggleSelectAll.onChange, OnSelectAllTogglChange);
			m_toggleSelectAll.value = value;
			EventDelegate.Add(m_toggleSelectAll.onChange, OnSelectAllTogglChange);
		}

	}
	void OnSelectAllTogglChange() {
		// Copies the toggle's value onto every row.
		mItems.ForEach(ui => { ui.SelectedState = m_toggleSelectAll.value; });
	}
	void InitTextInPrefabs() {

	}

	List<int> GetSelectRoleIdList() {
		// Collects RoleID from ticked rows in display order; the result is empty, never null.
		List<int> list = new List<int>();
		for (int i = 0; i < mItems.Count; i++) {
			if (mItems[i].SelectedState) {
				list.Add(mItems[i].RoleID);
			}
		}
		return list;
	}

	public void SetData(List<FriendapplyProperty> datas) {
		// Both the item list and the grid's children are cleared, so calling SetData again
		// replaces the rows rather than adding to them.
		mItems.Clear();
		NGUITools.DestroyGridChild(m_listBox);
		bool haveRequest = datas != null && datas.Count > 0;
		m_NoRequest.SetActive(!haveRequest);
		m_QJBG.gameObject.SetActive(!haveRequest);
		m_NoRequestHint.gameObject.SetActive(!haveRequest);
		m_BtnApply.gameObject.SetActive(haveRequest);
		m_BtnRefuse.gameObject.SetActive(haveRequest);
		m_toggleSelectAll.gameObject.SetActive(haveRequest);
		m_BtnCancel.gameObject.SetActive(!haveRequest);
		// Reset while mItems is empty, so the later switch to true counts as a change.
		m_toggleSelectAll.value = false;
		if (haveRequest) {
			// Sorts descending by apply_datetime: for times 100 and 200 the comparer gives 200 -
			// 100 = 100 > 0, so the 200 entry comes first.
			datas.Sort((a, b) => {
				return b.apply_datetime - a.apply_datetime;
			});
			for (int i = 0; i < datas.Count; i++) {
				GameObject go = NGUITools.AddChild(m_listBox.gameObject, m_FriendRequestItem);
				global::FriendRequestItem friendRequestItem = go.GetComponent<global::FriendRequestItem>();
				friendRequestItem.RoleID = datas[i].applicant_roleid;
				friendRequestItem.RoleName = datas[i].applicant_rolename;
                friendRequestItem.Occupation = Global.GetOccupationStr((Occupation)datas[i].applicant_occ);

				// Levels of 400 and up go through Global.SetLevel; lower ones show plainly, so 57
				// gives "Lv57".
				if (datas[i].applicant_level >= 400)
					friendRequestItem.RoleLevel = Global.SetLevel(datas[i].applicant_level, true,true);
				else
					friendRequestItem.RoleLevel = "Lv" + datas[i].applicant_level.ToString();

				friendRequestItem.ZhanLi = datas[i].applicant_fight.ToString();
				friendRequestItem.RequestTime = datas[i].apply_datetime;
				// Only even-index rows show their background, which gives alternating stripes:
				// rows 0, 2 and 4 are shaded.
				if (i % 2 != 0) {
					friendRequestItem.texBak.gameObject.SetActive(false);
				}
				else
				{
					friendRequestItem.texBak.gameObject.SetActive(true);
				}
				UIEventListener.Get(friendRequestItem.gameObject).onClick = OnFriendRequestItemClick;
				mItems.Add(friendRequestItem);
			}
			// Through the onChange handler, this ticks every new row, so all requests start out
			// selected.
			m_toggleSelectAll.value = true;
		}
	}
}
