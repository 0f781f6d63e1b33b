/*
 * Drives the marriage proposal window, which has two modes: proposing to another role and
 * answering a proposal from one. A caller supplies the other role through SetParam or ShowUI, and
 * ShowUI chooses which panel is active and shows the ring goods icon. The ring goods ID and the
 * required count come from the "JieHunCost" system parameter, read in InitializeComponent.
 * ShowRequestUI sets CostMoneyNum, and OnRequestBtnClick relies on it, so the request panel must
 * be shown before that button acts. Every button that resolves the window sends one server command
 * and then closes it.
 */
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;

/// <summary>
/// 求结婚界面
/// </summary>
public class RequestMarryUILogic : TMUIBase
{
    /// <summary>
    /// ShowUI treats RequestMarry as the proposing side and every other value as the answering
    /// side.
    /// </summary>
    public enum MarryUIType
    {
        RequestMarry = 0,
        ResponseMarry = 1,
    }
    #region UI配置
    /// <summary>
    /// The prefab's child nodes are looked up by these strings in InitializeComponent, so renaming
    /// a node in the prefab breaks the lookup.
    /// </summary>
    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_AgreeBtn = "AgreeBtn";
    protected const string n_CancelBtn = "CancelBtn";
    protected const string n_RequestBtn = "RequestBtn";
    protected const string n_NameLabel2 = "NameLabel2";
    protected const string n_NameLabel1 = "NameLabel1";
    protected const string n_CostLabel = "CostLabel";
    protected const string n_CostDiamon = "CostDiamon";
    protected const string n_BlackBg = "BlackBg";
    protected const string n_CenterRole3DModal = "CenterRole3DModal";

    #endregion UI配置

    #region UI变量
    protected TMButton m_CloseBtn;
    protected TMButton m_AgreeBtn;
    protected TMButton m_CancelBtn;
    protected TMButton m_RequestBtn;
    protected UILabel m_NameLabel2;
    protected UILabel m_NameLabel1;
    protected UILabel m_CostLabel;
    protected GameObject m_CostDiamon;
    protected GameObject m_BlackBg;
    protected Modal3DShow m_CenterRole3DModal;
    /// <summary>
    /// Only one of the two panels is active at a time, and ShowRequestUI and ShowReponseUI swap
    /// them.
    /// </summary>
    protected GameObject m_RequestUI;
    protected GameObject m_ResponseUI;

    #endregion UI变量

