using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 缤纷活动
/// </summary>
public class BinFenActivityLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BinFenActivityLogic()
    {
        s_Instance = this;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Gift;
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
        LoadUIByPath(UIConst.UI_BINFENACTIVITY_PATH);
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

    private static BinFenActivityLogic s_Instance = null;

    /// <summary>
    /// 缤纷回馈活动配置 (sent by the server)
    /// </summary>
    public static ColorfulActivityTable HuiKuiVO = null;

    /// <summary>
    /// 缤纷回馈的个人数据 (points, award taken)
    /// </summary>
    public BinFenHuiKuiData CurrentBinFenData = null;

    private bool m_BinFenOpen = false;

    /// <summary>
    /// 缤纷活动 (the registered window, also when it is closed: it keeps the activity's data)
    /// </summary>
    public static BinFenActivityLogic Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new BinFenActivityLogic();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 活动时间内
    /// </summary>
    public bool IsInBinFenTime()
    {
        if (HuiKuiVO == null)
        {
            return false;
        }
        DateTime now = Global.GetCorrectDateTime();
        return now >= HuiKuiVO.StartTime && now <= HuiKuiVO.EndTime;
    }

    /// <summary>
    /// 新的活动配置: the open state is worked out again.
    /// </summary>
    public void ResetInitBinFenTime()
    {
        m_BinFenOpen = false;
    }

    /// <summary>
    /// 活动开启时请求个人数据
    /// </summary>
    public void CheckBinFenTimeIsOpen()
    {
        bool open = IsInBinFenTime();
        if (open && !m_BinFenOpen && Global.Data.PlayGame)
        {
            GameInstance.Game.GetBinFenMainData();
        }
        m_BinFenOpen = open;
    }

    /// <summary>
    /// 个人数据变化: the open reward windows redraw.
    /// </summary>
    public void OnBinFenDataChange(BinFenHuiKuiData data)
    {
        CurrentBinFenData = data;
        BinFenHuiKuiLogic huiKui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_HuiKui) as BinFenHuiKuiLogic;
        if (huiKui != null && huiKui.isOpen())
        {
            huiKui.RefreshData(data);
        }
        BinFenGetGiftLogic getGift = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_GetGift) as BinFenGetGiftLogic;
        if (getGift != null && getGift.isOpen())
        {
            getGift.NetDataCallBack();
        }
    }
}
