/*
 * Drives the pop-up panel shown when another role in the scene is selected: it displays that
 * role's level, VIP level, HP and magic bars, photo and buff icons, and turns a set of action
 * buttons into client requests. InitializeComponent binds the widgets and wires every button to
 * ClickBtnFun, which switches on an integer action code after the two-position button tween has
 * been toggled. The RoleID and OtherRoleData setters run in turn: RoleID refreshes the team label,
 * and OtherRoleData rebuilds the buff icons. Several handlers read the current scene class through
 * Global.GetMapSceneUIClass(-1) and refuse actions in listed scenes, showing a localized hint
 * instead.
 */
namespace AldaRix.GameEngine
{
	using System.Collections.Generic;
	using AldaRix.GameEngine.Logic;
	using AldaRix.GameFramework.Logic;
	using AldaRix.GameEngine.Network;
	using AldaRix.GameEngine.Network.Tools;
	using AldaRix.UIEngine;
	using AldaRix.JavaPlugins;
	using UnityEngine;

	/// <summary>
	/// Opened, shown and hidden through the TMUIBase window machinery; the external code that
	/// selects a role is expected to set RoleID, OtherRoleData and the display properties while the
	/// window is open.
	/// </summary>
	public class OtherRoleInfoUILogic : TMUIBase
	{
		/// <summary>
		/// Names of child objects in the loaded prefab; InitializeComponent looks each one up by
		/// this string, so renaming a prefab node requires changing the matching constant.
		/// </summary>
		private const string ShowRoleAttributeBtn = "ShowRoleAttributeBtn";
		private const string Photo = "Photo";
		private const string SiLiangBtn = "SiLiangBtn";
		private const string ZuDuiBtn = "ZuDuiBtn";
		private const string BangHuiBtn = "BangHuiBtn";
		private const string JiaoYiBtn = "JiaoYiBtn";
		private const string QieCuoBtn = "QieCuoBtn"; //切磋

		private const string AddFriendBtn = "AddFriendBtn";
		private const string AddNameBtn = "AddNameBtn";

		private const string LeftLblVipLevel = "LeftLblVipLevel";
		private const string LeftLblRoleHP = "LeftLblRoleHP";
		private const string LeftLblZhanDouLi = "LeftLblZhanDouLi";
		private const string LeftLblRoleLevel = "LeftLblRoleLevel";
		private const string RoleInfoCaiDan = "RoleInfoCaiDan";
		private const string LeftHPBar = "LeftHPBar";
		private const string LeftSDBar = "LeftSDBar"; //--魔法值
		private const string LeftSprRolePhoto = "LeftSprRolePhoto";
		private const string RoleInformation = "RoleInformation";
		private const string ButtonGroup2 = "ButtonGroup2";
		private const string OtherRoleLabel = "OtherRoleLabel";
		private const string DBBufferBox = "DBBufferBox";
		private const string BuffGrid = "LeftBuffGrid";
		private const string OtherRole = "OtherRole";
		private const string BuffItem = "BuffItem";
		private const string SendFlowerBtn = "SendFlowerBtn";
		private const string Bg = "Bg";
		private const string JuBaoBtn = "JuBaoBtn";
		private const string YuanFenBtn = "YuanFenBtn"; //色缘缘分

		/// <summary>
		/// Widget references filled in InitializeComponent; they stay null until the prefab at
		/// UIConst.UI_ChaKanOtherRoleInfo_PATH has loaded successfully.
		/// </summary>
		private TMButton m_ShowRoleAttributeBtn;
		private TMButton m_SiLiangBtn;
		private TMButton m_ZuDuiBtn;
		private TMButton m_BangHuiBtn;
		private TMButton m_JiaoYiBtn;
		private TMButton m_AddFriendBtn;
		private TMButton m_AddNameBtn;
		private TMButton m_QieCuoBtn;//切磋

		private UILabel m_LeftLblVipLevel;
		private UILabel m_LeftLblRoleHP;

		private UILabel m_LeftLblZhanDouLi;
		private UILabel m_LeftLblRoleLevel;
		private GameObject m_RoleInfoCaiDan;
		private GameObject m_RoleInformation;
		private GameObject m_Photo;
		private UISlider m_LeftHPBar;
		private UISlider m_LeftSDBar; //魔法值
		private ShowNetImage m_LeftSprRolePhoto;
		private GameObject m_ButtonGroup2;
		private UILabel m_OtherRoleNameLabel;
		private GameObject m_DBBufferBox;
		private UIGrid m_BuffGrid;
		private UIGrid m_OtherRole;
		private ShowNetImage m_BuffItem;
		private TMButton m_SendFlowerBtn;
		private UISprite m_Bg;
		private TMButton m_JuBaoBtn;
		private TMButton m_YuanFenBtn; //色缘缘分
		/// <summary>
		/// Decides what a click on the photo does: only Other toggles the button panel, while
		/// FakeRole and Statue deactivate the button group object; it also gates the attribute
		/// request in ClickBtnFun case 1.
		/// </summary>
		public GSpriteTypes ObjectFaceType; //精灵脸面的类别

