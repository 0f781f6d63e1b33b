using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

public class QinPengUILogic : TMUIBase 
{
	#region NGUI Attribute 

	protected const string n_yaoQingBtn = "yaoQingBtn";
	protected const string n_xuanYaoBtn = "xuanYaoBtn";
	protected const string n_yaoQingLabel = "yaoQingLabel";
	protected const string n_xuanYaoLabel = "xuanYaoLabel";
	protected const string n_haoYouNumber = "haoYouNumber";
	protected const string n_QinPengItem = "QinPengItem";
	protected const string n_QinPengGrid = "QinPengGrid";
	protected const string n_QinPengScrollView = "QinPengScrollView";
	
	protected TMButton m_yaoQingBtn;
	protected TMButton m_xuanYaoBtn;
	protected UILabel m_yaoQingLabel;
	protected UILabel m_xuanYaoLabel;
	protected UILabel m_haoYouNumber;
	protected GameObject m_QinPengItem;
	protected UIGrid m_QinPengGrid;
	protected UIScrollView m_QinPengScrollView;
	#endregion

	private int m_Rank = 0;
	private Color grayColor;

	private List<QinPengRoleItem> m_CacheRoleItem = new List<QinPengRoleItem> ();
	private int totalCount = 0;

	public QinPengUILogic ()
	{
	}

