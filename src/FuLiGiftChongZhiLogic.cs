/*
 * Full-screen window for recharge activity 40. On load it draws the tiers with no data through
 * FuLiGiftShouChongLogic.ShowTiers and asks the server for the activity state. When the answer
 * arrives in ReSetUIByCommd, the tiers are drawn again from those fields. This time a claim
 * callback requests the reward for the tier that was tapped.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 充值有礼: 充值活动40 各档要充的钻石, 奖励和状态 (636), 可领的领取 (637)
/// </summary>
public class FuLiGiftChongZhiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    /// <summary>
    /// 充值活动: 充值有礼
    /// </summary>
    private const int ChongActivity = 40;

    private TMButton m_CloseBtn;

    public FuLiGiftChongZhiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftChongZhi;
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
        LoadUIByPath(UIConst.UI_FULIGIFTCHONGZHI_PATH);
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
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Draws the tiers before any data arrives, with no fields and no claim callback.
        FuLiGiftShouChongLogic.ShowTiers(this, ChongActivity, null, null);
        GameInstance.Game.QueryPayActiveInfo(Global.Data.roleData.RoleID, ChongActivity);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 服务器的充值活动数据 (各字段原样)
    /// </summary>
    public string[] m_Fields;

    /// <summary>
    /// Stores the raw fields in m_Fields and redraws the tiers. The callback sends its tier index
    /// to GetPayActiveAward unchanged.
    /// </summary>
    public void ReSetUIByCommd(string[] fields, bool isInit)
    {
        m_Fields = fields;
        FuLiGiftShouChongLogic.ShowTiers(this, ChongActivity, fields, delegate(int index)
        {
            GameInstance.Game.GetPayActiveAward(ChongActivity, index);
        });
    }
}