		/// <summary>
		/// Written through IsJoinBH; AddMember refuses to send the guild invite while this is
		/// false.
		/// </summary>
		private bool _IsJoinBH = false;

		/// <summary>
		/// Time of the last sparring request sent; a default value lies far in the past, so the
		/// first request passes the cooldown check in case 8.
		/// </summary>
		private System.DateTime qieCuoDelayTime ; //--切磋请求频繁延时

		//组队信息展开状态
		public bool isShowInfo;
		
		private UIScrollView m_RoleInfoCaiDanScrollView;
		
		public OtherRoleInfoUILogic()
		{

		}

		/// <summary>
		/// Identifies this window to the UI framework and sets the level it opens at.
		/// </summary>
		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindow_ChakanOtherRoleInfo;
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
		}

		public override void Open()
		{

			// The panel is never opened inside these five scene classes; Open returns before any
			// loading happens.
			if (SceneUIClasses.JingJiChang == Global.GetMapSceneUIClass(-1)
				|| SceneUIClasses.Challenge == Global.GetMapSceneUIClass(-1)
				|| SceneUIClasses.Challenge_KF == Global.GetMapSceneUIClass(-1)
                || SceneUIClasses.YongZheShiLian == Global.GetMapSceneUIClass(-1)
                || SceneUIClasses.ZhanMengZhanChang == Global.GetMapSceneUIClass(-1))
			{
				return;
			}
			// Closing an open instance first means a reopen reloads the prefab and rebinds every
			// widget.
			if (isOpen())
			{
				Close();
			}
			base.Open();
			LoadUIByPath(UIConst.UI_ChaKanOtherRoleInfo_PATH);
			OpenForm();
		}

		public override void Close()
		{
			base.Close();
		}

		/// <summary>
		/// Showing is blocked in the same scenes as Open, and also while a full-screen UI exists;
		/// hiding is still allowed in that second case so the panel can get out of the way.
		/// </summary>
		protected override void SetVisible(bool bVisible)
		{
			if (SceneUIClasses.JingJiChang == Global.GetMapSceneUIClass(-1)
				|| SceneUIClasses.Challenge == Global.GetMapSceneUIClass(-1)
				|| SceneUIClasses.Challenge_KF == Global.GetMapSceneUIClass(-1)
                || SceneUIClasses.YongZheShiLian == Global.GetMapSceneUIClass(-1)
                || SceneUIClasses.ZhanMengZhanChang == Global.GetMapSceneUIClass(-1)
				|| (GameUIFrameLogic.GetInstance().ExistFullScreenUI() && bVisible))
			{
				return;
			}

			base.SetVisible(bVisible);
			
			if (Global.Data != null && Global.Data.roleData != null)
			{
				SettingMapVO settingMapVO = ConfigVO<SettingMapVO>.Instance.GetData(Global.Data.roleData.MapCode);
				if (settingMapVO != null && m_RoleInformation != null)
				{
					// Map setting UiType 1 pushes the info block further down (-110) than other
					// maps (-32); InitializeComponent applies the same rule once at load time.
					if (settingMapVO.UiType == 1)
					{
						m_RoleInformation.GetComponent<MyUIAnchor>().offset.y = -110;
					}
					else
					{
						m_RoleInformation.GetComponent<MyUIAnchor>().offset.y = -32;
					}
				}
			}
		}
		
