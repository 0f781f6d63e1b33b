using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 在线奖励
/// </summary>
public class FuLiPartOnlineLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FuLiPartOnlineLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiZaiXian;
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
        LoadUIByPath(UIConst.UI_FULIPARTONLINE_PATH);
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
    /// 今日在线抽奖已抽到的步数
    /// </summary>
    public int m_ChouJiangStep;

    /// <summary>
    /// 最近一次抽到的结果 (服务器字段原样)
    /// </summary>
    public string[] m_LastResult;

    /// <summary>
    /// 按每日在线奖励的步数重算抽奖次数
    /// </summary>
    public void GetMeiRiZaiXianChouJiangNum()
    {
        m_ChouJiangStep = Global.Data.MyHuoDongData != null ? Global.Data.MyHuoDongData.EveryDayOnLineAwardStep : 0;
    }

    /// <summary>
    /// 在线抽奖的结果
    /// </summary>
    public void MeiZiZaiXianChouJiangWuPin(MUSocketConnectEventArgs e)
    {
        m_LastResult = e.fields;
        GetMeiRiZaiXianChouJiangNum();
    }
}
