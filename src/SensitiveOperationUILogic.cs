/*
 * Runs a verification window shown before a sensitive operation: the player requests an SMS
 * verification code, may first bind a phone number, then submits the code. Static Respond*
 * handlers deserialize server replies with DataHelperEx and reach the open window through
 * GameUIFrameLogic to move it to the next step. Request* methods serialize a message and send it
 * under a TCPGameServerCmds command. RespondSensitive starts the flow through SensitiveOperation,
 * which picks the layout with InitData. A countdown held in m_Counting and m_TimeDelta and
 * advanced in Update blocks repeated code requests.
 */
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;
using Server.Data;
using AldaRix.GameFramework;


public class SensitiveOperationUILogic : TMUIBase
{
    /// <summary>
    /// Child object names looked up in OnUILoadFinish; each must match a node in the prefab loaded
    /// from UIConst.UI_SensitiveOperation_PATH.
    /// </summary>
    protected const string n_btnClose       = "btnClose";
    protected const string n_BtnYes         = "BtnYes";
    protected const string n_BtnNo          = "BtnNo";
    protected const string n_BtnIDCode      = "BtnIDCode";
    protected const string n_BtnIDCode2     = "BtnIDCode2";
    protected const string n_Mask           = "Mask";
    protected const string n_Style_WithPhoneNum = "Style_WithPhoneNum";
    protected const string n_Style_NoPhoneNum   = "Style_NoPhoneNum";
    protected const string n_MiaoShu            = "MiaoShu";
    protected const string n_InputPhoneNum      = "InputPhoneNum";
    protected const string n_InputIDCode        = "InputIDCode";
    protected const string n_InputIDCode2        = "InputIDCode2";
    protected const string n_ContentLb          = "ContentLb";

    /// <summary>
    /// Length of the resend lockout, in the same units as the deltaTime passed to Update; the
    /// button label shows what remains of it with an "S" suffix.
    /// </summary>
    private const int SEND_SMS_INTERVAL = 60;
    /// <summary>
    /// IDCodeAndPhone shows the Style_WithPhoneNum layout, where a phone number is bound before a
    /// code is sent; IDCode shows Style_NoPhoneNum, where a code is requested straight away.
    /// </summary>
    public enum ShowType
    {
        IDCodeAndPhone,
        IDCode
    }

    /// <summary>
    /// Chooses which input the Yes button reads and which button label the countdown writes to.
    /// </summary>
    private ShowType m_ShowType = ShowType.IDCode;

    protected TMButton  m_btnClose;
    protected TMButton  m_BtnYes;
    protected TMButton  m_BtnNo;
    protected TMButton  m_BtnIDCode;
    protected TMButton  m_BtnIDCode2;
    protected UITexture m_Mask;

    protected UILabel m_ContentLb;
    protected GameObject m_Style_WithPhoneNum;
    protected GameObject m_Style_NoPhoneNum;
    protected GameObject m_MiaoShu;

    protected UIInput m_InputPhoneNum;
    protected UIInput m_InputIDCode;
    protected UIInput m_InputIDCode2;

    /// <summary>
    /// Time accumulated since StartCountDown; only meaningful while m_Counting is true, and reset
    /// to 0 by both StartCountDown and StopCountDown.
    /// </summary>
    private float m_TimeDelta;
    private bool m_Counting;

    private void OnbtnCloseClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// Each layout has its own code input, so the field read must match the current m_ShowType; the
    /// value is sent as is, even when empty.
    /// </summary>
    private void OnBtnYesClick(GameObject go)
    {
        if( m_ShowType == ShowType.IDCode )
        {
            RequestVerifySMS(m_InputIDCode2.value);
        }
        else
        {
            RequestVerifySMS(m_InputIDCode.value);
        }
    }