    #region 数据变量
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RequestMarry;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }
    #endregion 数据变量

    #region 公共函数
    /// <summary>
    /// 加载UI
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        //从prefab取得按钮
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_AgreeBtn = GetTMButton(n_AgreeBtn);
        m_CancelBtn = GetTMButton(n_CancelBtn);
        m_RequestBtn = GetTMButton(n_RequestBtn);
        m_NameLabel2 = GetLabel(n_NameLabel2);
        m_NameLabel1 = GetLabel(n_NameLabel1);
        m_CostLabel = GetLabel(n_CostLabel);
        m_CostDiamon = GetGameObject(n_CostDiamon);
        m_BlackBg = GetGameObject(n_BlackBg);
        m_CenterRole3DModal = GetGameObject(n_CenterRole3DModal).GetComponent<Modal3DShow>();
        m_RequestUI = GetGameObject("Request");
        m_ResponseUI = GetGameObject("Response");

        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        m_AgreeBtn.MouseLeftButtonUp = OnAgreeBtnClick;
        m_CancelBtn.MouseLeftButtonUp = OnCancelBtnClick;
        m_RequestBtn.MouseLeftButtonUp = OnRequestBtnClick;
        m_CancelBtn.Label.text = TMLocalization.Get("STR_CANRENJUJUE523");

        JieZhiId = ConfigSystemParam.GetSystemParamIntArrayByName("JieHunCost", ',')[0];
        JieZhiCount = ConfigSystemParam.GetSystemParamIntArrayByName("JieHunCost", ',')[1];

        if (Context.IsHaiwai)
        {
            Transform tempBG1Trans = m_BlackBg.transform.parent.FindChild("LeftBg");
            if (tempBG1Trans != null)
            {
                ShowNetImage tempNetIamge = tempBG1Trans.gameObject.AddComponent<ShowNetImage>();
                if (tempNetIamge != null)
                {
                    tempNetIamge.URL = "NetImages/GameRes/ResourcesImages/QiuHun_TanChuangBG.png";
                    tempNetIamge.MakePixelPerfect = true;
                }
            }
            Transform tempBG2Trans = tempBG1Trans.transform.FindChild("LeftBg (1)");
            if (tempBG2Trans != null)
            {
                ShowNetImage tempNetIamge = tempBG2Trans.gameObject.AddComponent<ShowNetImage>();
                if (tempNetIamge != null)
                {
                    tempNetIamge.URL = "NetImages/GameRes/ResourcesImages/QiuHun_TanChuangBG.png";
                    tempNetIamge.MakePixelPerfect = true;
                }
            }
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void Open()
    {
        // Closing an open instance first means a second Open starts from a fresh load instead of
        // stacking a second copy.
        if (isOpen())
        {
            Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_MARRY_REQUESTMARRY_PATH);

        OpenForm();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Only a RoleData parameter replaces the stored role; null or any other type leaves the
    /// previous otherRoleData in place.
    /// </summary>
    public override void SetParam(object param)
    {
        base.SetParam(param);
        RoleData tempRoleData = param as RoleData;
        if (tempRoleData != null)
        {
            otherRoleData = tempRoleData;
        }
    }

    /// <summary>
    /// Element 0 of the comma-separated "JieHunCost" parameter; for "5001,1" the ring ID is 5001
    /// and the count is 1.
    /// </summary>
    private int JieZhiId;
    private int JieZhiCount;
    private RoleData otherRoleData;
    /// <summary>
    /// Zero means the player holds enough rings; a positive value is the diamond price.
    /// OnRequestBtnClick branches on this value.
    /// </summary>
    private int CostMoneyNum;
    /// <summary>
    /// 展示求婚或应答界面
    /// </summary>
    public void ShowUI(RoleData roleData, MarryUIType uiType)
    {
        // Stored before either panel is shown, because both read the role's name and the reply
        // buttons read its RoleID.
        otherRoleData = roleData;
        if(uiType == MarryUIType.RequestMarry)
        {
            ShowRequestUI();
        }
        else
        {
            ShowReponseUI();
        }

        // The ring is looked up by ID only to display it; the player's actual holding is counted
        // separately in ShowRequestUI.
        GoodsData tempGoodsData = GoodsManager.GetDummyGoodsData(JieZhiId);
        if(tempGoodsData != null)
        {
            GoodsIcon tempIcon = GetGoodsIcon(tempGoodsData);
            if (uiType == MarryUIType.RequestMarry)
            {
                // Only the proposing side shows how many rings are required; the answering side
                // shows the bare icon.
                tempIcon.NeedGoodsCount = JieZhiCount;
            }
            tempIcon.SetPartent(m_CenterRole3DModal.transform);
            tempIcon.OnMouseButtonUp = (GameObject s) => { TMTools.ShowTip(tempIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, tempIcon.GoodData); };
        }
        else
        {
            // When the goods table has no such ID, no icon is shown and the buttons still work.
            MUDebug.LogError("戒指的GOODS表不存在此ID：" + JieZhiId);
        }
    }

    private void ShowRequestUI()
    {
        m_RequestUI.SetActive(true);
        m_ResponseUI.SetActive(false);

        // 求婚角色名
        m_NameLabel2.text = TMLocalization.Get("STR_XIANG524") + otherRoleData.RoleName + "[-]";

        // 当前拥有的数量
        int tempHasCount = GoodsManager.GetTotalGoodsCountByID(JieZhiId);
        // 不够数量，则扣钻石
        if (tempHasCount < JieZhiCount)
        {
            // With 0 rings held and a required count of 1, the price comes from
            // "HunJieCostDiamond". If that price is 300 and the player has 500 diamonds, the label
            // turns green; with 200 diamonds it turns red, but the button stays enabled.
            m_CostDiamon.SetActive(true);
            CostMoneyNum = Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("HunJieCostDiamond"));
            m_CostLabel.text = CostMoneyNum.ToString();
            m_RequestBtn.Label.text = TMLocalization.Get("STR_GOUMAIZUANJIE525");
            // 如果自己的钱不够则显示红色
            if (Global.Data.roleData.UserMoney >= CostMoneyNum)
            {
                m_CostLabel.color = Color.green;
            }
            else
            {
                m_CostLabel.color = Color.red;
            }
        }
        else
        {
            m_CostDiamon.SetActive(false);
            m_RequestBtn.Label.text = TMLocalization.Get("STR_XIANGQIUHUN163");
            // Resetting to zero is needed because this field may still hold a price from an
            // earlier display.
            CostMoneyNum = 0;
        }
    }

    /// <summary>
    /// Recounts the rings and then replays the request click. If the player now holds enough, the
    /// proposal is sent and the window closes; otherwise the purchase prompt appears again.
    /// </summary>
    public void RefreshRequestUI()
    {
        ShowRequestUI();
        OnRequestBtnClick(null); 
    }

    private void ShowReponseUI()
    {
        m_RequestUI.SetActive(false);
        m_ResponseUI.SetActive(true);
        // The answering panel shows no cost, so CostMoneyNum is left unchanged here.
        m_NameLabel1.text = otherRoleData.RoleName;

        // 不显示消耗
        m_CostDiamon.SetActive(false);
    }
    #endregion 公共函数

    #region 内部函数
    protected override void OnUILoadFinish(bool bSuccess)
    {
        
    }
    #endregion 内部函数

    #region 事件函数
    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    private void OnAgreeBtnClick(GameObject go)
    {
        // The pending proposal hint for this role is removed before the reply is sent, whether the
        // player agrees or refuses.
        MarrySystemUIManager.RemoveHintQiuHunData(otherRoleData.RoleID);
        // 发送同意
        string strcmd = string.Format("{0}:{1}:{2}", Global.Data.roleData.RoleID, otherRoleData.RoleID, 1);
        // The payload is "myRoleID:otherRoleID:1", where 1 means agree; OnCancelBtnClick sends the
        // same layout with 0.
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_REPLY, strcmd);
        Close();
    }

    private void OnCancelBtnClick(GameObject go)
    {
        MarrySystemUIManager.RemoveHintQiuHunData(otherRoleData.RoleID);
        // 发送拒绝
        string strcmd = string.Format("{0}:{1}:{2}", Global.Data.roleData.RoleID, otherRoleData.RoleID, 0);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_REPLY, strcmd);
        Close();
    }

    private void OnRequestBtnClick(GameObject go)
    {
        // 足够求婚数量
        if (CostMoneyNum <= 0)
        {
            // The payload is "myRoleID:targetRoleID". The window closes right after sending
            // without waiting for the server's reply.
            string strcmd = string.Format("{0}:{1}", Global.Data.roleData.RoleID, otherRoleData.RoleID);
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_INIT, strcmd);
            Close();
        }
        // 不够数量，则扣钻石
        else
        {
            // 钻石是否足够
            if (Global.Data.roleData.UserMoney >= CostMoneyNum)
            {
                // The purchase needs confirmation in a dialog that also shows CostMoneyNum; the
                // window stays open while it is shown.
                DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_SHIFOUGOUMAIDAOJU2698"),
                        (GameObject sender) =>
                        {
                            // A waiting indicator is shown and only the player's own RoleID is
                            // sent; the window is left open.
                            AldaRix.GameFramework.Logic.Super.ShowNetWaiting(string.Empty, false);
                            string strcmd = string.Format("{0}", Global.Data.roleData.RoleID);
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MARRY_BUY_RINGGOODS, strcmd);
                        },
                       null, MsgBoxUILogic.MsgBoxBtnType.BuyMarryRing, 40, CostMoneyNum, string.Empty, string.Empty);
            }
            // 没钱了
            else
            {
                // When the player has too few diamonds, a guide window opens, and its callback
                // closes this window.
                AldaRix.GameFramework.Logic.Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao,
                (sender, args) => { Close(); }, string.Empty, string.Empty);
            }
            
        }
    }
    #endregion 事件函数
}
