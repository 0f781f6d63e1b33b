/*
 * Reacts to game events (no potions during auto-fight, stall state, goods packs, end of
 * auto-fight) and opens, toggles and closes the play zone's windows and UI panels. Most older
 * windows follow one pattern: a GChildWindow field is built on first use and added to Root; later
 * calls hide it if it is visible or re-show it if it is hidden. The Close methods call
 * CloseChildWindow and clear the field, so the next Show builds the window again. Newer panels are
 * opened by type through DalbeNo.UI and then reached through GameUIFrameLogic or a logic class's
 * static instance.
 */
using System;
using AldaRix;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using UIEngine = AldaRix.UIEngine;

public partial class PlayZone: BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
	/// <summary>
	/// Handles a "no potions" event. Without auto-fight, a wizard is offered once per
	/// FirstHintBuyDrugWizard and only from level 45 up. With auto-fight, it acts only when
	/// e.autoGoBack is set: outside Normal maps it shows a hint once per
	/// FirstAutoFightHintDrugWizard; on Normal maps it shows a two-button dialog.
	/// </summary>
	public void AutoFightingNoDrugNotfiy(object sender, object _e)
	{
		AldaRix.GameEngine.Logic.AutoFightingNoDrugEventArgs e = _e as AldaRix.GameEngine.Logic.AutoFightingNoDrugEventArgs;
		if (!e.isAutoFight)
		{
			if (AldaRix.GameEngine.Logic.Global.Data.roleData.Level < 45)
			{
				return;
			}
			if (!this.FirstHintBuyDrugWizard)
			{
				return;
			}
			// Cleared before the map check, so the wizard is offered at most once, whichever
			// branch runs.
			this.FirstHintBuyDrugWizard = false;
			// Outside Normal maps the buy wizards are replaced by the same no-goods hint (20036)
			// that the auto-fight branch uses.
			if (ConfigMap.GetMapType(AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode) != MapTypes.Normal)
			{
				this.ShowHintNoGoodsToBuyWizard(20036, 0);
			}
			else if (e.DrugType == 0)
			{
				this.ShowBuyLifeDrugsWizard();
			}
			else
			{
				this.ShowBuyMagicDrugsWizard();
			}
		}
		else
		{
			if (!e.autoGoBack)
			{
				return;
			}
			if (ConfigMap.GetMapType(AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode) != MapTypes.Normal)
			{
				if (!this.FirstAutoFightHintDrugWizard)
				{
					return;
				}
				this.FirstAutoFightHintDrugWizard = false;
				this.ShowHintNoGoodsToBuyWizard(20036, 0);
			}
			else
			{
				// Only one such dialog at a time: the field stays set until the dialog's close
				// handler clears it, so repeated events meanwhile are ignored.
				if (null != this.AutoFightingNoDrugDialogBoxWindow)
				{
					return;
				}
				// The dialog is 150 units left of the window's horizontal centre and 100 from the
				// top. The two last arguments are the labels of the first and second button.
				this.AutoFightingNoDrugDialogBoxWindow = AldaRix.GameFramework.Logic.Super.ShowDialogBox(this.Root, 1, TMLocalization.Get("STR_BEIBAOZHONGMEIYOUYAO3364"), (int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth / 2 - 150, 100, 10000, string.Empty, AldaRix.GameEngine.Logic.Global.GetLang("继续"), AldaRix.GameEngine.Logic.Global.GetLang("回城"));
				this.AutoFightingNoDrugDialogBoxWindow.ChildWindowClose = delegate(object s1, EventArgs e1)
				{
					// The return value is read before the window is closed, because the window
					// object is only reached through the sender.
					int dialogBoxReturn = (s1 as NoTitleWindow).DialogBoxReturn;
					AldaRix.GameFramework.Logic.Super.CloseNoTitleWindow(this.Root, s1 as NoTitleWindow);
					this.AutoFightingNoDrugDialogBoxWindow = null;
					// 0 is the first button: auto-fight goes on and this kind of hint is switched
					// off in the scene. Any other value cancels auto-fight and posts an error
					// message with a box.
					if (dialogBoxReturn == 0)
					{
						this.scene.SetNoHintNoDrugGoBack();
					}
					else
					{
						this.scene.CancelAutoFight(1, true);
						AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error, AldaRix.GameEngine.Logic.ShowGameInfoTypes.ErrAndBox, TMLocalization.Get("STR_BEIBAOZHONGMEIYOUYAO3365"), 0, -1, -1, 0, 10000);
					}
					return true;
				};
			}
		}
	}

	/// <summary>
	/// Returns true while the stall state is not LOCAL, after asking the player through
	/// DisableInputEventProc; returns false and does nothing when it is LOCAL.
	/// </summary>
	public bool BaiTanState() 
	{
		if (AldaRix.GameEngine.Logic.Global.g_StallStateType != AldaRix.GameEngine.Logic.StallStateType.LOCAL)
		{
			// Goes through the singleton rather than this, so the prompt comes from the instance
			// GetInstance returns.
			PlayZone.GetInstance().DisableInputEventProc(null, null);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Shows the stall prompt only when no message box part is up. Otherwise it clears
	/// IsMeditateMsgBoxShowing and shows nothing, so prompts never stack.
	/// </summary>
	public void DisableInputEventProc(object obj, EventArgs e)
	{
		if (null == AldaRix.GameFramework.Logic.Super.m_MessageBoxPart)
		{
			string[] buttons = new string[]{TMLocalization.Get("STR_Common_Sure"),TMLocalization.Get("STR_Common_Cancel")};
			AldaRix.GameFramework.Logic.Super.ShowMessageBoxEx(TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_NINDANGQIANZHENGZAIBAI3366"),MessageHandler,buttons);
		}
		else
		{
			this.IsMeditateMsgBoxShowing = false;
		}
	}
	/// <summary>
	/// Receives the button index from the stall prompt. Index 0, the first button in
	/// DisableInputEventProc, sends SpriteOpenMarketCmd with an empty name and 0.
	/// </summary>
	public void MessageHandler(object sender, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs args)
	{
		if (args.ID == 0 )
		{
			AldaRix.GameEngine.Network.GameInstance.Game.SpriteOpenMarketCmd(string.Empty, 0);
		}
		else if (args.ID == 1)
		{
		}
	}
	/// <summary>
	/// Passes the clicked goods pack's AutoID to the server command with 1 as the second argument.
	/// </summary>
	public void GoodsPackNotify(object sender, AldaRix.GameEngine.Logic.GoodsPackNotifyEventArgs e)
	{
		AldaRix.GameEngine.Network.GameInstance.Game.SpriteClickOnGoodsPack(e.AutoID, 1);
	}
	
	public void SpriteStallNotify(object sender,AldaRix.GameEngine.Logic.SpriteNotifyEventArgs e)
	{
		if (e.RoleID == AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID) 
		{
			if (AldaRix.GameEngine.Logic.Global.Data.StallDataItem != null) 
			{
			}
		}
	}

	
	protected void EndAutoFightNotifiy(System.Object sender, System.Object e)
	{
		// The end hint is shown only if auto-fight is running, so repeated end events while idle
		// do nothing.
		if (AldaRix.GameEngine.Logic.Global.IsAutoFighting())
		{
			AldaRix.GameFramework.Logic.Super.HintEndAutoFight(false);
		}
	}

	/// <summary>
	/// True only when the window exists and is visible; a null field counts as not shown.
	/// </summary>
	public bool IsShowNPCNewTaskWindow()
	{
		bool bTrue = true;
		return null != this.NPCNewTaskWindow && this.NPCNewTaskWindow.Visibility == bTrue;
	}

	protected void CloseNPCNewTaskWindow()
	{
		if(null != this.NPCNewTaskWindow)
		{
			this.NPCNewTaskWindow.Visibility = false;
		}
	}

	public bool IsShowNPCDoingTaskWindow() 
	{
		return false;
	}
	protected void CloseNPCDoingTaskWindow()
	{
	}

	/// <summary>
	/// Fills and shows the reused NPC dialog panel for one NPC and task. It does nothing for a
	/// flash-player role when taskID is in JuQingTaskID, and it removes system wizard window 2
	/// before the panel opens.
	/// </summary>
	protected void ShowNPCDoingTaskWindow(int npcID, int taskID, int npcExenstionID, bool caching = false, bool newTask = false)
	{

		if (AldaRix.GameEngine.Logic.Global.Data.roleData.IsFlashPlayer > 0 && AS3Ext.IndexOf<int>(this.JuQingTaskID, taskID) != -1)
		{
			return;
		}
		int currTimer = AldaRix.GameEngine.Logic.U3DUtils.GetTimer(); 

		NoTitleWindow taskUpdateWizardWindow = this.FindSystemWizardWindow(2);
		if (null != taskUpdateWizardWindow)
		{
			this.RemoveSystemWizardWindow(2);
		}

		// The dialog part is created on first use and reused afterwards. It is fetched by type
		// after DalbeNo.UI has built it.
		if (NpcDialogPart == null) {
			DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_NPCDialogUI,true,true,true,true,null);
			NpcDialogPart = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_NPCDialogUI) as NPCDialogUILogic;
		}
		
		// The panel is opened if it is not open. Independently, if it is not flagged visible, Open
		// runs again and the flag is set, so a panel hidden by an earlier guide check is brought
		// back.
		if (!NpcDialogPart.bIsOpen) {
			NpcDialogPart.Open();
		}
		if (!NpcDialogPart.bSetVisible) {
			NpcDialogPart.Open();
			NpcDialogPart.bSetVisible = true;
		}
		
		// While the game-guide panel is visible, the NPC panel is flagged hidden. It still gets
		// the NPC and task data below, so it is ready for later.
		if (GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic != null && GameUIFrameLogic.GetInstance().m_iPlayGameGuideLogic.bSetVisible && NpcDialogPart != null) {
			NpcDialogPart.bSetVisible = false;
		}

		if (NpcDialogPart != null) {
			// The window and NPC ids are set before GetNewData, so that call loads the task with
			// the current NPC context.
			NpcDialogPart.WindowNPCDialogWindow = this.NPCDialogWindow;
			NpcDialogPart.NpcID = npcID;
			NpcDialogPart.NpcExtensionID = npcExenstionID;
			NpcDialogPart.GetNewData(taskID,newTask);
		}
	}

	
	protected void CloseTaskManagerWindow()
	{
	}
	/// <summary>
	/// Same null-or-visible test as the other IsShow methods.
	/// </summary>
	protected bool IsShowGiftBagsWindow()
	{
		bool bTrue = true;
		return null != this.GiftBagsWindow && this.GiftBagsWindow.Visibility == bTrue;
	}

	
	/// <summary>
	/// Clears the window and its part together; ShowNPCSaleWindow rebuilds both on the next call.
	/// </summary>
	protected void CloseNPCSaleWindow()
	{
		if(null != this.NPCSaleWindow)
		{
			this.CloseChildWindow(this.NPCSaleWindow);
			this.NPCSaleWindow = null;
			this.NpcSalePart = null;
		}
	}
	
	/// <summary>
	/// Toggles the NPC sale window. Visible: it is closed and dropped. Hidden: it is shown again
	/// with the new saleID and npcID and GChildWindow.ZZ is raised. Missing: a modal window is
	/// built, its range is limited, it is added to Root, and a new NPCSalePart is set as content.
	/// </summary>
	protected void ShowNPCSaleWindow(int npcID, int saleID)
	{		
		if(null != this.NPCSaleWindow)
		{
			if(this.NPCSaleWindow.Visibility)
			{
				this.CloseNPCSaleWindow();
			}
			else
			{
				this.NPCSaleWindow.Visibility = true;
				// SaleID is set before InitPartData, both here and at creation, so the part loads
				// data for the new sale list.
				this.NpcSalePart.SaleID = saleID;
				this.NpcSalePart.InitPartData(npcID);
				GChildWindow.ZZ++;
			}
			return;
		}
		// Counted only when a new window is built, not when a hidden one is shown again.
		AldaRix.GameEngine.Logic.Global.Data.RoleSalesWindowCount++;
		this.NPCSaleWindow = AldaRix.GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
		this.NPCSaleWindow.Modal = true;

		String title = string.Empty;
					   
		this.InitChildWindow(this.NPCSaleWindow, title);
			
		this.LimitChildWindowRange(this.NPCSaleWindow);
		this.Root.Add(this.NPCSaleWindow);

		this.NpcSalePart = AldaRix.GameEngine.Logic.U3DUtils.NEW<NPCSalePart>();
		this.NpcSalePart.SaleID = saleID;
		this.NpcSalePart.InitPartData(npcID);
		this.NPCSaleWindow.SetContent(this.NPCSaleWindow.BodyPresenter, this.NpcSalePart);
		// Selection ID -1 from the part closes the whole window; every other ID is left to the
		// part.
		this.NpcSalePart.DPSelectedItem = delegate(object s, AldaRix.GameFramework.Logic.DPSelectedItemEventArgs e)
		{
			if (e.ID == -1)
			{
				this.CloseNPCSaleWindow();
			}
			return true;
		};
	}
	protected bool IsShowParcelWindow()
	{
		bool bTrue = true;
		return null != this.ParcelWindow && this.ParcelWindow.Visibility == bTrue;
	}

	protected bool IsShowingBraranoGongBaoKuWindow()
	{
		bool bTrue = true;
		return null != this.BaokuWindow && this.BaokuWindow.Visibility == bTrue;
	}

	protected bool IsShowNewVIPWindow()
	{
		bool bTrue = true;
		return null != this.MUVipWindow && this.MUVipWindow.Visibility == bTrue;
	}

	/// <summary>
	/// Unlike the sale window, the field is kept after closing, so IsShowNewVIPWindow reads false
	/// by visibility, not by null.
	/// </summary>
	protected void CloseMUVipWindow()
	{
		if(null != this.MUVipWindow)
		{
			this.CloseChildWindow(this.MUVipWindow);
			this.MUVipWindow.Visibility = false;
		}
	}
	/// <summary>
	/// Opens the recharge panel by type, then, only if its logic reports open, calls OpenUI(1) on
	/// it.
	/// </summary>
	public void ShowMUVipWindow(int type, int vipLv = -1)
	{
		DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true, null);
		ChongZhiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_ChongZhi) as ChongZhiUILogic;
		if (logic != null && logic.isOpen())
		{
			logic.OpenUI(1);
		}
	}

	/// <summary>
	/// Same window type as ShowMUVipWindow but with false as the third DalbeNo.UI argument, and no
	/// OpenUI call follows.
	/// </summary>
	public void ShowChongZhiWindow()
	{
		DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_ChongZhi, true, false, true, true, null);
	}

	protected bool IsShowDengluDaliWindow()
	{
		bool bTrue = true;
		return null != DengluDaliWindow && DengluDaliWindow.Visibility == bTrue;
	}

	/// <summary>
	/// Only hides the window; the field and the window in Root stay for reuse.
	/// </summary>
	protected void CloseDengluDaliWindow()
	{
		if (null != this.DengluDaliWindow)
		{
			this.DengluDaliWindow.Visibility = false;
		}
	}
	/// <summary>
	/// Toggles the window: hides it if visible, re-positions and shows it if hidden, and builds and
	/// adds it to Root if missing. At creation the 64-unit head sits at the top and the body starts
	/// at 64, both 366 wide.
	/// </summary>
	protected void ShowDengluDaliWindow()
	{
		if (null != this.DengluDaliWindow)
		{
			if (this.DengluDaliWindow.Visibility)
			{
				this.CloseDengluDaliWindow();
			}
			else
			{
				this.DengluDaliWindow.Left = AldaRix.GameFramework.Logic.Super.GetChildLeft((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth, 648);
				this.DengluDaliWindow.Top = AldaRix.GameFramework.Logic.Super.GetChildTop((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualHeight, 570);
				this.DengluDaliWindow.Visibility = true;
				GChildWindow.ZZ++;
			}
			return;
		}
		this.DengluDaliWindow = AldaRix.GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
		this.DengluDaliWindow.Left = AldaRix.GameFramework.Logic.Super.GetChildLeft((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth, 366);
		this.DengluDaliWindow.Top = AldaRix.GameFramework.Logic.Super.GetChildTop((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualHeight, 477);
		this.DengluDaliWindow.HeadLeft = 0;
		this.DengluDaliWindow.HeadTop = 0;
		this.DengluDaliWindow.HeadWidth = 366;
		this.DengluDaliWindow.HeadHeight = 64;
		this.DengluDaliWindow.BodyLeft = 0;
		this.DengluDaliWindow.BodyTop = 64;
		this.DengluDaliWindow.BodyWidth = 366;
		this.DengluDaliWindow.BodyHeight = 477;
		this.DengluDaliWindow.ImgTitle = "NetImages/GameRes/Images/WinTitle/DengluDali.png";
		this.InitChildWindow(this.DengluDaliWindow, TMLocalization.Get("STR_DENGLUDALI3369"));
		
		// The close button goes through CloseDengluDaliWindow, which only hides, so the next Show
		// takes the re-show path.
		this.DengluDaliWindow.ChildWindowClose = delegate(System.Object s,System.EventArgs e)
		{
			this.CloseDengluDaliWindow();
			return true;
		};
		this.Root.Add(this.DengluDaliWindow);
	}

	protected bool IsShowHuoDongWindow()
	{
		bool bTrue = true;
		return null != HuoDongWindow && HuoDongWindow.Visibility == bTrue;
	}
	public void CloseGameChatBoxWindow()
	{
	}
	
	/// <summary>
	/// Mode 4 is the same tab index that ShowPrivateChatUI selects for private chat.
	/// </summary>
	protected void PrivateChat(string targetname)
	{
		this.ShowGameChatBoxWindow(4,targetname);
	}

	/// <summary>
	/// Uses the cached RoleData for otherRoleID if OtherRoles has it. Otherwise it builds one from
	/// the parameters, so a chat can be opened with a role that is not loaded.
	/// </summary>
	public void ShowPrivateChat(int otherRoleID, string RoleName, int zoneID, int level = 0, int Occupation = 0, int roleSex = 0, string openid = "",string headIconURL = "")
	{
		Server.Data.RoleData RD = null;
		if(AldaRix.GameEngine.Logic.Global.Data.OtherRoles.ContainsKey(otherRoleID)){
			AldaRix.GameEngine.Logic.Global.Data.OtherRoles.TryGetValue(otherRoleID,out RD);
		}

		if(RD == null){
			RD = new Server.Data.RoleData();
			RD.RoleID = otherRoleID;
			RD.RoleName = RoleName;
			RD.ZoneID = zoneID;
			RD.Occupation = Occupation;
			RD.RoleSex = roleSex;
			RD.Level = level;
			RD.openid = openid;
			RD.headIconURL = headIconURL;
		}
		this.ShowPrivateChatUI(RD);
	}
	/// <summary>
	/// Refuses private chat below the chat manager's minimum level and shows a hint with that
	/// level. Otherwise it opens the chat UI if needed, forces it visible, records the role in the
	/// recent list, and switches to the private tab for that role.
	/// </summary>
	public void ShowPrivateChatUI(Server.Data.RoleData otherRole)
	{
		if (AldaRix.GameEngine.Logic.Global.Data.roleData.Level < AldaRix.GameEngine.ChatManager.GetInstance().MinLevelForSendPrivateMessage)
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_DADAOZHIHOUCAIKE131"), AldaRix.GameEngine.Logic.Global.SetLevel(AldaRix.GameEngine.ChatManager.GetInstance().MinLevelForSendPrivateMessage, true, true)), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}

		ChatUILogic logic = ChatUILogic.Instance;
		// ChatUILogic.Instance is read again after DalbeNo.UI, because the instance may be created
		// or replaced by opening the UI.
		if (logic == null || !logic.isOpen()) {
			DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_ChatUI,true,false,true,true, null);
			logic = ChatUILogic.Instance;
		}
		
		if (!logic.bSetVisible) {
			logic.bSetVisible = true;
		}
		
		bool bExisted = AldaRix.GameEngine.ChatManager.GetInstance().AddRecentChat(otherRole);
		
		// The private target is set before tab 4 is selected, so the tab opens on this role.
		logic.SetCurPrivateName(otherRole.RoleID);
		logic.SelectedTabDelegate(4);
		logic.aTmUIPanel.ForceActiveTab(4);
	}

	/// <summary>
	/// Opens the chat UI if needed and switches to tab nChatMode. strChatText is not read here.
	/// </summary>
	public void ShowGameChatBoxWindow(int nChatMode = 0, String strChatText = "")
	{
		ChatUILogic logic = ChatUILogic.Instance;
		if (logic == null || !logic.isOpen()) {
			DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_ChatUI,true,false,true,true, null);
			logic = ChatUILogic.Instance;
		}
		logic.SelectedTabDelegate(nChatMode);
		logic.aTmUIPanel.ForceActiveTab(nChatMode);
	}	
	
	/// <summary>
	/// Teardown order: destroy and drop the part, hide the window, close it as a child, remove it
	/// from Root, then clear the field.
	/// </summary>
	protected void CloseChatBoxFriendListWindow()
	{
		if(null != this.m_ChatBoxFriendListWindow)
		{
			this.m_ChatBoxFriendListPart.Destroy();
			this.m_ChatBoxFriendListPart = null;

			this.m_ChatBoxFriendListWindow.Visibility = false;
			this.CloseChildWindow(m_ChatBoxFriendListWindow);

			this.Root.Remove(this.m_ChatBoxFriendListWindow, true);
			this.m_ChatBoxFriendListWindow = null;
		}
	}
	public void ShowTopListPartWindow(AldaRix.UIEngine.E_UIWindows_Type _type = AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Rank_Fight)
	{
		DalbeNo.UI(_type, true, true, true, true, null);
	}

	// 设置二级密码
	public void CloseSetSecondPasswordWindow()
	{
		// Removed from Root before CloseChildWindow, the reverse of the order in
		// CloseChatBoxFriendListWindow.
		if(this.SetSecondPasswordWindow != null) {
			this.Root.Remove(this.SetSecondPasswordWindow, true);
			this.CloseChildWindow(this.SetSecondPasswordWindow);
			this.SetSecondPasswordWindow = null;
		}
	}

	public void CloseChangeSecondPasswordWindow()
	{
	}

	
	protected bool IsShowLeaderAttributeWindow()
	{
		bool bTrue = true;
		return null != this.LeaderAttributeWindow && this.LeaderAttributeWindow.Visibility == bTrue;
	}


	protected void ShowLeaderAttributeWindow(int showPage = 0,bool showPopupGetHorse = false, bool caching = false,int moveleft=0,int movetop=0)
	{	
	}
	
	protected void CloseOtherAttributeWindow()
	{
	}
	
	/// <summary>
	/// Shows another role's details. It first hides the network-waiting indicator, then sends the
	/// data to the relationship panel when that panel is open for a married role, and stops while a
	/// marriage request is pending. Otherwise it opens the other-role panel, only if that panel is
	/// not open.
	/// </summary>
	protected void ShowOtherAttributeWindow(String[] dataFields, bool caching = false, Server.Data.EquipPropsData data = null) 
	{
		AldaRix.GameFramework.Logic.Super.HideNetWaiting();
		YuanFenUILogic Yuanfenlogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_YuanFenUI) as YuanFenUILogic;
		if (Yuanfenlogic != null && Yuanfenlogic.IsMarry() && Yuanfenlogic.isOpen() && AldaRix.GameFramework.Logic.Super.GData.OtherRoleData != null)
		{
			Yuanfenlogic.GetOtherRoleInfo(AldaRix.GameFramework.Logic.Super.GData.OtherRoleData);
			return;
		}
		if (GameInstance.Game.isRequestMarryRole) {
			//处于婚礼问询中
			return;
		}
		OtherRoleUILogic otherobj = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_OtherRole) as OtherRoleUILogic;

		if (otherobj != null && !otherobj.isOpen()) {
			otherobj.InitData(data);
			// When the worship panel is open, navigation goes through MoBaiLogic.GoToOtherUI
			// instead of opening the panel directly.
			MoBaiLogic mobaiUILogic = MoBaiLogic.getCurrentMoBaiLogic() as MoBaiLogic;
			bool isMoBai = mobaiUILogic != null && mobaiUILogic.isOpen();

			if (isMoBai) {
				MoBaiLogic.GoToOtherUI(UIEngine.E_UIWindows_Type.E_UIWindows_OtherRole);
			} else {
				ContextDataBase contextData = null;

				FightTeamManagerLogic tmlogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamManager) as FightTeamManagerLogic;
				bool bFightTeam = tmlogic != null && tmlogic.isOpen();

				// The rank panel's window type and saved context are taken before the other-role
				// panel opens, since the open may close the rank panel.
				bool bRank = RankUILogic.Inst != null && RankUILogic.Inst.isOpen();
				UIEngine.E_UIWindows_Type rankWinType = UIEngine.E_UIWindows_Type.NONE;
				if (bRank) {
					rankWinType = RankUILogic.Inst.UIWinowsType();
					contextData = RankUILogic.Inst.SaveContext();
				}

				DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_OtherRole, true, true, true, true, null);

				// Opened at the same time
				PublicUILogic pbLogic = GameUIFrameLogic.GetInstance().m_iPublicUILogic;
				// Once the public UI closes, the fight team manager comes back if it was open when
				// this was called.
				if (bFightTeam && pbLogic != null && pbLogic.isOpen()) {
					pbLogic.OnClose = () => {
						DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamManager, true, true, true, true, null);
					};
				}


				if (bRank && rankWinType != UIEngine.E_UIWindows_Type.NONE) {
					PublicTopUILogic pbtopLogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
					if (pbtopLogic != null && pbtopLogic.isOpen()) {
						// Once the public top UI finishes closing, the rank window saved above is
						// reopened and, if that works, its saved context is restored.
						pbtopLogic.OnTopCloseOver = () => {
							DalbeNo.UI(rankWinType, true, true, true, true, null);
							if (RankUILogic.Inst != null && RankUILogic.Inst.isOpen()) {
								RankUILogic.Inst.LoadContext(contextData as RankUILogic.UIRankContextData);
							}
						};
					}
				}
			}
		}
	}

	
	protected void CloseFriendsWindow()
	{
		FriendsManager.CloseAllFriendsUI();
	}
	
	/// <summary>
	/// b true opens the friend-request list. Otherwise the friends panel is toggled, which needs
	/// its logic instance to exist already; a null instance means nothing happens.
	/// </summary>
	protected void ShowFriendsWindow(bool b = false)
	{
		if (b)
		{
			DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_FriendUIRequestList, true, true, true, true, null);
		}
		else
		{
			FriendsUI_FriendsLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIEngine.E_UIWindows_Type.E_UIWindows_FriendUIFriends) as FriendsUI_FriendsLogic;
			if (logic != null)
			{
				if (logic.isOpen())
				{
					DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_FriendUIFriends, false, false, true, true, null);
				}
				else
				{					
					// On open, friend data and pending requests are fetched after the panel is up.
					DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_FriendUIFriends, true, true, true, true, null);
					FriendsManager.GetNewData(AldaRix.GameEngine.Logic.SerchType.Serch_NULL);
					FriendsManager.GetFriendsRequestData();
				}
			}
		}
	}

	protected void CloseHunqiSHWindow()
	{
		if (null != this.HunQiHuiShouWindow)
		{
			this.CloseChildWindow(this.HunQiHuiShouWindow);
			this.HunQiHuiShouWindow = null;
		}
	}
	/// <summary>
	/// Same toggle-and-build pattern as ShowDengluDaliWindow. It uses a 730x650 base with +105 and
	/// +50 offsets both at creation and at re-show, so the window comes back where it first
	/// appeared.
	/// </summary>
	protected void ShowHunqiSHWindow()
	{
		if (null != this.HunQiHuiShouWindow)
		{
			if (this.HunQiHuiShouWindow.Visibility)
			{
				this.CloseHunqiSHWindow();
			}
			else
			{
				this.HunQiHuiShouWindow.Left = AldaRix.GameFramework.Logic.Super.GetChildLeft((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth, 730)+105;
				this.HunQiHuiShouWindow.Top = AldaRix.GameFramework.Logic.Super.GetChildTop((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualHeight, 650)+50;
				this.HunQiHuiShouWindow.Visibility = true;
				GChildWindow.ZZ++;
			}
			return;
		}
		this.HunQiHuiShouWindow = AldaRix.GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
		this.HunQiHuiShouWindow.Left = AldaRix.GameFramework.Logic.Super.GetChildLeft((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth, 730)+105;
		this.HunQiHuiShouWindow.Top = AldaRix.GameFramework.Logic.Super.GetChildTop((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualHeight, 650)+50;
		this.HunQiHuiShouWindow.HeadLeft = 0;
		this.HunQiHuiShouWindow.HeadTop = 0;
		this.HunQiHuiShouWindow.HeadWidth = 276;
		this.HunQiHuiShouWindow.HeadHeight = 64;
		this.HunQiHuiShouWindow.BodyLeft = 0;
		this.HunQiHuiShouWindow.BodyTop = 64;
		this.HunQiHuiShouWindow.BodyWidth = 276;
		this.HunQiHuiShouWindow.BodyHeight = 356;
		this.InitChildWindow(this.HunQiHuiShouWindow, TMLocalization.Get("STR_HUNQIHUISHOU3374"));
		
		this.HunQiHuiShouWindow.ChildWindowClose = delegate(System.Object s,System.EventArgs e)
		{
			this.CloseHunqiSHWindow();
			return true;
		};
		this.Root.Add(this.HunQiHuiShouWindow);
	}
	protected void CloseHuiZhangSHWindow()
	{
		if (null != this.HuiZhangHuiShouWindow)
		{
			this.CloseChildWindow(this.HuiZhangHuiShouWindow);
			this.HuiZhangHuiShouWindow = null;
		}
	}
	/// <summary>
	/// Same pattern, size and position as ShowHunqiSHWindow, only with another title.
	/// </summary>
	protected void ShowHuiZhangSHWindow()
	{
		if (null != this.HuiZhangHuiShouWindow)
		{
			if (this.HuiZhangHuiShouWindow.Visibility)
			{
				this.CloseHuiZhangSHWindow();
			}
			else
			{
				this.HuiZhangHuiShouWindow.Left = AldaRix.GameFramework.Logic.Super.GetChildLeft((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth, 730)+105;
				this.HuiZhangHuiShouWindow.Top = AldaRix.GameFramework.Logic.Super.GetChildTop((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualHeight, 650)+50;
				this.HuiZhangHuiShouWindow.Visibility = true;
				GChildWindow.ZZ++;
			}
			return;
		}
		this.HuiZhangHuiShouWindow = AldaRix.GameEngine.Logic.U3DUtils.NEW<GChildWindow>();
		this.HuiZhangHuiShouWindow.Left = AldaRix.GameFramework.Logic.Super.GetChildLeft((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualWidth, 730)+105;
		this.HuiZhangHuiShouWindow.Top = AldaRix.GameFramework.Logic.Super.GetChildTop((int)AldaRix.GameEngine.Logic.Global.GlobalMainWindow.ActualHeight, 650)+50;
		this.HuiZhangHuiShouWindow.HeadLeft = 0;
		this.HuiZhangHuiShouWindow.HeadTop = 0;
		this.HuiZhangHuiShouWindow.HeadWidth = 276;
		this.HuiZhangHuiShouWindow.HeadHeight = 64;
		this.HuiZhangHuiShouWindow.BodyLeft = 0;
		this.HuiZhangHuiShouWindow.BodyTop = 64;
		this.HuiZhangHuiShouWindow.BodyWidth = 276;
		this.HuiZhangHuiShouWindow.BodyHeight = 356;
		this.InitChildWindow(this.HuiZhangHuiShouWindow, TMLocalization.Get("STR_HUIZHANGHUISHOU3375"));
		
		this.HuiZhangHuiShouWindow.ChildWindowClose = delegate(System.Object s,System.EventArgs e)
		{
			this.CloseHuiZhangSHWindow();
			return true;
		};
		this.Root.Add(this.HuiZhangHuiShouWindow);
	}

	/// <summary>
	/// Closes the area navigation panel, and also the public top UI if that is open.
	/// </summary>
	protected void CloseWorldNavigationWindow()
	{
		AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_AreaNavigation).Close();
		AldaRix.GameEngine.PublicTopUILogic commonlogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
		if (commonlogic != null && commonlogic.isOpen())
		{
			commonlogic.ClosePublic();
		}
	}
	

	
	public void ShowWorldNavigationWindow(bool caching = false)
	{
		DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindows_AreaNavigation, true, false, true, true, null);
	}

	/// <summary>
	/// Closes the four windows that go with the parcel, the NPC sale window among them.
	/// </summary>
	protected void CloseRelatedToParcelPart()
	{
		this.CloseJiaoYiSuo();
		this.CloseJingLingCangKuWindow();
		this.CloseJiFenHuiShouWindow();
		this.CloseNPCSaleWindow();
	}

	protected void CloseMallWindow()
	{
	}

	/// <summary>
	/// Blocked with a hint in KFXuHuanFuBen scenes. Otherwise it opens the base store by type with
	/// 1 as the last argument.
	/// </summary>
	public void ShowMallWindow(bool caching = false, int startPageIdx = 0, int ShuQianYeID = 0)
	{
		if (AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1) == AldaRix.GameFramework.Logic.SceneUIClasses.KFXuHuanFuBen)
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_KUAFUFUBENZHONGGAI2471"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}
		DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindow_BaseStore, true, true, true, true, 1);
	}

	/// <summary>
	/// Same scene check and hint as ShowMallWindow, but opens the direct-purchase store.
	/// </summary>
	public void ShowZhiGouMallWindow()
	{
		if (AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1) == AldaRix.GameFramework.Logic.SceneUIClasses.KFXuHuanFuBen)
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_KUAFUFUBENZHONGGAI2471"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			return;
		}

		DalbeNo.UI(UIEngine.E_UIWindows_Type.E_UIWindow_ZhiGouStore, true, true, true, true, 1);
	}
	
	/// <summary>
	/// For a level where IsShowEffect is true, looks up "DailyTasks" in RadarCanvas and sets its
	/// HintDecoType to 9. It stops if RadarCanvas is null and skips the change if no GIcon is
	/// found.
	/// </summary>
	public void ShowHuodongIconEffect()
	{
		if (AldaRix.GameEngine.Logic.Global.IsShowEffect(AldaRix.GameEngine.Logic.Global.Data.roleData.Level))
		{
			if(null == RadarCanvas)
			{
				return;
			}
				
			GIcon iconHuodong = U3DExt.SafeGetComponent<GIcon>(RadarCanvas.FindName("DailyTasks"));
			
			if (iconHuodong)
			{
				iconHuodong.HintDecoType = 9;
			}
		}
	}
	protected void CloseActivityWindow()
	{
	}
}
