/*
 * A popup that offers to add one player as a friend. SetData stores the player's id and name and
 * fills the level, VIP, prompt text and two images. Yes sends an add-friend request with the
 * stored id and name and then closes; No only closes. SetData writes to controls that
 * OnUILoadFinish looks up, so it must run after the layout has loaded or those fields are still
 * null.
 */
using System;
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using Server.Tools;
using Server.Data;

public class FriendsUI_RecommendLogic : TMUIBase {

	protected const String n_btnClose = "btnClose";
	protected const string n_BtnYes = "BtnYes";
	protected const string n_BtnNO = "BtnNO";
	protected const string n_ContentLb = "ContentLb";
	protected const string n_lvLb = "lvLb";
	protected const string n_vipLb = "vipLb";
	protected const string n_InfoObj = "InfoObj";
	protected const string n_OccSpr = "OccSpr";
	protected const string n_OccName = "OccName";
	protected TMButton m_btnClose;
	protected TMButton m_BtnYes;
	protected TMButton m_BtnNO;

	protected UILabel m_ContentLb;
	protected UILabel m_lvLb;
	protected UILabel m_vipLb;

	protected ShowNetImage m_InfoObj;
	protected ShowNetImage m_OccSpr;

	/// <summary>
	/// Stays -1, with an empty name, until SetData runs, so pressing Yes earlier would send these
	/// defaults.
	/// </summary>
	int m_ID = -1;
	string m_Name = String.Empty;
	public override E_UIWindows_Type UIWinowsType() {
		return E_UIWindows_Type.E_UIWindows_FriendRecommend;
	}
	public override E_UIWindow_Level UIWindowLevel() {
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}
	public override void Open() {
		// An already open window is closed first, so every Open reloads the layout and rebinds the
		// controls from scratch.
		if (isOpen()) {
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_Friends_RecommendPath);
		OpenForm();
	}
	public override void Close() {
		// Stops coroutines still running on the panel before the base class tears the window down.
		if (aTmUIPanel != null) {
			aTmUIPanel.StopAllCoroutines();
		}
		base.Close();
	}
	protected override void InitializeComponent(bool bSuccess) {
		if (!bSuccess) {
			Close();
			return;
		}
	}
	protected override void OnUILoadFinish(bool bSuccess) {
		m_btnClose = GetTMButton(n_btnClose);
		m_BtnYes = GetTMButton(n_BtnYes);
		m_BtnNO = GetTMButton(n_BtnNO);
		m_ContentLb = GetLabel(n_ContentLb);
		m_lvLb = GetLabel(n_lvLb);
		m_vipLb = GetLabel(n_vipLb);
		m_InfoObj = GetNetImage(n_InfoObj);
		m_OccSpr = GetNetImage(n_OccSpr);

		m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
		m_BtnYes.MouseLeftButtonUp = OnBtnYesClick;
		m_BtnNO.MouseLeftButtonUp = OnBtnNOClick;

    }

    void OnbtnCloseClick(GameObject go)
    {
    }
    void OnBtnYesClick(GameObject go)
    {
        // The request uses the id and name that SetData stored; the last argument is always 0
        // here.
        GameInstance.Game.SpriteAddFriend(m_ID,m_Name,0);
        Close();
    }
    void OnBtnNOClick(GameObject go)
    {
        Close();
    }

    public void SetData(int id, int occ, String name, int lv, int vip,int zhuanZhiLv,string openid="",string headIconURL="")
    {
        m_ID = id;
        m_Name = name;
		// The head icon is built from the original occupation id derived from occ, drawn at 80 by
		// 80.
		SetHeadIconTex(m_InfoObj.gameObject, Global.CalcOriginalOccupationID(occ), openid, headIconURL, 80, 80, 5, true, true, true);
        m_lvLb.text = string.Format("{0}", Global.SetLevel(lv,true,true));
        // A VIP of 0 or below leaves the label empty; vip 3 shows "v3".
        m_vipLb.text = vip <= 0 ? string.Empty : string.Format("v{0}", vip);
        // The localized format string gets the stored name as its {0} argument.
        m_ContentLb.text = string.Format(TMLocalization.Get("STR_XIAOYONGSHANZHANJIATA5996"), m_Name);
        // The title image depends on both the occupation and zhuanZhiLv.
        m_OccSpr.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(occ, zhuanZhiLv));
    }
}
