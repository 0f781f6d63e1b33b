using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 缤纷活动: the colourful event's window, a column of tabs whose pages are its parts in the order of its
/// tiers (回馈, then 特权, 领取奖励, 激活兑换, 激活商城)
/// </summary>
public class BinFenActivityLogic : FuLiBaseLogic
{
    /// <summary>
    /// 页签: 窗口类型 -> 名字
    /// </summary>
    private static readonly Dictionary<int, string> TabNames = new Dictionary<int, string>()
    {
        { (int)E_UIWindows_Type.E_UIWindows_BinFen_HuiKui, "STR_BINFENHUIKUI271" },
        { (int)E_UIWindows_Type.E_UIWindows_BinFen_TeQuanBoss, "STR_TEQUAN270" },
        { (int)E_UIWindows_Type.E_UIWindows_BinFen_GetGift, "STR_LINGQUJIANGLI2395" },
        { (int)E_UIWindows_Type.E_UIWindows_BinFen_ActiveAward, "STR_JIHUODUIHUAN330" },
        { (int)E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop, "STR_JIHUOSHANGCHENG269" },
    };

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

    public override void InitBtnType()
    {
        base.InitBtnType();
        foreach (int type in TabNames.Keys)
        {
            BtnType.Add(type);
        }
    }

    public override string GetUINameByIndex(int index)
    {
        string name;
        return TabNames.TryGetValue(index, out name) ? TMLocalization.Get(name) : string.Empty;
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
