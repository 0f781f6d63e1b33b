/*
 * Shows the daily charge activity. Open loads the layout, and only when loading has finished is
 * the activity info asked of the server. ResponseActivityData_DownMsg takes the reply, keeps it,
 * and fills in the progress, the reward text and the claim button from it. The claim button asks
 * for the activity award, and the recharge button opens the recharge window.
 */
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 每日充值: 今天充的钻石和要充的数, 奖励; 达到时领取 (ACTIVITY_AWARD); 充值按钮打开充值界面
/// </summary>
public class DailyChargeUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ChargeNum_Lbl = "ChargeNum_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_BtnGet = "BtnGet";
    private const string n_Done = "yiwancheng";
    private const string n_ChongZhiBtn = "ChongZhiBtn";

    private TMButton m_CloseBtn;
    private TMButton m_BtnGet;

    public DailyChargeUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DailyCharge;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Closing first means a second Open loads the layout again instead of stacking a second
        // copy.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_DAILYCHARGE_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_BtnGet = GetTMButton(n_BtnGet);
        m_BtnGet.MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_DailyCharge);
        };
        GetTMButton(n_ChongZhiBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChongZhi, true, true, true, true);
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The request goes out only after loading, so the labels exist by the time
        // ResponseActivityData_DownMsg fills them.
        GameInstance.Game.SpriteActivityGetInfo((int)Activity_Type.Type_DailyCharge);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 最近一次收到的每日累计充值活动数据
    /// </summary>
    public MsgMActivityRsp m_ActivityData;

    public void ResponseActivityData_DownMsg(MsgMActivityRsp data)
    {
        m_ActivityData = data;
        MsgMActivity activity = data.m_activity;
        // Progress is shown as value over target, for example 60/100.
        GetLabel(n_ChargeNum_Lbl).text = string.Format("{0}/{1}", activity.m_value, activity.m_target);
        GetLabel(n_Award_Lbl).text = GoodsManager.GetGoodsListText(activity.m_goods);
        // State 2 hides the claim button and shows the done mark; state 1 makes the button
        // clickable; any other state shows it greyed out.
        m_BtnGet.gameObject.SetActive(activity.m_state != 2);
        m_BtnGet.isEnabled = activity.m_state == 1;
        GetGameObject(n_Done).SetActive(activity.m_state == 2);
    }
}
