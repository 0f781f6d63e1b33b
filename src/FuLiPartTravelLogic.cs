using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 游历
/// </summary>
public class FuLiPartTravelLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FuLiPartTravelLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiTravel;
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
        LoadUIByPath(UIConst.UI_FULIPARTTRAVEL_PATH);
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

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 战力礼包各任务已领取的数量 (任务ID, 数量)
    /// </summary>
    public Dictionary<int, int> m_GainStates = new Dictionary<int, int>();

    /// <summary>
    /// 服务器上的物品兑换数据
    /// </summary>
    public int m_ServerGood;

    public void UpdateZhanLiGiftGainStates(Dictionary<int, int> states)
    {
        m_GainStates = states ?? new Dictionary<int, int>();
    }

    public void UpdateZhanLiGiftGainState(int taskID, int num)
    {
        m_GainStates[taskID] = num;
    }

    public void RefreshServerGood(int? serverGood)
    {
        m_ServerGood = serverGood ?? 0;
    }
}
