/*
 * Runs the rename-role window, which opens only when the "EnableChangeRoleName" system parameter
 * is 1. The submit button needs a normal scene. It then either uses the item in SelectItemID or,
 * after the player confirms, charges RenameCost in yuanbao. Otherwise it closes and opens the
 * guide. Input is cleaned, validated and throttled to one attempt every three seconds. The name
 * then goes straight to the game server, or first to an HTTP service with a CRC, whose
 * comma-separated reply supplies the final name and value. Close always resets SelectItemID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using TMAudio;
using Mellalia.Contract;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;


public class ChangeNameUILogic : TMUIBase
{
    /// <summary>
    /// These constants are the control names that InitializeComponent looks up in the loaded
    /// layout, so they must match the prefab.
    /// </summary>
    protected const string n_SubmitBtn = "SubmitBtn";
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_InputLb = "InputLb";
    protected const string n_DeleteBtnLb = "DeleteBtnLb";
    protected const string n_Num = "Num";
    protected const string n_ReduceNeedAttr = "ReduceNeedAttr";
    protected const string n_Input = "Input";

    protected TMButton m_SubmitBtn;
    protected TMButton m_CloseBtn;
    protected UILabel m_RoleNameLb;
    protected UILabel m_DeleteBtnLb;
    protected UILabel m_Num;
    protected GameObject m_ReduceNeedAttr;
    protected UIInput m_Input;

    bool IS_ENABLE_HTTP_SERVER = false;
    /// <summary>
    /// Static and set by other code before the window opens. Zero means no rename item, so the
    /// currency path is used. It is cleared by Close.
    /// </summary>
    public static long SelectItemID = 0;
    /// <summary>
    /// Holds 20 until InitializeComponent replaces it with the "RenameCost" system parameter.
    /// </summary>
    private long RenameCost = 20;
    private long lastTime = 0;

    private void OnSubmitBtnClick(GameObject go)
    {
        // Renaming is refused outside Normal scene classes, before any item or currency check.
        if (Global.GetMapSceneUIClass(-1) != SceneUIClasses.Normal)//不是安全区的情况下
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUZHI150"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        // The item path also checks that the item still exists in GoodsManager. A stale ID falls
        // through to the currency check.
        if (SelectItemID > 0 && GoodsManager.GetGoodsDataByDbID(SelectItemID) != null)
        {
            CreateRoleNow_MouseLeftButtonUp(go);
        }
        else if (Global.GetRoleOwnNumByMoneyType((int)MoneyType.EMType_YUANBAO) >= RenameCost)
        {
            // The currency path runs validation only after the player confirms the dialog, with
            // the cost formatted into the message.
            DalbeNo.MessageBoxCanSelect(string.Format(TMLocalization.Get("STR_SHIFOUQUERENHUAFEI321"), RenameCost), delegate(GameObject ss)
            {
                CreateRoleNow_MouseLeftButtonUp(go);
            }, null, MsgBoxUILogic.MsgBoxBtnType.IsBuyGood, (int)MoneyType.EMType_YUANBAO);
        }
        else
        {
            // When there are too few yuanbao, the window closes before the guide opens, which also
            // clears SelectItemID.
            Close();
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_ChangeNameUI;
	}
	public override E_UIWindow_Level UIWindowLevel()
	{
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
	}
	public override void Open()
	{
		// Reopening an already open window calls this class's Close, which resets SelectItemID to
		// 0, so a selected item is lost on reopen.
		if(isOpen())
		{
			Close();
		}
        // When the feature is disabled this only shows a hint; the window does not open.
        if (ConfigSystemParam.GetSystemParamIntByName("EnableChangeRoleName") != 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIFANG322"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        // The base state is opened before the layout loads. The controls are looked up afterwards
        // in InitializeComponent.
        base.Open();
        LoadUIByPath(UIConst.UI_CHANGENAME_PATH);
        OpenForm();
	}

    /// <summary>
    /// Binds the named controls and the optional CloseBtn2, then reads RenameCost from config. The
    /// cost panel is hidden when a valid item is selected. Otherwise it shows the configured cost.
    /// The same item check runs again at submit time.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_SubmitBtn = GetTMButton(n_SubmitBtn);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_RoleNameLb = GetLabel(n_InputLb);
        m_DeleteBtnLb = GetLabel(n_DeleteBtnLb);
        m_Num = GetLabel(n_Num);
        m_ReduceNeedAttr = GetGameObject(n_ReduceNeedAttr);
        m_Input = GetUIInput(n_Input);

        m_SubmitBtn.MouseLeftButtonUp = OnSubmitBtnClick;
        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;

        if (GetTMButton("CloseBtn2") != null)
        {
            GetTMButton("CloseBtn2").MouseLeftButtonUp = OnCloseBtnClick;
        }

        RenameCost = ConfigSystemParam.GetSystemParamIntByName("RenameCost");

        if (SelectItemID > 0 && GoodsManager.GetGoodsDataByDbID(SelectItemID) != null)
        {
            m_ReduceNeedAttr.SetActive(false);
        }
        else
        {
            m_ReduceNeedAttr.SetActive(true);
            m_Num.text = RenameCost.ToString();
        }
    }

    /// <summary>
    /// SelectItemID is cleared after the base close, so every close path, including reopen and the
    /// low-currency branch, forgets the item.
    /// </summary>
    public override void Close()
    {
        base.Close();
        SelectItemID = 0;
    }

    /// <summary>
    /// The sound plays before the throttle check, so even ignored clicks make the sound.
    /// </summary>
    void CreateRoleNow_MouseLeftButtonUp(object sender)
    {
        TMAudioManager.Instance.PlaySound("INTERFACE_Button_Entergame");

        //防止三秒内多次点击
        long now = Global.GetCorrectLocalTime();

        // lastTime is set before validation, so a rejected name still blocks a retry for 3 s. For
        // example, with lastTime 10000 and now 12500, the gap of 2500 is under 3000 and the click
        // is ignored.
        if (now - lastTime < 3000)
        {
            return;
        }

        lastTime = now;

        // The quote, bar, dollar and colon characters are removed and written back to the input,
        // so the player sees the cleaned name. The dollar sign is also used as the separator when
        // the name is built for the game server.
        m_Input.value = Global.StringReplaceAll(m_Input.value, "\'", string.Empty);
        m_Input.value = Global.StringReplaceAll(m_Input.value, "|", string.Empty);
        m_Input.value = Global.StringReplaceAll(m_Input.value, "$", string.Empty);
        m_Input.value = Global.StringReplaceAll(m_Input.value, ":", string.Empty);

        // Catches input that is empty or only whitespace after stripping.
        if (string.IsNullOrEmpty(m_Input.value) || m_Input.value.Trim() == string.Empty)
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_BAOQIANQINGSHURUYAO436"));
            return;
        }

        // Full-width braces are checked separately from the filter-word check.
        if (m_Input.value.Contains("｛") || m_Input.value.Contains("｝"))
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_RoleManager_RoleInvalidNameChar"));
            return;
        }

        // This filter check uses the trimmed value. The later check uses the untrimmed value and
        // shows a different message.
        if (Global.IncludeReplaceFilterFileds(m_Input.value.Trim()))
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_RoleManager_RoleInvalidNameChar"));
            return;
        }

        // Rejects a name equal to the localized placeholder name.
        if (TMLocalization.Get("STR_RoleManager_LinShiRoleName") == m_Input.value)
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_BAOQIANQINGSHURUYAO436"));
            return;
        }

        // Accepts 2 to 6 UTF-16 characters, for example "ab" passes and "abcdefg" with 7 is
        // rejected.
        if (m_Input.value.Length < 2)//最短字符不够
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_RoleManager_RoleNameError1"));
            return;
        }
        else if (m_Input.value.Length > 6)//超过最长字符
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_RoleManager_RoleNameError2"));
            return;
        }
        else if (m_Input.value.IndexOf(" ") != -1)//存在空格
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_RoleManager_RoleNameError3"));
            return;
        }
        else if (Global.IncludeReplaceFilterFileds(m_Input.value))
        {
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_RoleManager_RoleNameError4"));
            return;
        }

        SendCrateRoleCmdToHttpServer();
    }

    void SendCrateRoleCmdToHttpServer()
    {
        // With no URL, the name goes straight to the game server as "name$PlatName" with an empty
        // CRC value.
        string url = CreateRoleUILogic.GetCreateRoleRequestURL();
        if (string.IsNullOrEmpty(url))//url无效,直接发起新建角色指令
        {
            IS_ENABLE_HTTP_SERVER = false;
            string roleNameVal = string.Format("{0}${1}", Global.StringTrim(m_Input.value), PlatSDKMgr.PlatName);
            string CrcNameVal = string.Empty;
            SendCreateRoleCmdToGameServer(roleNameVal, CrcNameVal);
            return;
        }

        // The HTTP path sends the name without the platform suffix, plus a CRC computed over its
        // UTF-8 bytes.
        string newRoleName = Global.StringTrim(m_Input.value).Trim();
        CRCGetName _CRCGetName = new CRCGetName();
        byte[] s = System.Text.Encoding.UTF8.GetBytes(newRoleName);
        _CRCGetName.update(s);
        int crcValue = _CRCGetName.getValue();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("roleName", newRoleName);
        parameters.Add("CrcName", crcValue.ToString());

        HttpRequestManager.Instance.HttpPost(url, parameters, null, GetCreateRoleCmdFromHttpServerResult, 10f);
    }

    public void GetCreateRoleCmdFromHttpServerResult(WWW ret)
    {
        // A successful reply must hold at least three comma-separated fields. Field 1 must convert
        // to true, field 0 becomes the name and field 2 is passed on as the CRC value.
        bool bRerultOk = false;
        string[] arrayCmdInfo = null;
        if (ret != null && string.IsNullOrEmpty(ret.error))
        {
            string cmdStr = ret.text;
            if (!string.IsNullOrEmpty(cmdStr))
            {
                arrayCmdInfo = cmdStr.Split(',');
                if (arrayCmdInfo.Length >= 3)
                {
                    string returnCode = arrayCmdInfo[1];
                    if (Global.SafeConvertToBoolean(returnCode))
                    {
                        bRerultOk = true;
                    }
                }
            }
        }
        else
        {
            // A null response returns after logging only. A response with an error also shows the
            // connection message.
            MUDebug.Log("GetCreateRoleCmdFromHttpServerResult  fail");
            if (ret != null)
            {
                DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_SHANGWEILIANJIEDAOFU323"));
            }
            return;
        }

        if (bRerultOk)
        {
            string roleNameVal = string.Format("{0}", arrayCmdInfo[0].Trim());
            SendCreateRoleCmdToGameServer(roleNameVal, arrayCmdInfo[2]);
        }
        else
        {
            // Any empty body, reply with fewer than three fields, or false flag ends here with the
            // rename-failed message.
            DalbeNo.MessageBoxStyle1Copy(TMLocalization.Get("STR_GAIMINGSHIBAIJIAOSE463"));
        }
    }

    void SendCreateRoleCmdToGameServer(string roleName, string CrcNameValue)
    {
        // SelectItemID is still set at this point, because it is only cleared by Close.
        GameInstance.Game.ChangeRoleName(roleName, CrcNameValue, ChangeNameUILogic.SelectItemID);
    }

	protected override void OnUILoadFinish(bool bSuccess)
	{
	}
}
