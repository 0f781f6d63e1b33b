/*
 * A dialog where the player types a role name to add as a friend, enemy or blocked player,
 * depending on the source chosen in SetData. A search shows a hint when the input is empty and a
 * message box that clears the input when the name is the player's own. A hint names the list if
 * the name is already there. Otherwise the name and source are sent as a search command and the
 * input is cleared. Clicking the blurred mask, Close or Cancel closes the window.
 */
using System;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Server.Tools;

public class FriendsUI_SearchLogic : TMUIBase {

	protected const String btnClose = "btnClose";
	protected const String btnSearch = "btnSearch";
	protected const String CancelBtn = "CancelBtn";
	protected const String userNameLb = "userNameLb";
	protected const String TitleLb = "TitleLb";
	protected const String UserNameHint = "UserNameHint";
	protected const String HintLb = "HintLb";
	protected const String Mask = "Mask";
	protected const String InputUserName = "InputUserName";

	protected TMButton m_btnClose;
	protected TMButton m_btnSearch;
	protected TMButton m_CancelBtn;
	protected UILabel m_userNameLb;
	protected UILabel m_TitleLb;
	protected UILabel m_UserNameHint;
	protected UILabel m_HintLb;
	protected UITexture m_Mask;
	protected GameObject m_InputUserName;

	private UIInput m_Input;
	/// <summary>
	/// Set only by SetData and passed unchanged to the search command, so it decides which kind of
	/// add the search performs.
	/// </summary>
	private FriendsSearchResultDataSource mDataSource;
	public override E_UIWindow_Level UIWindowLevel() {
		return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}

	public override E_UIWindows_Type UIWinowsType() {
		return E_UIWindows_Type.E_UIWindows_FriendUISearch;
	}
	public override void Open() {
		// Marked full screen before base.Open runs.
		m_bIsFullScreenUI = true;
		if (isOpen()) {
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_Friends_SearchPath);
		OpenForm();
	}
	public override void Close() {
		base.Close();
		// The mask handler is removed with -= to match the += in InitCtrl, and the blur texture is
		// released only when the mask holds one.
		if (m_Mask && m_Mask.mainTexture) {
			UIEventListener.Get(m_Mask.gameObject).onClick -= OnNoBTnClick;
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
		m_btnSearch = GetTMButton(btnSearch);
		m_CancelBtn = GetTMButton(CancelBtn);
		m_userNameLb = GetLabel(userNameLb);
		m_TitleLb = GetLabel(TitleLb);
		m_UserNameHint = GetLabel(UserNameHint);
		m_HintLb = GetLabel(HintLb);
		m_Mask = GetUITexture(Mask);
		m_InputUserName = GetGameObject(InputUserName);
		m_Input = m_InputUserName.GetComponent<UIInput>();
		if (m_Mask != null && m_Mask.mainTexture == null) {
			m_Mask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
		}
        if (m_btnClose != null)
        {
            m_btnClose.MouseLeftButtonUp = delegate(GameObject e)
            {
                Close();
            };
        }

	}

    protected override void OnUILoadFinish(bool bSuccess)
    {
		// InitCtrl replaces the close-button delegate set in InitializeComponent with
		// OnNoBTnClick; both close the window.
		InitCtrl();
		InitTextInPrefabs();
	}

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
	public override void Release() {
		base.Release();
	}
	private void InitCtrl() {
		UIEventListener.Get(m_InputUserName).onClick = OnClickInput;
		m_btnClose.MouseLeftButtonUp = OnNoBTnClick;
		m_CancelBtn.MouseLeftButtonUp = OnNoBTnClick;
		m_btnSearch.MouseLeftButtonUp = OnYesBtnClick;
		UIEventListener.Get(m_Mask.gameObject).onClick += OnNoBTnClick;
	}
	public void OnClickInput(GameObject g) {
	}
	void InitTextInPrefabs() {
	}
	void OnYesBtnClick(GameObject go) {
		if (!String.IsNullOrEmpty(m_Input.value)) {
			// An exact string match against the player's own formatted role name.
			if (m_Input.value == Global.FormatRoleName(Global.Data.roleData)) {
				DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_BUNENGTIANJIAZIJI5998"), ClearInput,false);
				return;
			}

			// A non-null result means the name is already in one of the local lists, so no search
			// is sent.
			FriendData friend = Global.FindFriendData(m_Input.value);
			if (friend == null) {
				string roleName = m_Input.value;
				Global.SendEvent("600", TMLocalization.Get("STR_TIANJIAHAOYOUCISHU5999"));
				GameInstance.Game.SpriteSearchFriendCmd(mDataSource, roleName);
				m_Input.value = string.Empty;
			} else {
				string typeName = TMLocalization.Get("STR_HAOYOU978");
				// FriendType 1 and 2 select other list names; any other value keeps the friend
				// label.
				if (friend.FriendType == 1) {
					typeName = TMLocalization.Get("STR_PINGBI1712");
				} else if (friend.FriendType == 2) {
					typeName = TMLocalization.Get("STR_SUDI51");
				}
				Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_YIJINGZAILIEBIAOZHONG3370"), m_Input.value, typeName), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			}
		}
		else {
			Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MINGZIBUNENGWEIKONG6000")), 0, MainHintLogic.HintIconType.Goods, -1, -1);
		}
	}

	void OnNoBTnClick(GameObject go) {
		Close();
	}
	/// <summary>
	/// This overload has the callback signature the message box needs; the public parameterless one
	/// does the same for other callers.
	/// </summary>
	void ClearInput(GameObject go) {
		m_Input.value = String.Empty;
	}

	public void SetData(FriendsSearchResultDataSource dataSourceType) {
		mDataSource = dataSourceType;
		String titleValue = String.Empty;
		// A source outside the three cases leaves the title empty.
		switch (mDataSource) {
			case FriendsSearchResultDataSource.SearchFriends:
				titleValue = TMLocalization.Get("STR_TIANJIAHAOYOU411");
				break;
			case FriendsSearchResultDataSource.SearchEnemy:
				titleValue = TMLocalization.Get("STR_TIANJIASUDI348");
				break;
			case FriendsSearchResultDataSource.SearchShield:
				titleValue = TMLocalization.Get("STR_TIANJIAPINGBI1166");
				break;
		}
		m_TitleLb.text = titleValue;
	}


	public void ClearInput() {
		m_Input.value = string.Empty;
	}
}
