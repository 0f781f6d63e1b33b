/*
 * Shows a VIP privilege tip window in one of two modes chosen by SetParam before the UI loads: a
 * trial offer or an expiry notice. In trial mode the main button sends the trial request for the
 * current role. In expiry mode both the button and the background open the recharge window. Every
 * click path closes the tip.
 */
using AldaRix.UIEngine;
using UnityEngine;

public class VIPTryGetTipsUILogic : TMUIBase
{
	private GameObject bakCollider;
	private bool IsGetTry = true;

	public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
		return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}

	public override void Open()
	{
		if (isOpen())
		{
			Close();
		}
		base.Open();
		LoadUIByPath(UIConst.UI_VIPTRYGET_PATH);
		OpenForm();
	}

	protected override void InitializeComponent(bool bSuccess)
	{
		if (!bSuccess)
		{
			Close();
			return;
		}
		if (IsGetTry)
		{
			GetLabel("VIPTitle").text = TMLocalization.Get("STR_GUIZUTEQUANTIYAN1505");
			GetTMButton("TiYanBtn").Text = TMLocalization.Get("STR_LIJITIYAN1511");
			GetLabel("Title1_Label").text = TMLocalization.Get("STR_HUODETEQUAN1508");
			GetLabel("Title2_Txt1").text = TMLocalization.Get("STR_TIYANGUIZUTEQUAN1506");
			GetLabel("Title2_Txt2").text = TMLocalization.Get("STR_ZHUNINYOUXIYUKUAI1507");
		}
		else
		{
			GetLabel("VIPTitle").text = TMLocalization.Get("STR_GUIZUTEQUANGUOQI6498");
			GetTMButton("TiYanBtn").Text = TMLocalization.Get("STR_LIJIJIHUO126");
			GetLabel("Title1_Label").text = TMLocalization.Get("STR_SHIQUTEQUAN6499");
			GetLabel("Title2_Txt1").text = TMLocalization.Get("STR_ZHURENNINDEGUIZU6500");
			GetLabel("Title2_Txt2").text = TMLocalization.Get("STR_XUQIJIHUOJIJIANG412");
		}
		bakCollider = GetGameObject("BgCollider");
		UIEventListener.Get(bakCollider).onClick = delegate(GameObject s)
		{
			if (!IsGetTry)
			{
				DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true, null);
			}
			Close();
		};
		GetTMButton("TiYanBtn").MouseLeftButtonUp = delegate(GameObject s)
		{
			if (!IsGetTry)
			{
				DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true, null);
			}
			else
			{
				SpriteGetVIPTryTeQuan();
			}
			Close();
		};
	}

	/// <summary>
	/// A non-null param must be a boxed int. The value 1 selects expiry mode, and anything else,
	/// including null, selects trial mode.
	/// </summary>
	public override void SetParam(object param)
	{
		if (param != null && (int)param == 1)
		{
			IsGetTry = false;
		}
		else
		{
			IsGetTry = true;
		}
	}

	public void SpriteGetVIPTryTeQuan()
	{
		if (AldaRix.GameEngine.Logic.Global.Data.PlayGame)
		{
			// The role ID is sent as the payload of command 886, and only while the game is in
			// play; otherwise nothing is sent.
			string stringWithSplitStr = string.Empty;
			stringWithSplitStr = TMTools.GetStringWithSplitStr(":", AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID);
			AldaRix.GameEngine.Network.GameInstance.Game.GameClient.SendData(AldaRix.GameEngine.Network.Protocol.TCPOutPacket.MakeTCPOutPacket(AldaRix.GameEngine.Network.GameInstance.Game.GameClient.OutPacketPool, stringWithSplitStr, 886));
		}
	}
}