	public override  E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindow_QinPeng;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
	}

	public override void Open()
	{
		m_bIsFullScreenUI = true;

		if (isOpen ()) {			
			Close ();
		}
		
		base.Open ();

		LoadUIByPath (UIConst.UI_QINPENG_PATH);
		OpenForm ();

		grayColor = new Color (143.0f / 255.0f, 143.0f / 255.0f, 143.0f / 255.0f);

		//请求QQ或微信好友信息
		Msdk.WGPlatformUnity.MsdkGetFriendsInfo ();
	}

	public override void Close()
	{
		if (aTmUIPanel != null) {
			aTmUIPanel.StopAllCoroutines();
		}

		base.Close();
	}

	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
			return;
		}
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
		m_yaoQingBtn = GetTMButton(n_yaoQingBtn);
		m_xuanYaoBtn = GetTMButton(n_xuanYaoBtn);
		m_yaoQingLabel = GetLabel(n_yaoQingLabel);
		m_xuanYaoLabel = GetLabel(n_xuanYaoLabel);
		m_haoYouNumber = GetLabel (n_haoYouNumber);
		m_QinPengItem = GetGameObject (n_QinPengItem);
		m_QinPengGrid = GetGrid (n_QinPengGrid);
		m_QinPengScrollView = GetUIScrollView (n_QinPengScrollView);

		m_yaoQingBtn.MouseLeftButtonUp = OnyaoQingBtnClick;
		m_xuanYaoBtn.MouseLeftButtonUp = OnxuanYaoBtnClick;

		m_yaoQingBtn.gameObject.SetActive (ShareManager.ShareOpen);
		m_xuanYaoBtn.gameObject.SetActive (false);
	}

	private void OnyaoQingBtnClick (GameObject go)
	{
		Msdk.ePlatform _platfrom = PlatSDKMgr.MsdkPlatform;
		switch (_platfrom) {
		case Msdk.ePlatform.ePlatform_QQ:
			if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled (Msdk.ePlatform.ePlatform_QQ)) {
				Super.HintMainText (TMLocalization.Get ("STR_WEIANZHUANGSHOU5669"));
				return;
			}
			Msdk.WGPlatformUnity.MsdkAndroidQQInviteFriend (TMLocalization.Get ("STR_KUAILAIHEWOYIQI6407"), string.Empty, string.Empty);
			break;
		case Msdk.ePlatform.ePlatform_Weixin:
			if (!Msdk.WGPlatform.Instance.WGIsPlatformInstalled (Msdk.ePlatform.ePlatform_Weixin)) {
				Super.HintMainText (TMLocalization.Get ("STR_WEIANZHUANGWEIXIN5671"));
				return;
			}
			Msdk.WGPlatformUnity.MsdkInviteFriend (Global.Data.UserID, TMLocalization.Get ("STR_KUAILAIHEWOYIQI6407"), PlatSDKMgr._iconImage, string.Empty);
			break;
		}
	}

	private void OnxuanYaoBtnClick(GameObject go)
	{
		AldaRix.GameEngine.GameUIFrameLogic.GetInstance ().m_iPublicTopUILogic.isUseTween = false;//不使用飞入飞出动画
		AldaRix.GameEngine.GameUIFrameLogic.GetInstance ().m_iPublicTopUILogic.ClosePublic ();

		DalbeNo.UI (E_UIWindows_Type.E_UIWindow_SharePanel, true, false);
		var shareUI = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel)) as AldaRix.GameEngine.SharePanelUILogic;
		if (shareUI != null && shareUI.isOpen()) {
			shareUI.OnClose = () => {
				DalbeNo.UI (E_UIWindows_Type.E_UIWindow_QinPeng, true, true);
			};
			shareUI.InitData(AldaRix.GameEngine.ShareType.ShareType_QinPengBang,m_Rank);
		}
	}

	public void RefreshUI(bool has){
		Msdk.ePlatform _platfrom = PlatSDKMgr.MsdkPlatform;
		Server.Data.PlatformType qwType = Server.Data.PlatformType.PlatformType_Pengyou;//默认是QQ好友
		if (_platfrom == Msdk.ePlatform.ePlatform_QQ) {
			qwType = Server.Data.PlatformType.PlatformType_QQ;
		} else if (_platfrom == Msdk.ePlatform.ePlatform_Weixin) {
			qwType = Server.Data.PlatformType.PlatformType_Weixin;
		}

		Server.Data.OSType osType = Server.Data.OSType.OSTYPE_UNKOWN;
#if UNITY_ANDROID
		osType = Server.Data.OSType.OSTYPE_ANDROID;
#elif UNITY_IOS
		osType = Server.Data.OSType.OSTYPE_IOS;
#endif
		totalCount = 0;
		if (has) {
			Dictionary<string, Server.Data.PlatServerRoleData>.Enumerator platPos;
			List<Server.Data.QWUnit> testList = new List<Server.Data.QWUnit> ();

			if (Global.Data.TryGetPlatEnumerator (qwType, out platPos)) {
				while (platPos.MoveNext ()) {
					var current = platPos.Current;
					var platformData = current.Value;
					if(platformData == null){
						continue;
					}
					var sunRoleData = platPos.Current.Value.GetData (osType);
					if (sunRoleData != null)
						testList.Add (sunRoleData);
				}
			}

			testList.Sort ((e1, e2) => {
				return e2.combatForce - e1.combatForce;
			} );

			m_CacheRoleItem.ForEach (itemUI => itemUI.gameObject.SetActive (false));
			for(int i = 0; i < testList.Count; i++){
				var qw = testList[i];

				if (qw != null) {
					var platData = Global.Data.GetPlatformFriendInfo (qw.uid);//平台好友数据
					if (platData == null) {
						Debug.LogError ("平台好友数据没有uid=" + qw.uid);
						continue;
					}

					totalCount++;

					if (qw.uid == Global.Data.UserID) {
						m_Rank = totalCount;
					}

					QinPengRoleItem item = getOrCreateObjectFromPool (m_QinPengGrid.gameObject, m_QinPengItem);

					item.openid = qw.uid;
					item.roleid = qw.rid;
					//赠送可能需要传角色信息
					item.roleName = qw.roleName;
					item.nickName = platData.nickName;
					item.zengSongBtn.MouseLeftButtonUp = OnzengSongBtnClick;
					item.addQQFriendBtn.MouseLeftButtonUp = OnAddFriendBtnClick;

					item.zengSongBtn.gameObject.SetActive (ShareManager.ShareOpen && qw.uid != Global.Data.UserID);
					item.addQQFriendBtn.gameObject.SetActive (false);

					if (i >= 3) {
						item.QinPengItemRank.spriteName = "PaiHang_MingCi_04";
						item.RankLabel.text = totalCount.ToString ();
					} else {
						item.RankLabel.text = string.Empty;
						item.QinPengItemRank.spriteName = "PaiHang_MingCi_0" + totalCount;
					}

					item.playerNameLabel.text = platData.nickName;
					item.playerLevelLabel.text = string.Format ("{0} {1}", Global.SetLevel (qw.level, true, true), qw.roleName);
					item.playerPowerLabel.text = qw.combatForce.ToString ();
					item.tongFuSp.SetActive (qw.zoneID == Global.Data.roleData.ZoneID);
					NetAtlasManagerEx.SetAtlasAndSprite (item.tongFuSp, "local_Atlas", "TongFu");
					var qqWx = string.Empty;
					if (qw.QWType == "2") {
						qqWx = TMLocalization.Get ("STR_SHOU6603");
					} else if (qw.QWType == "1") {
						qqWx = TMLocalization.Get ("STR_WEIXIN6604");
					}
					item.playerServerLabel.text = string.Format (TMLocalization.Get ("STR_SelectServer_ZoneNum"), qqWx, qw.zoneID);

					CacheImgManager.Instance.LoadImgItem (qw.uid, platData.pictureLarge, OnImgLoadCallBack);
				}
			}
			//排名是否需要自己计算
			if (totalCount > 0 && m_Rank <= 0) {
				for (int i = 0; i < testList.Count; i++) {
					if (testList [i].combatForce <= Global.Data.roleData.CombatForce) {
						m_Rank = i + 1;
						break;
					}
				}
			}
		} else {
			m_xuanYaoBtn.gameObject.SetActive (false);
		}

		m_QinPengGrid.Reposition ();
		m_QinPengScrollView.ResetPosition ();

		UpdateAllItemState (Global.Data.QWSendListData);
	}

	public void UpdateAllItemState(Server.Data.QWSendList sendListData){
		int onLineNum = 0;
		for (int i = 0; i < m_CacheRoleItem.Count; i++) {
			if (m_CacheRoleItem [i] && m_CacheRoleItem [i].gameObject.activeSelf) {
				var openId = m_CacheRoleItem [i].openid;
				var roleId = m_CacheRoleItem [i].roleid;
				bool isOnline = false;
				long sendTime = 0L;
				bool isFromGameCenter = false;
				int VIPLevel = -1;
				bool isTencentVedioVIP = false;
				if (!string.IsNullOrEmpty(openId) && sendListData != null) {
					var sendUnit = sendListData.GetSendUnit (openId);
					if (sendUnit != null) {
						sendTime = sendUnit.lastSendTime;
					}
					isOnline = sendListData.IsOnline (openId);
					isFromGameCenter = sendListData.IsLunchFromCenter (openId);
					if (sendListData.IsSuperVIP (openId)) {
						VIPLevel = 2;
					}
					else if (sendListData.IsVIP (openId)) {
						VIPLevel = 1;
					}
					isTencentVedioVIP = sendListData.IsTencentVedioVIP (openId);
				}
					
				UpdateItemOnlineState (m_CacheRoleItem [i], isOnline);
				if (isOnline) {
					onLineNum++;
				}
				UpdateItemSendState (m_CacheRoleItem [i], sendTime);

				//判断是否来自微信游戏中心
				GameObject parent = m_CacheRoleItem [i].LunchFromCenterParent;
				parent.SetActive (isFromGameCenter);
				LunchFromGameCenterComponent lfgc = null;
				if (isFromGameCenter) {
					if (parent.transform.childCount > 0) {
						lfgc = parent.GetComponentInChildren<LunchFromGameCenterComponent> (); 
					} else {
						lfgc = LunchFromGameCenterComponent.CreateInstance (parent);
					}
					if (lfgc != null) {
						lfgc.Init (PlatSDKMgr.MsdkPlatform);
						lfgc.EnableClick = true;//可点击
						lfgc.size = LunchFromGameCenterComponent.ItemSize.Small;
						lfgc.LunchFromCenter = true;
					}
				}

				//处理VIP显示
				var sp = m_CacheRoleItem [i].qqVip;
				switch (VIPLevel) {
				case 1:
					sp.gameObject.SetActive (true);
					sp.spriteName = "TouXiang_SQ";
					sp.MakePixelPerfect ();
					break;
				case 2:
					sp.gameObject.SetActive (true);
					sp.spriteName = "TouXiang_CJ";
					sp.MakePixelPerfect ();
					break;
				default:
					sp.gameObject.SetActive (false);
					break;
				}
				if (PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_Weixin) {
					//显示微信好友基础标志
					if (isFromGameCenter) {
						sp.gameObject.SetActive (true);
						sp.spriteName = "TouXiang_WX";
						sp.MakePixelPerfect ();
					} else {
						sp.gameObject.SetActive (false);
					}
					//如果是微信框内有
					if (lfgc != null && lfgc.Platform == LunchFromGameCenterComponent.LunchType.WX && roleId != Global.Data.RoleID) {
						var c = sp.gameObject.GetComponent<BoxCollider> ();
						if (c == null) {
							c = sp.gameObject.AddComponent<BoxCollider> ();
							UIEventListener.Get (sp.gameObject).onClick = (go) => {
								Super.HintMainText (TMLocalization.Get ("STR_HAOYOUCONGWEIXINYOU6605"));
							};
						}
						c.size = new Vector3 (sp.width, sp.height);
					}
				}
				var sp2 = m_CacheRoleItem [i].tencentVedioVip;
				sp2.gameObject.SetActive (isTencentVedioVIP && ShareManager.TecentVideoOpen);
				m_CacheRoleItem [i].VIPFlagGrid.repositionNow = true;
			}
		}

		m_haoYouNumber.text = string.Format (TMLocalization.Get ("STR_ZAIXIANSHULIANG6606"), onLineNum, totalCount);
	}

	//置灰
	private void UpdateItemOnlineState (QinPengRoleItem go, bool isOnline)
	{
		if (!go) {
			return;
		}
		var color = isOnline ? Color.white : grayColor;
		go.playerNameLabel.color = color;
		go.playerLevelLabel.color = color;
		go.playerServerLabel.color = color;
		go.playerPowerLabel.color = color;
		go.RankLabel.color = color;
	}

	public void UpdateItemSendState (string openid, long sendTime)
	{
		for (int i = 0; i < m_CacheRoleItem.Count; i++) {
			if (m_CacheRoleItem [i] && m_CacheRoleItem [i].gameObject.activeSelf
			    && string.Equals (openid, m_CacheRoleItem [i].openid)) {
				UpdateItemSendState (m_CacheRoleItem [i], sendTime);
				break;
			}
		}
	}

	//置灰
	private void UpdateItemSendState (QinPengRoleItem go, long sendTime)
	{
		if (!go) {
			return;
		}
		var btn = go.zengSongBtn;
		if (btn != null) {
			//暂时用按钮是否禁用 和 Label表示状态
			try {
				System.DateTime dt = new DateTime (sendTime * 10000); 
				var isToday = Global.GetCorrectDateTime ().Date == dt.Date;
				btn.Label.text = !isToday ? TMLocalization.Get ("STR_ZENGSONG874") : TMLocalization.Get ("STR_YIZENGSONG6607");
				btn.isEnabled = !isToday;
			} catch (Exception ex) {
				Debug.LogError ("赠送时间处理有问题" + ex.ToString ());
			}
		}
	}

	private void OnImgLoadCallBack (CacheImgManager.CacheImgItem imgItem)
	{
		if (m_QinPengGrid == null) {
			return;
		}
		for (int i = 0; i < m_CacheRoleItem.Count; i++) {
			if (m_CacheRoleItem [i] == null) {
				continue;
			}
			if (m_CacheRoleItem [i].gameObject.activeSelf 
			    && string.Equals (m_CacheRoleItem [i].openid, imgItem.id)) {
				try {
					switch (imgItem.imgType) {
					case CacheImgManager.CacheImgItem.ImgType.JPG:
					case CacheImgManager.CacheImgItem.ImgType.PNG:
						var tex = m_CacheRoleItem [i].QinPengItemIcon;
						SetTexture (tex, imgItem.texture);
						break;
					case CacheImgManager.CacheImgItem.ImgType.GIF:
						var tex2 = m_CacheRoleItem [i].QinPengItemIcon;
						if (tex2 != null) {
							UniGifTexture uit = tex2.gameObject.AddMissingComponent<UniGifTexture> ();
							uit.rawImage = tex2;
							SetGifTexture (uit, imgItem.bytes);
						}
						break;
					}
				} catch (Exception ex) {
					MUDebug.LogException (ex);
				}
				MUDebug.LogError (string.Format ("头像处理成功openid={0}, imgType={1}", imgItem.id, imgItem.imgType));
				return;
			}
		}
		MUDebug.LogError (string.Format ("头像处理失败openid={0}, imgType={1}", imgItem.id, imgItem.imgType));
	}

	private void SetTexture (UITexture uiTex, Texture2D tex, bool autoSize = true)
	{
		if (uiTex == null || tex == null) {
			return;
		}
		uiTex.mainTexture = tex;
		if (autoSize) {
			uiTex.height = 80;
			uiTex.width = 80;
		}
	}

	private void SetGifTexture (UniGifTexture uiTex, byte[] bytes)
	{
		if (uiTex == null || bytes == null) {
			return;
		}
		if (aTmUIPanel) {
			aTmUIPanel.StartCoroutine (uiTex.SetGifFromBytesCoroutine (bytes, true));
		}
	}

	IEnumerator LoadIcon (UITexture texture, string url, int version)
	{
		WWW w = WWW.LoadFromCacheOrDownload (url, version);
		yield return w;
		if (string.IsNullOrEmpty (w.error)) {
			Texture2D tex = w.textureNonReadable;
			texture.mainTexture = tex;
			texture.height = tex.height;
			texture.width = tex.width;
		}
		w.Dispose ();
		w = null;
	}

	//对象池技术，没有活动对象的话就自动创建一个新的
	private QinPengRoleItem getOrCreateObjectFromPool (GameObject parent, GameObject sourceGo)
	{
		var tabCount = m_CacheRoleItem.Count;
		int actortabCount;
		for (actortabCount = 0; actortabCount < tabCount; actortabCount++) {
			if (m_CacheRoleItem [actortabCount].gameObject.activeSelf == false) {
				m_CacheRoleItem [actortabCount].gameObject.SetActive (true);
				return m_CacheRoleItem [actortabCount];
			}
		}
		GameObject go = NGUITools.AddChild (parent.gameObject, sourceGo);
		go.SetActive (true);
		var baseDataInfo = go.GetComponent<QinPengRoleItem> ();
		m_CacheRoleItem.Add (baseDataInfo);

		return baseDataInfo;
	}

	private void InitItemInfo (GameObject go, object data)
	{
	}

	void OnzengSongBtnClick (GameObject go)
	{
		var selfData = go.GetComponentInParent<QinPengRoleItem> ();
		Server.Data.QWGiveReward qwReq = new Server.Data.QWGiveReward ();
		qwReq.userID = Global.Data.UserID;
		qwReq.nSendRoleID = Global.Data.RoleID;
		qwReq.nRecvRoleID = selfData.roleid;
		qwReq.nRecvUserID = selfData.openid;

		ShareManager.RequestSendGift (qwReq);
	}

	void OnAddFriendBtnClick (GameObject go)
	{
		var temp = go.GetComponentInParent<QinPengRoleItem> ();
		var platform = AldaRix.JavaPlugins.QMQJJava.AppName();
		var message = string.Format ("{0}-{1}", temp.roleName, platform);
		var friendmessage = string.Format (TMLocalization.Get ("STR_WOSHIJIUYANGDAMING5974"), Global.Data.RoleName, platform);
		//添加QQ好友
		Msdk.WGPlatform.Instance.WGAddGameFriendToQQ (temp.openid, message, friendmessage);
	}
}
