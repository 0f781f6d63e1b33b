/*
 * Shows a full-screen share card with the player's name, server, level, combat power and 3D model,
 * then captures it as an image and passes it to the QQ or WeChat share calls. Open loads the
 * layout, InitializeComponent binds the widgets and fills the role text, and the caller then runs
 * InitData or InitPanelData to pick the background, model slot and effect for a share type. Each
 * share button hides the buttons, captures the screen, restores the buttons in the capture
 * callback and then shares. InitPanelData stores the share type, which the WeChat moments handler
 * reads later to choose a caption.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Msdk;
using System;
using System.Collections;
using UnityEngine;

namespace AldaRix.GameEngine
{
	public class SharePanelUILogic : TMUIBase
	{
		/// <summary>
		/// These names match the widgets in the loaded layout; InitializeComponent passes the same
		/// strings as literals, so renaming a widget means changing both places.
		/// </summary>
		protected const string n_BtnShareQQ = "BtnShareQQ";

		protected const string n_BtnShareWeiXin = "BtnShareWeiXin";

		protected const string n_BtnShareZone = "BtnShareZone";

		protected const string n_BtnShareWeiXinPYQ = "BtnShareWeiXinPYQ";

		protected const string n_BtnBack = "BtnBack";

		protected const string n_DiMing = "DiMing";

		protected const string n_Level = "Level";

		protected const string n_Name = "Name";

		protected const string n_ZhanDouLiValue = "ZhanDouLiValue";

		protected const string n_MingCi = "MingCi";

		protected const string n_ZoneLb = "ZoneLb";

		protected const string n_FightTeamNameLb1 = "FightTeamNameLb1";

		protected const string n_FightTeamNameLb2 = "FightTeamNameLb2";

		protected const string n_Role3DModalRight = "Role3DModalRight";

		protected const string n_iconzhanshi = "iconzhanshi";

		protected const string n_iconfashi = "iconfashi";

		protected const string n_icongongjs = "icongongjs";

		protected const string n_iconshengds = "iconshengds";

		protected const string n_icon = "icon";

		protected const string n_SpriteLavel = "SpriteLavel";

		protected const string n_Role3DModalLeft = "Role3DModalLeft";

		protected const string n_ShowText = "ShowText";

		protected const string n_BG = "BG";

		protected const string n_QRCodeImg = "QRCodeImg";

		protected const string n_EffectObjRight = "EffectObjRight";

		protected const string n_EffectObjLeft = "EffectObjLeft";

		/// <summary>
		/// Widget references stay null until InitializeComponent binds them after the layout loads.
		/// </summary>
		protected TMButton m_BtnShareQQ;

		protected TMButton m_BtnShareWeiXin;

		protected TMButton m_BtnShareZone;

		protected TMButton m_BtnShareWeiXinPYQ;

		protected TMButton m_BtnBack;

		protected UISprite m_DiMing;

		protected UILabel m_Level;

		protected UILabel m_Name;

		protected UILabel m_ZhanDouLiValue;

		protected UILabel m_MingCi;

		protected UILabel m_ZoneLb;

		protected UILabel m_FightTeamNameLb1;

		protected UILabel m_FightTeamNameLb2;

		protected GameObject m_Role3DModalRight;

		protected GameObject m_iconzhanshi;

		protected GameObject m_iconfashi;

		protected GameObject m_icongongjs;

		protected GameObject m_iconshengds;

		protected GameObject m_icon;

		protected GameObject m_SpriteLavel;

		protected GameObject m_Role3DModalLeft;

		protected ShowNetImage m_ShowText;

		protected ShowNetImage m_BG;

		protected ShowNetImage m_QRCodeImg;

		protected GameObject m_EffectObjRight;

		protected GameObject m_EffectObjLeft;

		/// <summary>
		/// Set by InitPanelData and read only by the WeChat moments share callback.
		/// </summary>
		private ShareType m_ShareType;

		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindow_SharePanel;
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_Parent;
		}

		/// <summary>
		/// A panel that is already open is closed first, so each Open reloads the layout and binds
		/// the widgets again.
		/// </summary>
		public override void Open()
		{
			this.m_bIsFullScreenUI = true;
			if (this.isOpen())
			{
				this.Close();
			}
			base.Open();
			this.m_nWindowAllColse = true;
			this.LoadUIByPath(UIConst.UI_SHAREPANELUI_PATH);
			this.OpenForm();
		}

		public override void Close()
		{
			base.Close();
		}

		/// <summary>
		/// A failed load closes the panel; otherwise the widgets are bound, the role text and the
		/// fixed QR code image are filled from Global.Data, and the platform's share buttons are
		/// shown.
		/// </summary>
		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				this.Close();
				return;
			}
			this.m_BtnShareQQ = base.GetTMButton("BtnShareQQ");
			this.m_BtnShareWeiXin = base.GetTMButton("BtnShareWeiXin");
			this.m_BtnShareZone = base.GetTMButton("BtnShareZone");
			this.m_BtnShareWeiXinPYQ = base.GetTMButton("BtnShareWeiXinPYQ");
			this.m_BtnBack = base.GetTMButton("BtnBack");
			this.m_DiMing = base.GetSprite("DiMing");
			this.m_Level = base.GetLabel("Level");
			this.m_Name = base.GetLabel("Name");
			this.m_ZhanDouLiValue = base.GetLabel("ZhanDouLiValue");
			this.m_MingCi = base.GetLabel("MingCi");
			this.m_ZoneLb = base.GetLabel("ZoneLb");
			this.m_FightTeamNameLb1 = base.GetLabel("FightTeamNameLb1");
			this.m_FightTeamNameLb2 = base.GetLabel("FightTeamNameLb2");
			this.m_Role3DModalRight = base.GetGameObject("Role3DModalRight");
			this.m_iconzhanshi = base.GetGameObject("iconzhanshi");
			this.m_iconfashi = base.GetGameObject("iconfashi");
			this.m_icongongjs = base.GetGameObject("icongongjs");
			this.m_iconshengds = base.GetGameObject("iconshengds");
			this.m_icon = base.GetGameObject("icon");
			this.m_SpriteLavel = base.GetGameObject("SpriteLavel");
			this.m_Role3DModalLeft = base.GetGameObject("Role3DModalLeft");
			this.m_ShowText = base.GetNetImage("ShowText");
			this.m_BG = base.GetNetImage("BG");
			this.m_QRCodeImg = base.GetNetImage("QRCodeImg");
			this.m_EffectObjRight = base.GetGameObject("EffectObjRight");
			this.m_EffectObjLeft = base.GetGameObject("EffectObjLeft");
			this.m_BtnShareQQ.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnShareQQClick);
			this.m_BtnShareWeiXin.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnShareWeiXinClick);
			this.m_BtnShareZone.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnShareZoneClick);
			this.m_BtnShareWeiXinPYQ.MouseLeftButtonUp = new ButtonUpEventHandler(this.OnBtnShareWeiXinPYQClick);
			this.m_BtnBack.MouseLeftButtonUp = delegate(GameObject sender)
			{
				this.Close();
			};
			this.m_Name.text = Global.Data.roleData.RoleName;
			this.m_ZoneLb.text = Global.Data.ServerData.LastServer.strServerName;
			this.m_Level.text = Global.Data.roleData.UiLevel;
			this.m_ZhanDouLiValue.text = Global.Data.roleData.CombatForce.ToString();
			this.m_QRCodeImg.URL = "NetImages/GameRes/MU2Images/ShareUI/QRCode.png";
			this.ShareBtnClickHideObjHandle(true);
		}

		/// <summary>
		/// Both model slots are emptied here so no model from an earlier opening stays behind;
		/// InitPanelData then loads the role into only one of them.
		/// </summary>
		protected override void OnUILoadFinish(bool bSuccess)
		{
			this.m_Role3DModalLeft.GetComponent<Modal3DShow>().ClearAllChildren();
			this.m_Role3DModalRight.GetComponent<Modal3DShow>().ClearAllChildren();
		}

		/// <summary>
		/// The rank is turned into a string and forwarded; it appears on screen only for the arena
		/// type, which writes it into m_MingCi.
		/// </summary>
		public void InitData(ShareType type, int rank)
		{
			this.InitPanelData(type, rank.ToString());
		}

		/// <summary>
		/// The model slot and effect default to the right side. For example, ShareType_JingJiChang
		/// with data "5" uses the arena background, the left slot and left effect, writes "5" into
		/// m_MingCi and shows the combat power group. The Luo Lan types put data into a localized
		/// team-name line.
		/// </summary>
		public void InitPanelData(ShareType type, string data)
		{
			this.m_ShareType = type;
			string strResName = string.Empty;
			GameObject parentObj = this.m_Role3DModalRight;
			UIRenderQueue renderQueue = this.m_EffectObjRight.GetComponent<UIRenderQueue>();
			ShareType shareType = type;
			// Only the arena, Chi Se fortress and Luo Lan cases pick a background and model slot.
			// Every other type shows the role in the right slot with its effect.
			switch (shareType)
			{
			case ShareType.ShareType_BingHuoZhanGe:
				break;
			case ShareType.ShareType_ChiSeYaoSai:
				strResName = "FenXiang_ChiSe.png";
				parentObj = this.m_Role3DModalRight;
				renderQueue = this.m_EffectObjRight.GetComponent<UIRenderQueue>();
				break;
			case ShareType.ShareType_JingJiChang:
				strResName = "FenXiang_JinJiChang.png";
				parentObj = this.m_Role3DModalLeft;
				this.m_MingCi.text = data;
				this.m_ZhanDouLiValue.transform.parent.gameObject.SetActive(true);
				renderQueue = this.m_EffectObjLeft.GetComponent<UIRenderQueue>();
				break;
			case ShareType.ShareType_LevelRank:
				break;
			case ShareType.ShareType_QinPengBang:
				break;
			case ShareType.ShareType_TieXueLuJing:
				break;
			case ShareType.ShareType_ZhanLiRank:
				break;
			case ShareType.ShareType_LuoLanMengZhu:
				strResName = "FenXiang_ChengZhu.png";
				parentObj = this.m_Role3DModalRight;
				this.m_FightTeamNameLb1.text = string.Format(TMLocalization.Get("STR_SUOSHUZHANMENG6701"), data);
				renderQueue = this.m_EffectObjRight.GetComponent<UIRenderQueue>();
				break;
			case ShareType.ShareType_LuoLanChengYuan:
				strResName = "FenXiang_QunZhong.png";
				parentObj = this.m_Role3DModalRight;
				this.m_FightTeamNameLb2.text = string.Format(TMLocalization.Get("STR_SUOSHUZHANMENG6701"), data);
				renderQueue = this.m_EffectObjRight.GetComponent<UIRenderQueue>();
				break;
			case ShareType.ShareType_MengZhan:
				break;
			}
			// Types that leave strResName unset give a URL that is only the folder prefix.
			this.m_BG.URL = "NetImages/GameRes/MU2Images/ShareUI/" + strResName;
			Modal3DShow componentInChildren = parentObj.GetComponent<Modal3DShow>();
			// wingResID stays 0 unless the fashion wing parameter is above 0 and index 26 exists
			// in the role's int params, in which case that value is mapped through
			// GetLuolanFashionWingID.
			int wingResID = 0;
			int fashionWingID = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.FashionWingsID);
			if (fashionWingID > 0)
			{
				int bufferIndex = 26;
				if (Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey(bufferIndex))
				{
					int luoLanFashion = Global.Data.roleData.RoleCommonUseIntPamams[bufferIndex];
					wingResID = Global.GetLuolanFashionWingID(luoLanFashion);
				}
			}
			// The coroutine runs on the panel's component and turns the effect on after three
			// end-of-frame waits, so the effect appears a few frames after the role load below
			// starts.
			base.aTmUIPanel.StartCoroutine(this.ActiveEffectNextFrame(renderQueue));
			// The role's appearance data from Global.Data is loaded into the Modal3DShow of the
			// chosen slot, together with the wing ID worked out above.
			UIHelper.LoadRoleRes(componentInChildren, Global.Data.roleData.Occupation, Global.Data.roleData.RoleSex, Global.Data.RoleName, Global.Data.roleData.GoodsDataList, Global.Data.equipPet, Global.Data.roleData.MyWingData, Global.Data.RoleID, Global.Data.roleData.MyShieldData, Global.Data.roleData.RoleEquipPartDataDic, 1.5f, wingResID, Global.Data.roleData.MoHunFireProperty, Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.HunQiSuit), null, Global.Data.roleData.surfaceList);
		}

		private IEnumerator ActiveEffectNextFrame(UIRenderQueue renderQueue)
		{
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			renderQueue.ShowEffect = true;
			yield break;
		}

		/// <summary>
		/// The buttons are hidden before the capture so they do not appear in the image. With no
		/// share file path set, the buttons come back and a failure hint is shown. The callback
		/// depends on the capture having written share.png into ShareImgFilePath and adds a slash
		/// when one is missing: "dir" becomes "dir/share.png", while "dir/" becomes "dir/share.png"
		/// as well.
		/// </summary>
		private void OnBtnShareQQClick(GameObject go)
		{
			if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_QQ))
			{
				Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			this.ShareBtnClickHideObjHandle(false);
			if (string.IsNullOrEmpty(ShareManager.ShareImgFilePath))
			{
				this.ShareBtnClickHideObjHandle(true);
				Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			string imgName = "share.png";
			Global.CaptureScreenUI(this.aTmUIPanel, null, delegate(Texture e, byte[] f)
			{
				this.ShareBtnClickHideObjHandle(true);
				ShareManager.shareImgType = ShareManager.ShareBigImageType.QQFriend;
				string localImgPath = ShareManager.ShareImgFilePath.EndsWith("/") ? (ShareManager.ShareImgFilePath + imgName) : (ShareManager.ShareImgFilePath + "/" + imgName);
				WGPlatformUnity.MsdkAndroidQQShareImage(eQQScene.QQScene_Session, localImgPath);
			}, imgName, ShareManager.ShareImgFilePath);
		}

		/// <summary>
		/// WeChat friend sharing sends the captured bytes directly, so it neither checks nor uses
		/// ShareImgFilePath.
		/// </summary>
		private void OnBtnShareWeiXinClick(GameObject go)
		{
			if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_Weixin))
			{
				Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			this.ShareBtnClickHideObjHandle(false);
			Global.CaptureScreenUI(this.aTmUIPanel, null, delegate(Texture e, byte[] f)
			{
				this.ShareBtnClickHideObjHandle(true);
				ShareManager.shareImgType = ShareManager.ShareBigImageType.WXFriend;
				WGPlatformUnity.MsdkShareImageToFriend(f, string.Empty);
			}, "localImg4Share.png", string.Empty);
		}

		/// <summary>
		/// Follows the QQ friend flow step by step, but shares to the QZone scene and marks the
		/// image type as QQZone.
		/// </summary>
		private void OnBtnShareZoneClick(GameObject go)
		{
			if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_QQ))
			{
				Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGSHOU5669"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			this.ShareBtnClickHideObjHandle(false);
			if (string.IsNullOrEmpty(ShareManager.ShareImgFilePath))
			{
				Super.HintMainText(TMLocalization.Get("STR_FENXIANGSHIBAIQINGCHA5670"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				this.ShareBtnClickHideObjHandle(true);
				return;
			}
			string imgName = "share.png";
			Global.CaptureScreenUI(this.aTmUIPanel, null, delegate(Texture e, byte[] f)
			{
				this.ShareBtnClickHideObjHandle(true);
				ShareManager.shareImgType = ShareManager.ShareBigImageType.QQZone;
				string localImgPath = ShareManager.ShareImgFilePath.EndsWith("/") ? (ShareManager.ShareImgFilePath + imgName) : (ShareManager.ShareImgFilePath + "/" + imgName);
				WGPlatformUnity.MsdkAndroidQQShareImage(eQQScene.QQScene_QZone, localImgPath);
			}, imgName, ShareManager.ShareImgFilePath);
		}

		/// <summary>
		/// The moments caption depends on the stored share type: BingHuoZhanGe and TieXueLuJing get
		/// the localized caption, and every other type shares with an empty caption.
		/// </summary>
		private void OnBtnShareWeiXinPYQClick(GameObject go)
		{
			if (!WGPlatform.Instance.WGIsPlatformInstalled(ePlatform.ePlatform_Weixin))
			{
				Super.HintMainText(TMLocalization.Get("STR_WEIANZHUANGWEIXIN5671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				return;
			}
			this.ShareBtnClickHideObjHandle(false);
			Global.CaptureScreenUI(this.aTmUIPanel, null, delegate(Texture e, byte[] f)
			{
				this.ShareBtnClickHideObjHandle(true);
				ShareManager.shareImgType = ShareManager.ShareBigImageType.WXZone;
				ShareType shareType = this.m_ShareType;
				if (shareType == ShareType.ShareType_BingHuoZhanGe)
				{
					WGPlatformUnity.MsdkShareImage(f, TMLocalization.Get("STR_BUFULAIZHAN6702"));
				}
				else if (shareType != ShareType.ShareType_TieXueLuJing)
				{
					WGPlatformUnity.MsdkShareImage(f, string.Empty);
				}
				else
				{
					WGPlatformUnity.MsdkShareImage(f, TMLocalization.Get("STR_BUFULAIZHAN6702"));
				}
			}, "localImg4Share.png", string.Empty);
		}

		/// <summary>
		/// Only the two buttons of the current MSDK platform are toggled, QQ and QZone or WeChat
		/// and moments, while the back button is always toggled. On any other platform only the
		/// back button changes. The default of false hides them.
		/// </summary>
		private void ShareBtnClickHideObjHandle(bool active = false)
		{
			ePlatform platform = PlatSDKMgr.MsdkPlatform;
			if (platform != ePlatform.ePlatform_QQ)
			{
				if (platform == ePlatform.ePlatform_Weixin)
				{
					this.m_BtnShareWeiXin.gameObject.SetActive(active);
					this.m_BtnShareWeiXinPYQ.gameObject.SetActive(active);
				}
			}
			else
			{
				this.m_BtnShareQQ.gameObject.SetActive(active);
				this.m_BtnShareZone.gameObject.SetActive(active);
			}
			this.m_BtnBack.gameObject.SetActive(active);
		}

		/// <summary>
		/// Only the WeChat moments button is affected; the other share buttons keep their state.
		/// </summary>
		public void ShareBtnEnable(bool enable)
		{
			this.m_BtnShareWeiXinPYQ.isEnabled = enable;
		}
	}
}
