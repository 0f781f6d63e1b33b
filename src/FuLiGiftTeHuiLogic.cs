/*
 * Lists the rebate tiers of activity 39 through FuLiGiftShouChongLogic.ShowTiers, so this prefab
 * must use the same node names as that panel. On load the grid is cleared and a query is sent for
 * this role. InitChongzhiFanliData then redraws the rows from the raw fields it receives and wires
 * each claim button.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 特惠礼包: 充值返利 (充值活动39) 各档要充的钻石, 奖励和状态, 可领的领取 (637, 等回复时不能再点)
/// </summary>
public class FuLiGiftTeHuiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    /// <summary>
    /// 充值活动: 充值返利
    /// </summary>
    private const int TeHuiActivity = 39;

    private TMButton m_CloseBtn;

    public FuLiGiftTeHuiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftTeHui;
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
        LoadUIByPath(UIConst.UI_FULIGIFTTEHUI_PATH);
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
        // The null fields clear any rows left from an earlier opening before the query goes out.
        FuLiGiftShouChongLogic.ShowTiers(this, TeHuiActivity, null, null);
        GameInstance.Game.QueryPayActiveInfo(Global.Data.roleData.RoleID, TeHuiActivity);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 领取请求已发出, 等待服务器回复时不能再点
    /// </summary>
    public bool isLock = false;

    /// <summary>
    /// 充值返利数据 (服务器字段原样)
    /// </summary>
    public string[] m_FanLiFields;

    public void InitChongzhiFanliData(string[] fields)
    {
        m_FanLiFields = fields;
        // isLock is cleared only here, on each data refresh. A click sets it and sends one claim,
        // and further clicks on any row are ignored until the next refresh arrives.
        isLock = false;
        FuLiGiftShouChongLogic.ShowTiers(this, TeHuiActivity, fields, delegate(int index)
        {
            if (!isLock)
            {
                isLock = true;
                GameInstance.Game.GetPayActiveAward(TeHuiActivity, index);
            }
        });
    }
}
