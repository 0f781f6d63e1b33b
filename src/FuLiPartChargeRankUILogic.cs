/*
 * Charge-ranking panel for Activity_Type.Type_FirstCharacterRank. Opening it queries that
 * activity, and RefreshItem stores the reply and draws it with FuLiPartCharmUILogic.ShowActivity.
 * That method finds its labels, button and marker by name, so this prefab needs nodes named
 * Value_Lbl, Award_Lbl, BtnGet and yiwancheng.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 充值排行: 充值的钻石和活动的目标, 奖励 (ACTIVITY_GET_INFO 类型2); 达到时领取 (ACTIVITY_AWARD)
/// </summary>
public class FuLiPartChargeRankUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_BtnGet = "BtnGet";

    private TMButton m_CloseBtn;

    public FuLiPartChargeRankUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FULIPARTCHARGERANK;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FULIPARTCHARGERANK_PATH);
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
            GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_FirstCharacterRank);
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Nothing is drawn until the reply reaches RefreshItem, so the prefab's own values show
        // until then.
        GameInstance.Game.SpriteActivityGetInfo((int)Activity_Type.Type_FirstCharacterRank);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public MsgMActivityRsp m_ActivityData;

    public void RefreshItem(MsgMActivityRsp data)
    {
        m_ActivityData = data;
        // The whole reply is kept in m_ActivityData, but only its m_activity part is drawn.
        FuLiPartCharmUILogic.ShowActivity(this, data.m_activity);
    }
}
