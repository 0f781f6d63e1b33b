/*
 * Shows the advanced-gift activity. After the UI loads it asks the server for the activity info,
 * and the reply reaches ReceiveData, which stores it and hands the display to
 * FuLiPartCharmUILogic.ShowActivity. The get button sends the award request. A limit reply arrives
 * through SetActivityLimit, which disables that button and shows a hint.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 奇迹豪礼: 进阶礼包 (ACTIVITY_GET_INFO 类型4) 的进度和目标, 奖励; 达到时领取 (ACTIVITY_AWARD), 一天一次
/// </summary>
public class AdvanceGiftActivityUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_BtnGet = "BtnGet";

    private TMButton m_CloseBtn;

    public AdvanceGiftActivityUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_AdvancedGiftActivity;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An open window is closed first so the prefab loads again and OnUILoadFinish requests the
        // data again.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ADVANCEGIFTACTIVITY_PATH);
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
        GetTMButton(n_BtnGet).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_AdvancedGift);
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GameInstance.Game.SpriteActivityGetInfo((int)Activity_Type.Type_AdvancedGift);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 最近一次收到的进阶礼包活动数据
    /// </summary>
    public MsgMActivityRsp m_ActivityData;

    /// <summary>
    /// 活动次数已达上限 (服务器返回错误)
    /// </summary>
    public bool m_IsActivityLimit = false;

    public void ReceiveData(MsgMActivityRsp data)
    {
        m_ActivityData = data;
        // New data clears the limit flag but leaves the get button's enabled state as it is.
        m_IsActivityLimit = false;
        FuLiPartCharmUILogic.ShowActivity(this, data.m_activity);
    }

    public void SetActivityLimit(bool isLimit)
    {
        m_IsActivityLimit = isLimit;
        // Passing false only clears the flag.
        if (isLimit)
        {
            GetTMButton(n_BtnGet).isEnabled = false;
            Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"));
        }
    }
}