		/// <summary>
		/// Runs after the prefab loads; a failed load closes the window. The button lambdas capture
		/// fields, so they always act on the RoleID current at click time, not at binding time.
		/// </summary>
		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				Close();
				return;
			}

			m_ShowRoleAttributeBtn = GetTMButton(ShowRoleAttributeBtn);
			m_SiLiangBtn = GetTMButton(SiLiangBtn);
			m_ZuDuiBtn = GetTMButton(ZuDuiBtn);
			m_BangHuiBtn = GetTMButton(BangHuiBtn);
			m_JiaoYiBtn = GetTMButton(JiaoYiBtn);

			m_AddFriendBtn = GetTMButton(AddFriendBtn);
			m_AddNameBtn = GetTMButton(AddNameBtn);

			m_QieCuoBtn = GetTMButton(QieCuoBtn);//切磋

			m_LeftLblVipLevel = GetLabel(LeftLblVipLevel);
			m_LeftLblRoleHP = GetLabel(LeftLblRoleHP);
			m_LeftLblZhanDouLi = GetLabel(LeftLblZhanDouLi);
			m_LeftLblRoleLevel = GetLabel(LeftLblRoleLevel);

			m_RoleInfoCaiDan = GetGameObject(RoleInfoCaiDan);
			m_RoleInformation = GetGameObject(RoleInformation);
			
			m_Photo = GetGameObject(Photo);
			m_ButtonGroup2 = GetGameObject(ButtonGroup2);
			
			m_OtherRoleNameLabel = GetLabel(OtherRoleLabel);
			m_LeftSprRolePhoto = GetNetImage(LeftSprRolePhoto);
			m_LeftHPBar = GetSlider(LeftHPBar);
			m_LeftSDBar = GetSlider(LeftSDBar);
			
			m_DBBufferBox = GetGameObject(DBBufferBox);
			m_BuffGrid = GetGrid(BuffGrid);
			m_OtherRole = GetGrid(OtherRole);
			m_BuffItem = GetNetImage(BuffItem);
			
			m_SendFlowerBtn = GetTMButton(SendFlowerBtn);
			m_Bg = GetSprite(Bg);
			m_JuBaoBtn = GetTMButton(JuBaoBtn);
			m_YuanFenBtn = GetTMButton(YuanFenBtn);

			m_RoleInfoCaiDanScrollView = m_RoleInfoCaiDan.GetComponent<UIScrollView>();

			SettingMapVO settingMapVO = ConfigVO<SettingMapVO>.Instance.GetData(Global.Data.roleData.MapCode);
			if (settingMapVO != null)
			{
				if (settingMapVO.UiType == 1)
				{
					m_RoleInformation.GetComponent<MyUIAnchor>().offset.y = -110;
				}
				else
				{
					m_RoleInformation.GetComponent<MyUIAnchor>().offset.y = -32;
				}
			}

			bool canQieCuo = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.QieCuo, false, false); //切磋，由于跟迷失神塔里的出奇冲突，所以通过条件获得缩进的按钮
			m_QieCuoBtn.gameObject.SetActive(canQieCuo);
			
			//点击头像
			UIEventListener.Get(m_Photo).onClick = (GameObject s) =>
			{

				canQieCuo = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.QieCuo, false, false); //切磋，由于跟迷失神塔里的出奇冲突，所以通过条件获得缩进的按钮
				m_QieCuoBtn.gameObject.SetActive(canQieCuo);

				if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan) //--幻影寺院
				{
					Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					return;
				}
				if (this.ObjectFaceType == GSpriteTypes.Other)
				{
					if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFXuHuanFuBen)
					{
						Super.HintMainText(TMLocalization.Get("STR_KUAFUFUBENZHONGGAI2471"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}
					RefreshTeamState(isTeam);
					
					if (isShowInfo)
					{
						TweenPosition position = TweenPosition.Begin (m_ButtonGroup2, 0.2f, new Vector3 (0, 730));
						position.SetOnFinished(_FinishCallBack);
						
						TweenPosition.Begin(m_Bg.gameObject, 0.2f, new Vector3(m_Bg.gameObject.transform.localPosition.x, 700, 0));
						isShowInfo = !isShowInfo;
					}
					else
					{
						TweenPosition position = TweenPosition.Begin (m_ButtonGroup2, 0.2f, new Vector3 (0, 170));
						TweenPosition.Begin(m_Bg.gameObject, 0.2f, new Vector3(m_Bg.gameObject.transform.localPosition.x, 15, 0));
						position.SetOnFinished(FinishCallBack);
						isShowInfo = !isShowInfo;
					}
				}
				else if (this.ObjectFaceType == GSpriteTypes.FakeRole || this.ObjectFaceType == GSpriteTypes.Statue)
				{
					m_ButtonGroup2.GetComponent<TweenPosition>().gameObject.SetActive(false);
				}
				m_OtherRole.repositionNow = true;
			};
			
			//查看角色属性按钮 
			m_ShowRoleAttributeBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(1, 0);
			};
			
			//私聊按钮
			m_SiLiangBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(2, 0);
			};
			
			//赠送鲜花按钮
			m_SendFlowerBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				if ((Global.GetMapSceneUIClass(-1)== SceneUIClasses.World)
				|| (Global.GetMapSceneUIClass(-1)== SceneUIClasses.ZhanMengLingDi))
				{
					ClickBtnFun(9, 0);
				}
				else
				{
					Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN155"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					return;
				}
			};
			
			//申请组队
			m_ZuDuiBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				if (Global.GetMapSceneUIClass(-1)== SceneUIClasses.LuoLanChengZhan
				    ||Global.GetMapSceneUIClass(-1)== SceneUIClasses.PKKing
				    ||Global.GetMapSceneUIClass(-1)== SceneUIClasses.TieXueLuJing
					||LostCityInfoUILogic.InLostCity(Global.GetMapSceneUIClass(-1)))
				{
					Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUYUN6493"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    return;
				}
				
				if (isTeam)
				{
					ClickBtnFun(4, 2);
				}
				else
				{
					ClickBtnFun(4, 1);
				}
			};
			
			//帮会邀请按钮
			m_BangHuiBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(5, 0);
			};
			
			//交易
			m_JiaoYiBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(3, 0);
			};
			
			m_AddFriendBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				if (Global.isKuaFuMap(-1, true))
				{
					Super.HintMainText(TMLocalization.Get("STR_SHENYUANWEIMIANZHONGWU6494"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					return;
				}
				if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.FriendSystem, false, false))
				{
					ClickBtnFun(6, 0);
				}
				else
				{
					Super.HintMainText(TMLocalization.Get("STR_NINDEHAOYOUGONGNENG3269"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
				}
			};
			
			m_AddNameBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(7, 0);
			};
			
			m_QieCuoBtn.MouseLeftButtonUp = (GameObject s) => //切磋
			{
				ClickBtnFun(8, 0);
			};
			
			m_JuBaoBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(10, 0);
			};
			
			m_YuanFenBtn.MouseLeftButtonUp = (GameObject s) =>
			{
				ClickBtnFun(11, 0);
			};
			m_OtherRole.repositionNow = true;
		}

		/// <summary>
		/// 窥探界面修改布局
		/// </summary>
		protected override void InitializeComponent_Local()
		{
			
			
			// Narrows the clip region and sets every listed button background to width 220 with a
			// 220 by 50 collider, keeping the click area equal to the drawn button.
			m_RoleInfoCaiDan.gameObject.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -65, 220, 560);

            // Bg is reached through ButtonGroup2's grandparent, so this line relies on that
            // hierarchy in the prefab.
            m_ButtonGroup2.transform.parent.parent.Find(Bg).GetComponent<UISprite>().width = 220;
            m_ShowRoleAttributeBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_ShowRoleAttributeBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_SiLiangBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_SiLiangBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_ZuDuiBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_ZuDuiBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_BangHuiBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_BangHuiBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_JiaoYiBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_JiaoYiBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_AddFriendBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_AddFriendBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_AddNameBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_AddNameBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
            m_QieCuoBtn.transform.Find("Background").GetComponent<UISprite>().width = 220;
			m_QieCuoBtn.GetComponent<BoxCollider>().size = new Vector3(220, 50);
			
			
		}
		
		/// <summary>
		/// Called when the group tweens to y 170; resetting the scroll view keeps its content from
		/// staying offset after the panel moves.
		/// </summary>
		private void FinishCallBack()
		{
			m_RoleInfoCaiDanScrollView.ResetPosition();
		}

        private void _FinishCallBack()
        {
            
        }
		
		protected override void OnUILoadFinish(bool bSuccess)
		{

		}

		/// <summary>
		/// Returns the buff box component hosted on the DBBufferBox object; this needs
		/// InitializeComponent to have run.
		/// </summary>
		public DBBufferBox GetDaBufferBox()
		{
			return m_DBBufferBox.GetComponent<DBBufferBox>();
		}
		
		/// <summary>
		/// Sets the team button caption from the target's team state; the team button handler uses
		/// isTeam to pick join request (state 2) or invite (state 1).
		/// </summary>
		public void RefreshTeamState(bool _isTeam)
		{
			if (_isTeam)
			{
				m_ZuDuiBtn.Label.text = TMLocalization.Get("STR_SHENQINGRUDUI1014");
			}
			else
			{
				m_ZuDuiBtn.Label.text = TMLocalization.Get("STR_YAOQINGZUDUI981");
			}
		}
		
		/// <summary>
		/// Sends a guild member request for RoleID under the local role's Faction, using the name
		/// shown in the label; clicking on one's own role does nothing.
		/// </summary>
		public void AddMember()
		{
			if (RoleID != Global.Data.roleData.RoleID)
			{
				if (_IsJoinBH == false)
				{
					Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA3270"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					return;
				}
				
				GameInstance.Game.SpriteAddBHMember(Global.Data.roleData.Faction, RoleID/*角色ID*/, this.m_OtherRoleNameLabel.text, 1);
			}
		}
		
		/// <summary>
		/// Action codes as wired by the buttons: 1 attributes, 2 private chat, 3 trade, 4 team, 5
		/// guild, 6 friend, 7 copy name, 8 sparring, 9 flowers, 10 report, 11 YuanFen. state
		/// matters only for code 4.
		/// </summary>
		public void ClickBtnFun(int index, int state)
		{
			// Looks up the target first in OtherRoles, then falls back to the local role when
			// RoleID is the player's own; it stays null otherwise, which silently skips codes 7
			// and 8.
			Server.Data.RoleData _mOtherRoleData = null;
			if (Global.Data.OtherRoles != null && Global.Data.OtherRoles.ContainsKey(RoleID))
			{
				_mOtherRoleData = Global.Data.OtherRoles[RoleID];
			}
			else if (Global.Data.roleData != null && Global.Data.roleData.RoleID == RoleID)
			{
				_mOtherRoleData = Global.Data.roleData;
			}

			bool canQieCuo = GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.QieCuo, false, false); //切磋，由于跟迷失神塔里的出奇冲突，所以通过条件获得缩进的按钮
			m_QieCuoBtn.gameObject.SetActive(canQieCuo);
			m_OtherRole.repositionNow = true;

			// Every action first flips the panel between y 730 (Bg 700) and y 170 (Bg 15), the
			// same tween the photo click runs, so each button press also moves the button group.
			if (isShowInfo)
			{
				TweenPosition position = TweenPosition.Begin (m_ButtonGroup2, 0.2f, new Vector3 (0, 730));
				TweenPosition.Begin(m_Bg.gameObject, 0.2f, new Vector3(m_Bg.gameObject.transform.localPosition.x, 700, 0));
				position.SetOnFinished(_FinishCallBack);
				isShowInfo = !isShowInfo;
			}
			else
			{
				TweenPosition position = TweenPosition.Begin (m_ButtonGroup2, 0.2f, new Vector3 (0, 170));
				position.SetOnFinished(FinishCallBack);
				TweenPosition.Begin(m_Bg.gameObject, 0.2f, new Vector3(m_Bg.gameObject.transform.localPosition.x, 15, 0));
				isShowInfo = !isShowInfo;
			}

			switch (index)
			{
				case 1:
					// Attribute requests go out only when role info is enabled, the target is a
					// real Other sprite and not the player's own role.
					if (Global.Data.DisableRoleInfo == false && ObjectFaceType == GSpriteTypes.Other && Global.Data.RoleID != RoleID)
					{
						GameInstance.Game.SpriteGetOtherAttrib(RoleID, false);
					}
					break;
					
				case 2:

					// ShowName returns empty while the window is closed or the label is missing,
					// so private chat then does nothing.
					if (ShowName.Length > 0)
					{
						if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan)
						{
							Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
							return;
						}
						Server.Data.RoleData d = null;

						// Super.GData.OtherRoleData is preferred over the OtherRoles lookup; with
						// neither, the chat opens with zero level, occupation and sex and empty
						// openid and icon URL.
						if(Super.GData.OtherRoleData != null)
							d = Super.GData.OtherRoleData;
						else if (Global.Data.OtherRoles != null)
							Global.Data.OtherRoles.TryGetValue(RoleID, out d);

						if (d == null)
							PlayZone.GetInstance().ShowPrivateChat(RoleID, ShowName, Global.Data.roleData.ZoneID, 0, 0, 0, string.Empty, string.Empty);
						else
							PlayZone.GetInstance().ShowPrivateChat(RoleID, ShowName, Global.Data.roleData.ZoneID, d.Level, d.Occupation, d.RoleSex, d.openid, d.headIconURL);


					}
					break;
					
				case 3:
					
					// Trade is refused in these two scene classes and on any cross-server map;
					// otherwise a goods exchange request with code 1 is sent to the target.
					if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan
					    || Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFXuHuanFuBen
					    || Global.isKuaFuMap(-1, true))
					{
						Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						
					}
					else
					{
						GameInstance.Game.SpriteGoodsExchange(RoleID, 1, -1);
					}
					
					
					
					break;
					
				case 4:
					
					// Invites are refused in the listed scenes and when the target is already in a
					// copy team; the latter returns, skipping the remaining switch code.
					if (state == 1)//邀请组队
					{
						switch (Global.GetMapSceneUIClass(-1))
						{
							case SceneUIClasses.KFXuHuanFuBen:
							case SceneUIClasses.TieXueLuJing:
							case SceneUIClasses.WangZheXiaGu:
							case SceneUIClasses.HuanYingSiYuan:
							case SceneUIClasses.DragonBattle:
								Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
								break;
							default :
								if(TeamUIManager.IsPlayerInCopyTeam(RoleID))
								{
									Super.HintMainText(TMLocalization.Get("STR_GAIWANJIAYIJINGZAI3919"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
									return;
								}

								TeamUIManager.RequestInviteRole(RoleID);
								break;
						}
					}
					else if (state == 2)//申请进入队伍
					{

						// A join request needs the target in OtherRoles, since it uses that role's
						// TeamID; without an entry nothing is sent and no hint is shown.
						Server.Data.RoleData mOtherRoleData = null;

						if (Global.Data.OtherRoles != null && Global.Data.OtherRoles.ContainsKey(RoleID)) 
							mOtherRoleData = Global.Data.OtherRoles [RoleID];
						
						SceneUIClasses _bType = Global.GetMapSceneUIClass(-1);
						
						if (mOtherRoleData != null)
						{
							if ((_bType == SceneUIClasses.HuanYingSiYuan && Global.Data.roleData.BattleWhichSide == mOtherRoleData.BattleWhichSide)
							    ||_bType == SceneUIClasses.KFXuHuanFuBen
							    ||_bType == SceneUIClasses.WangZheXiaGu
							    || _bType == SceneUIClasses.TieXueLuJing
							    || _bType == SceneUIClasses.DragonBattle
							    || _bType == SceneUIClasses.HuanYingSiYuan)
							{
								Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
							}
							else
							{
								TeamUIManager.RequestJoinTeam(mOtherRoleData.TeamID);
							}
                            
						}
					}
					break;
					
				case 5:
					// The guild invite requires the player's own Faction non-zero and BHName
					// non-empty, except in KFXuHuanFuBen, where AddMember is reached regardless.
					if (Global.isKuaFuMap(-1, true))
					{
						Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}
					if ((Global.Data.roleData.Faction != 0 && Global.Data.roleData.BHName != string.Empty)
					    || Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFXuHuanFuBen)//申请直接加入帮会
					{
						AddMember();
                    }
                    else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NIDANGQIANMEIYOUZHAN5574"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
					break;
					
				case 6:
					if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.KFXuHuanFuBen)
					{
						Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}
					else
					{
						// The friend request uses the label text as the name, so it reflects
						// whatever ShowName last set.
						GameInstance.Game.SpriteAddFriend(RoleID, m_OtherRoleNameLabel.text, 0);
					}
					break;
					
				case 7:
					//复制名字到剪切板
					if (_mOtherRoleData != null)
					{
						Super.HintMainText(TMLocalization.Get("STR_YICHENGGONGJIANGJIAOSE5948"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						// Copies the role name from the resolved RoleData, not the label text, to
						// the clipboard through the plugin call.
						QMQJJava.SetClipBoardData(_mOtherRoleData.RoleName);
					}
					break;
					
				case 8:
					//切磋
					if (Global.isKuaFuMap(-1, true))
					{
						Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}
					if (Global.GetMapSceneUIClass(-1) != SceneUIClasses.World)
					{
						Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}

					// Sparring requires no cross-server map, the World scene class and the safe
					// region, checked in that order so only the first failing hint shows.
					if (Global.IsInSafeRegion == false)
					{
						Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHUYUFEIAN4748"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
						return;
					}

					// The cooldown is read per own level from QieCuoVO.InviteCD in seconds.
					// Example: InviteCD 10 and last request 3.4 s ago gives diffSecond 3.4, so the
					// hint shows (int)(10 - 3.4 + 1) = 7 and nothing is sent.
					int myLevel = (Global.Data == null || Global.Data.roleData == null) ? 1 : Global.Data.roleData.Level;
					QieCuoVO qieCuoVO = QieCuoVO.GetVOByLevel(myLevel);
					if (qieCuoVO != null && _mOtherRoleData != null)
					{
						int Spacetime = qieCuoVO.InviteCD;
						double diffSecond = (MyDateTime.Now() - qieCuoDelayTime).TotalSeconds;
						if (Spacetime > diffSecond)
						{
							Super.HintMainText(string.Format(TMLocalization.Get("STR_QINGQIUGUOYUPINFAN6495"),
								(int) (Spacetime - diffSecond + 1d)), 0, MainHintLogic.HintIconType.Goods, -1, -1);
							return;
						}

						GameInstance.Game.SendQieCuoRequest(_mOtherRoleData.RoleID, false, -1, -1);
						// The timestamp is updated only after a request actually goes out, so
						// refused attempts do not restart the cooldown.
						qieCuoDelayTime = MyDateTime.Now();
					}
					break;
					
				case 9:
					if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Flower, false,false))
					{

				        Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
					    return;
					}

                    // After DalbeNo.UI is called for the flower window, the instance is looked up
                    // and given the target RoleID only if it reports open; code 10 follows the
                    // same pattern with the report window.
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerUI, true, true, true,true);
					
					FlowerUILogic m_FlowerUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
					
					if (m_FlowerUILogic != null && m_FlowerUILogic.isOpen())
					{
						m_FlowerUILogic.InitTargetData (this.RoleID);
					}

					break;
					
				case 10:


					DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JuBaoUI, true, true, true, true);

					JuBaoUILogic m_JuBaoUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuBaoUI) as JuBaoUILogic;

					if (m_JuBaoUILogic != null && m_JuBaoUILogic.isOpen())
					{
						m_JuBaoUILogic.InitWinType(JuBaoWinType.scene, RoleID);
					}

					break;

				case 11:

					// YuanFen needs the target in OtherRoles and the World scene class; the
					// marriage request UI receives the full RoleData of the target.
					Server.Data.RoleData d11 = null;

					if (Global.Data.OtherRoles != null && Global.Data.OtherRoles.ContainsKey(RoleID))
						d11 = Global.Data.OtherRoles [RoleID];

					SceneUIClasses mSceneUIClass = Global.GetMapSceneUIClass(-1);

					if (d11 != null)
					{
						if (mSceneUIClass != SceneUIClasses.World)
						{
							Super.HintMainText(TMLocalization.Get("STR_DANGQIANDITUBUNENG328"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
							return;
						}

						MarrySystemUIManager.ShowRequestMarryUI(d11, RequestMarryUILogic.MarryUIType.RequestMarry);
					}

					break;
			}
		}
		
		/// <summary>
		/// In LostTower the panel is forced hidden unless the target is in the player's copy team.
		/// Any tween state is snapped to y 170 without animation before visibility is applied
		/// through the framework's registered instance.
		/// </summary>
		public void SetInfoState(bool b)
		{
			SceneUIClasses _mBaseWindowType = Global.GetMapSceneUIClass(-1);
			if(_mBaseWindowType == SceneUIClasses.LostTower && !TeamUIManager.IsPlayerInCopyTeam(RoleID))
			{
				b = false;
			}
			
			if (isShowInfo)
			{
				m_ButtonGroup2.transform.localPosition = new Vector3 (0, 170);
				m_Bg.gameObject.transform.localPosition = new Vector3(m_Bg.gameObject.transform.localPosition.x, 15, 0);
				isShowInfo = !isShowInfo;
			}
			
			OtherRoleInfoUILogic mOtherRoleInfSction = GameUIFrameLogic.GetInstance().m_OtherRoleInfoUILogic;
			
			if (mOtherRoleInfSction != null && mOtherRoleInfSction.isOpen())
			{
				mOtherRoleInfSction.SetVisible(b);
			}
		}
		
		/// <summary>
		/// Pool of buff icon objects indexed by slot; entries destroyed by Unity compare equal to
		/// null and are removed at the start of RefreshBuff.
		/// </summary>
		private List<GameObject> buffList = new List<GameObject>();

		/// <summary>
		/// 刷新状态列表
		/// </summary>
		/// <param name="bufferData">Buffer data.</param>
		/// <param name="index">Index.</param>
		public bool RefreshBuffList(Server.Data.BuffData bufferData, int index)
		{
			// Does nothing and returns true when no role data is set; RefreshBuff reads a true
			// result as "reuse this slot index for the next buff".
			if (_data == null)
				return true;

			int type = 0; //图片地址类型,0本地,1服务器
			int id = -1; //物品id
			GameObject itemModelObject = BuffPool(index);

			if (itemModelObject == null)
				return false;

			// Pool items start named "00000", which parses to 0; the name is then set to the
			// BuffID, and the icon URL is reassigned on both branches.
			if (int.Parse(itemModelObject.name) == bufferData.BuffID)
			{
				itemModelObject.GetComponent<ShowNetImage>().URL = GetBufferIconString(bufferData, ref type, ref id);
			}
			else
			{
				itemModelObject.name = bufferData.BuffID.ToString();
				itemModelObject.GetComponent<ShowNetImage>().URL = GetBufferIconString(bufferData, ref type, ref id);
			}

			return false;
		}

		/// <summary>
		/// 获取池中不为空的BUFF图标
		/// </summary>
		/// <returns>The buffer pool.</returns>
		/// <param name="index">Index.</param>
		private GameObject BuffPool(int index)
		{
			GameObject itemModelObject = null;
			// Reuses and reactivates the slot at index when it exists and is still alive.
			// Otherwise, while the pool has at most six entries, it clones BuffItem under the
			// grid; past that it appends and returns null, and the caller skips the buff.
			if (buffList.Count > index && buffList[index] != null)
			{
				buffList[index].SetActive(true);
				return buffList[index];
			}
			if (buffList.Count <= 6)
			{
				itemModelObject = NGUITools.AddChild(m_BuffGrid.gameObject,
					m_BuffItem.gameObject);
				itemModelObject.SetActive(true);
				itemModelObject.name = "00000";
			}
				
			buffList.Add(itemModelObject);
			return itemModelObject;
		}

		/// <summary>
		/// Rebuilds the icons from OtherRoleData.BuffDataList: cleans destroyed entries, fills
		/// slots in order, hides slots beyond the last filled index, and repositions the grid so
		/// visible icons close up.
		/// </summary>
		public void RefreshBuff()
		{
			if (_data == null)
				return;

			//遍历buff列表判断需要创建还是删除
			for (int i = buffList.Count - 1; i >= 0; i--)
			{
				if (buffList[i] == null)
					buffList.Remove(buffList[i]);
			}
			
			if (_data.BuffDataList != null)
			{
				bool moveOn = false;
				int index = 0;
				for (int i = 0; i < _data.BuffDataList.Count; i++)
				{
					if (moveOn == true)
					{
						moveOn = false;
						index--;
						moveOn = RefreshBuffList (_data.BuffDataList [i], index);
					}
					else
					{
						moveOn = RefreshBuffList (_data.BuffDataList [i], index);
					}
					index++;
				}
				
				// Example: three buffs with five pooled items leaves index 3, so items 3 and 4 are
				// deactivated rather than destroyed and stay available for later refreshes.
				for (int j = index; j < buffList.Count; j++)
				{
					buffList[j].SetActive(false);
				}
				
				m_BuffGrid.Reposition();
			}
		}
		
		/// <summary>
		/// The icon path comes from the BuffInfoVO matched to the buff data; the ref arguments are
		/// passed through but not written here.
		/// </summary>
		private string GetBufferIconString(Server.Data.BuffData bufferData, ref int type, ref int id)
		{
			BuffInfoVO buffInfoVO = BuffInfoVO.GetBuffInfoVO(bufferData);
			
			return PathUtils.GetSkillBuffIconString(buffInfoVO.BuffIcon);
		}
		
		/// <summary>
		/// Setting a positive id found in OtherRoles updates isTeam from TeamID &gt; 0 and relabels
		/// the team button only when the state changes; ids of zero or less, or absent roles, leave
		/// isTeam untouched.
		/// </summary>
		public int RoleID
		{
			get{return _RoleID;}
			set
			{
				_RoleID = value;
				if (_RoleID > 0)
				{
					Server.Data.RoleData _data = null;
					if (Global.Data.OtherRoles.ContainsKey(_RoleID))
					{
						Global.Data.OtherRoles.TryGetValue(_RoleID, out _data);
						bool bIsTeam = (_data.TeamID > 0);
						if (isTeam != bIsTeam)
						{
							isTeam = bIsTeam;
							RefreshTeamState(bIsTeam);
						}
					}
				}
			}
		}
		
		private int _RoleID;
		
		/// <summary>
		/// Assigning rebuilds the buff icons at once, so set RoleID and open the window before this
		/// for the pool and grid to exist.
		/// </summary>
		public Server.Data.RoleData OtherRoleData
		{
			get{return _data;}
			set
			{
				_data = value;
				RefreshBuff();
			}
		}
		
		private Server.Data.RoleData _data;
		
		/// <summary>
		/// Backed only by the name label: reads return empty and writes are dropped while the
		/// window is closed.
		/// </summary>
		public string ShowName
		{
			get { 
				
				if (isOpen() && m_OtherRoleNameLabel)
				{
					return m_OtherRoleNameLabel.text;
				}
				
				return string.Empty;
			}
			set{
				
				if (isOpen() && m_OtherRoleNameLabel)
				{
					m_OtherRoleNameLabel.text = value;
				}
			}
		}
		
		public string VLevel
		{
			set{m_LeftLblVipLevel.text = value;}
		}
		
		public string RLevel
		{
			set{m_LeftLblRoleLevel.text = value;}
		}
		
		public string VSName{
			get { return _VSName; }
			set { _VSName = value; }
		}
		private string _VSName;

		public int SpriteType{
			get { return _SpriteType; }
			set { _SpriteType = value; }
		}
		private int _SpriteType;

		public string RolePhotoUrl
		{
			set{m_LeftSprRolePhoto.URL = value;}
		}
		
		/// <summary>
		/// Requests the role's head icon for the photo widget at 80 by 80, passing occupation,
		/// openid and URL to the base class helper.
		/// </summary>
		public void SetRolePhoto(Occupation occupation,string openid,string headIconURL)
		{
			SetHeadIconTex(m_LeftSprRolePhoto.gameObject, occupation, openid, headIconURL, 80, 80, 5, true,true,true);
		}
		
		public bool IsJoinBH{
			set{
				
				_IsJoinBH = value;
			}
		}
		
		/// <summary>
		/// Expects a fraction in the slider's range, e.g. 0.25 for a quarter of HP; the double is
		/// narrowed to float.
		/// </summary>
		public double LifePercent
		{
			set{m_LeftHPBar.value = (float)value;}
		}
		
		public double MagicPercent
		{
			set{m_LeftSDBar.value = (float)value;}
		}
		
		public string LifeText
		{
			set{
			}
		}
		
		public string LifeTip{
			get { return _LifeTip; }
			set { _LifeTip = value; }
		}

		private string _LifeTip = string.Empty;
		
		/// <summary>
		/// Writes to the first UILabel found under the magic bar.
		/// </summary>
		public string MagicText
		{
			set{m_LeftSDBar.GetComponentInChildren<UILabel>().text = value;}
		}
		
		public string MagicTip{
			get { return _MagicTip; }
			set { _MagicTip = value; }
		}

		private string _MagicTip = string.Empty;
		
		public object ItemObject{
			get { return _ItemObject; }
			set { _ItemObject = value; }
		}

		private object _ItemObject;

		/// <summary>
		/// Team state of the current target as last computed by the RoleID setter; the team button
		/// reads it to choose between invite and join.
		/// </summary>
		public bool isTeam;

		public bool TeamMode{
			get { return _TeamMode; }
			set { _TeamMode = value; }
		}
		private bool _TeamMode = false;
		
		public string StallName{
			get { return _StallName; }
			set { _StallName = value; }
		}

		private string _StallName = string.Empty;
	}
}