    private void OnBtnNoClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// Button of the phone layout: it binds the phone first, and the code is sent only after
    /// RespondBindPhone reports success. While a countdown runs, the click is ignored.
    /// </summary>
    private void OnBtnIDCodeClick(GameObject go)
    {
        if( m_Counting )
        {
            return;
        }

        // Accepts 1 to 15 characters; no digit or format check is made here, so "abc" passes and a
        // 16-character entry is rejected.
        if( string.IsNullOrEmpty(m_InputPhoneNum.value) || m_InputPhoneNum.value.Length >= 16 )
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QINGSHURUZHENGQUEDE6683"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }
        // The net-waiting indicator shown next stays up until RespondBindPhone hides it.
        RequestBindPhone(m_InputPhoneNum.value);
        AldaRix.GameFramework.Logic.Super.ShowNetWaiting(null, false);
    }

    /// <summary>
    /// Button of the code-only layout: it sends the SMS request and starts the countdown with no
    /// phone step.
    /// </summary>
    private void OnBtnIDCode2Click(GameObject go)
    {
        if( m_Counting )
        {
            return;
        }

        GetIDCode();
    }

    /// <summary>
    /// Success calls DalbeNo.UI for this window with its second argument false, where
    /// SensitiveOperation passes true, and shows a success hint. Failure leaves the window in place
    /// and shows a message box.
    /// </summary>
    public static void RespondSensitiveCheckResult(bool checkResult)
    {
        if( checkResult )
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI, false, false, true, true, null);
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YANZHENGCHENGGONG6684"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_NINDEYANZHENGXINXI6685"), null, false);
        }
    }

    /// <summary>
    /// The argument is true when the server reports that no binding is needed. Only the two Msdk
    /// platforms tested here get any handling; on any other platform nothing happens.
    /// </summary>
    public static void SensitiveOperation(bool isBindPhone)
    {
        // On this platform only a player who needs no binding gets the window, in code-only mode
        // with the MiaoShu object shown; otherwise a message box whose callback calls WGOpenUrl is
        // shown instead.
        if( PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_QQ )
        {
            if( isBindPhone )
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI, true, false, true, true, null);
                // InitData writes to widgets fetched in OnUILoadFinish, so it is called only when
                // the instance exists and reports itself open.
                SensitiveOperationUILogic uiLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI) as SensitiveOperationUILogic;
                if( uiLogic != null && uiLogic.isOpen() )
                {
                    string content = TMLocalization.Get("STR_ZUNJINGDEWANJIANIN439");
                    uiLogic.InitData(ShowType.IDCode, content, true);
                }
            }
            else
            {
                DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_ZUNJINGDEWANJIANIN440"),
                delegate(GameObject e)
                {
                    Msdk.WGPlatform.Instance.WGOpenUrl("aq.qq.com");
                }, false);
            }

        }
        else if( PlatSDKMgr.MsdkPlatform == Msdk.ePlatform.ePlatform_Weixin )
        {
            // Here the window always opens: a player who needs no binding gets code-only mode,
            // anyone else gets the phone layout, and MiaoShu is hidden in both.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI, true, false, true, true, null);
            SensitiveOperationUILogic uiLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI) as SensitiveOperationUILogic;
            if( uiLogic != null && uiLogic.isOpen() )
            {
                ShowType showType = isBindPhone? ShowType.IDCode: ShowType.IDCodeAndPhone;
                string content = string.Empty;
                if( isBindPhone )
                {
                    content = TMLocalization.Get("STR_ZUNJINGDEWANJIANIN441");
                }
                else
                {
                    content = TMLocalization.Get("STR_ZUNJINGDEWANJIANIN442");
                }
                uiLogic.InitData(showType, content, false);
            }
        }
        
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_SensitiveOperationUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Reopening first runs Close, which stops the panel's coroutines, so any work from the
    /// previous showing ends before the prefab is loaded again.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        base.Open();
        

        LoadUIByPath(UIConst.UI_SensitiveOperation_PATH);

        OpenForm();

    }

    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }

        base.Close();
    }

    /// <summary>
    /// A failed initialization closes the window at once; on success nothing more is done here.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
    }

    /// <summary>
    /// Caches every widget by name and then wires the click handlers; the lookup results are not
    /// null-checked before the handlers are assigned.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_btnClose = GetTMButton(n_btnClose);
        m_BtnYes = GetTMButton(n_BtnYes);
        m_BtnNo = GetTMButton(n_BtnNo);
        m_BtnIDCode = GetTMButton(n_BtnIDCode);
        m_BtnIDCode2 = GetTMButton(n_BtnIDCode2);
        m_Mask = GetUITexture(n_Mask);
        m_Style_WithPhoneNum = GetGameObject(n_Style_WithPhoneNum);
        m_Style_NoPhoneNum = GetGameObject(n_Style_NoPhoneNum);
        m_MiaoShu = GetGameObject(n_MiaoShu);
        m_InputPhoneNum = GetUIInput(n_InputPhoneNum);
        m_InputIDCode   = GetUIInput(n_InputIDCode);
        m_InputIDCode2   = GetUIInput(n_InputIDCode2);
        m_ContentLb = GetLabel(n_ContentLb);

        m_btnClose.MouseLeftButtonUp = OnbtnCloseClick;
        m_BtnYes.MouseLeftButtonUp = OnBtnYesClick;
        m_BtnNo.MouseLeftButtonUp = OnBtnNoClick;
        m_BtnIDCode.MouseLeftButtonUp = OnBtnIDCodeClick;
        m_BtnIDCode2.MouseLeftButtonUp = OnBtnIDCode2Click;
    }

    /// <summary>
    /// Runs the resend countdown once per frame while m_Counting is set.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if( m_Counting )
        {
            m_TimeDelta += deltaTime;
            // Remaining time is rounded up: after 0.3 elapsed the label reads 60S, after 59.5 it
            // reads 1S, and at exactly 60 it reads 0S. Once elapsed passes 60, the else branch
            // runs.
            if( m_TimeDelta <= SEND_SMS_INTERVAL )
            {
                if(m_ShowType == ShowType.IDCode)
                {
                    m_BtnIDCode2.Label.text = string.Format("{0}S", Mathf.CeilToInt(SEND_SMS_INTERVAL - m_TimeDelta));
                }
                else
                {
                    m_BtnIDCode.Label.text = string.Format("{0}S", Mathf.CeilToInt(SEND_SMS_INTERVAL - m_TimeDelta));
                }
            }
            else
            {
                // Ends the lockout, so both code buttons accept clicks again, and restores the
                // button's original caption.
                StopCountDown();
                if (m_ShowType == ShowType.IDCode)
                {
                    m_BtnIDCode2.Label.text = TMLocalization.Get("STR_HUOQUYANZHENGMA913");
                }
                else
                {
                    m_BtnIDCode.Label.text = TMLocalization.Get("STR_HUOQUYANZHENGMA913");
                }
            }
        }

    }

    /// <summary>
    /// The countdown starts as soon as the request is sent; it does not wait for the reply, and
    /// RespondSendSMS cancels it if sending fails.
    /// </summary>
    public void GetIDCode()
    {
        RequestSendSMS();
        StartCountDown();
    }

    /// <summary>
    /// Sets the layout, body text and MiaoShu visibility. It must run after OnUILoadFinish has
    /// fetched the widgets.
    /// </summary>
    public void InitData(ShowType type, string content, bool showMiaoShu)
    {
        m_ShowType = type;
        m_ContentLb.text = content;
        m_MiaoShu.SetActive(showMiaoShu);
        m_Style_NoPhoneNum.SetActive(type == ShowType.IDCode);
        m_Style_WithPhoneNum.SetActive(type == ShowType.IDCodeAndPhone);

        // Code-only mode sends the first SMS as soon as the window is set up; the phone layout
        // waits for the player to bind a number.
        if (type == ShowType.IDCode)
        {
            GetIDCode();
        }
    }

    /// <summary>
    /// Restarts from zero even if a countdown is already running.
    /// </summary>
    public void StartCountDown()
    {
        m_Counting                 = true;
        m_TimeDelta                = 0;
        
        // The sprite changes on m_BtnIDCode in both layouts; StopCountDown restores the other
        // sprite name.
        m_BtnIDCode.SetButtonBackgroundSprite("ZheZhao1", string.Empty, string.Empty, string.Empty);
    }

    public void StopCountDown()
    {
        m_Counting = false;
        m_TimeDelta = 0;

        m_BtnIDCode.SetButtonBackgroundSprite("HuoQuButtonDi", string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Entry point for the server's safe-mode check. Any result value other than the three handled
    /// cases does nothing.
    /// </summary>
    public static void RespondSensitive(MUSocketConnectEventArgs args)
    {
        MsgSensitiveSafeModeInfo msgSensitiveSafeModeInfo = DataHelperEx.BytesToObject<MsgSensitiveSafeModeInfo>(args.bytesData, 0, args.bytesData.Length);
        
        switch(msgSensitiveSafeModeInfo.security_result_)
        {
            case TssSdkSecurityResultType.TSS_SDK_SECURITY_RESULT_NO_NEED_TO_CHECK:
                break;

            case TssSdkSecurityResultType.TSS_SDK_SECURITY_RESULT_NEED_TO_CHECK://服务端返给客户端，这个时候要进行绑定手机和发送验证码判断
                // Passes true when the bind flag is anything other than
                // TSS_SDK_SENSITIVE_NEED_TO_BIND.
                SensitiveOperation(msgSensitiveSafeModeInfo.bind_phone_num_flag_ != TssSdkSensitiveBindPhoneType.TSS_SDK_SENSITIVE_NEED_TO_BIND);
                break;

            case TssSdkSecurityResultType.TSS_SDK_SECURITY_RESULT_IN_SENSITIVE_PROTECT_PERIOD:
                DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_CHUYUBAOHUQIDENG6690"), null, false);
                break;
        }
    }

    /// <summary>
    /// The request carries a freshly constructed MsgSensitiveSMSInfo with no fields set.
    /// </summary>
    public static void RequestSendSMS()
    {
        MsgSensitiveSMSInfo sendSMS = new MsgSensitiveSMSInfo();
        byte[] msgInfoBuffer        = DataHelperEx.ObjectToBytes(sendSMS);
        AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SENSITIVE_REQ_SEND_SMS, msgInfoBuffer);
    }


    /// <summary>
    /// Result 0 counts as sent. A null reply or any other value shows a failure hint and stops the
    /// countdown, so the player can request again at once.
    /// </summary>
    public static void RespondSendSMS(MUSocketConnectEventArgs args)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        MsgSensitiveSmsRsp rsp = DataHelperEx.BytesToObject<MsgSensitiveSmsRsp>(args.bytesData, 0, args.bytesData.Length);
        
        if( rsp != null && rsp.result == 0 )
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_FASONGCHENGGONG3963"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_FASONGSHIBAIQINGZHONG6691"), 0, MainHintLogic.HintIconType.Goods, -1, -1);

            SensitiveOperationUILogic uiLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI) as SensitiveOperationUILogic;
            if( uiLogic != null && uiLogic.isOpen() )
            {
                uiLogic.StopCountDown();
            }
        }
    }



    public static void RequestBindPhone(string phoneNum)
    {
        MsgSensitiveBindPhoneNumInfo bindPhoneNum = new MsgSensitiveBindPhoneNumInfo();
        bindPhoneNum.mobile_phone_number_ = phoneNum;
        byte[] msgInfoBuffer = DataHelperEx.ObjectToBytes(bindPhoneNum);
        AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SENSITIVE_REQ_BIND_PHONE_NUM, msgInfoBuffer);
    }

    /// <summary>
    /// Hides the waiting indicator shown by OnBtnIDCodeClick before acting on the result. Values
    /// outside the three handled cases show nothing further.
    /// </summary>
    public static void RespondBindPhone(MUSocketConnectEventArgs args)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        MsgSensitiveBindPhoneNumResult result = DataHelperEx.BytesToObject<MsgSensitiveBindPhoneNumResult>(args.bytesData, 0, args.bytesData.Length);
        
        switch( result.bind_result_ )
        {
            case TssSdkSensitiveBindPhoneResultType.TSS_SDK_SENSITIVE_BIND_PHONE_NUM_SUCCESS:
                // A successful bind moves on to sending the code and starting the countdown, but
                // only if the window is still open.
                SensitiveOperationUILogic uiLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI) as SensitiveOperationUILogic;
                if( uiLogic != null && uiLogic.isOpen() )
                {
                    uiLogic.GetIDCode();
                }
                break;

            case TssSdkSensitiveBindPhoneResultType.TSS_SDK_SENSITIVE_BIND_PHONE_NUM_A_OR_BINDED:
                // This outcome uses a custom box with a Yes button only, no close button,
                // left-aligned text pinned to the top, and a label that grows in height to fit
                // long text.
                MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                style.ContentTxtAlign = NGUIText.Alignment.Left;
                style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                style.IsShowCloseBtn = false;
                style.ContentPivot = UIWidget.Pivot.Top;
                style.Overflow = UILabel.Overflow.ResizeHeight;
                DalbeNo.MessageBox(TMLocalization.Get("STR_ZUNJINGDEWANJIANIN6692"), null, null, style, string.Empty, string.Empty, true, -1, null, null, true);
                break;

            case TssSdkSensitiveBindPhoneResultType.TSS_SDK_SENSITIVE_BIND_PHONE_NUM_B:
                DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_BANGDINGSHIBAI6693"), null, false);
                break;
        }
    }

    /// <summary>
    /// Shows the waiting indicator that RespondVerifySMS hides; the entered code is sent in
    /// sms_serial_ without local checks.
    /// </summary>
    public static void RequestVerifySMS(string smsNum)
    {
        AldaRix.GameFramework.Logic.Super.ShowNetWaiting(null, false);
        MsgSensitiveSMSVerifyInfo sensitiveSmsNum = new MsgSensitiveSMSVerifyInfo();
        sensitiveSmsNum.sms_serial_ = smsNum;
        byte[] msgInfoBuffer = DataHelperEx.ObjectToBytes(sensitiveSmsNum);
        AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SENSITIVE_REQ_VERIFY_SMS, msgInfoBuffer);
    }
    
    /// <summary>
    /// Success goes the same way as RespondSensitiveCheckResult(true). A wrong code and a general
    /// verify error end in the same message box, one through RespondSensitiveCheckResult(false) and
    /// one directly. Unhandled result values show nothing.
    /// </summary>
    public static void RespondVerifySMS(MUSocketConnectEventArgs args)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        MsgSensitiveSMSResult result = DataHelperEx.BytesToObject<MsgSensitiveSMSResult>(args.bytesData, 0, args.bytesData.Length);

        switch( result.sms_result_ )
        {
            case TssSdkSensitiveSMSResultType.TSS_SDK_SENSITIVE_VERIFY_SMS_SUCCESS:
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI, false, false, true, true, null);
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YANZHENGCHENGGONG6684"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;

            case TssSdkSensitiveSMSResultType.TSS_SDK_SENSITIVE_SMS_VERIFY_CODE_ERROR:
                RespondSensitiveCheckResult(false);
                break;

            case TssSdkSensitiveSMSResultType.TSS_SDK_SENSITIVE_SMS_VERIFY_ERROR:
                DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_NINDEYANZHENGXINXI6685"), null, false);
                break;

            case TssSdkSensitiveSMSResultType.TSS_SDK_SENSITIVE_SMS_LATER_VERIFY:
                DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_YANZHENGCHAOSHIQINGQUE6694"), null, false);
                break;
        }
    }
}
