using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟拍卖
/// </summary>
public class FightTeamAuctionLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FightTeamAuctionLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI;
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
        LoadUIByPath(UIConst.UI_FIGHTTEAMAUCTION_PATH);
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
    /// 战盟拍卖功能是否开放
    /// </summary>
    public static bool IS_ENABLE = true;

    private const int CMD_PAIMAI_QUERY_INFO = 1469;

    /// <summary>
    /// 当前页的拍品
    /// </summary>
    public List<BangHuiPaiMaiItemUIInfo> m_ItemList = new List<BangHuiPaiMaiItemUIInfo>();

    /// <summary>
    /// 可领的分红
    /// </summary>
    public int m_FenHongMoney;

    public int m_PageIndex;
    public int m_PageCount;

    /// <summary>
    /// 请求当前页的拍品
    /// </summary>
    public void requestPaimaiInfoList()
    {
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, m_PageIndex), CMD_PAIMAI_QUERY_INFO);
    }

    public void setAllData(List<BangHuiPaiMaiItemUIInfo> list, int fenHongMoney, int index, int indexCount)
    {
        m_ItemList = list ?? new List<BangHuiPaiMaiItemUIInfo>();
        m_FenHongMoney = fenHongMoney;
        m_PageIndex = index;
        m_PageCount = indexCount;
    }

    public void SetFenHongMoney(int money)
    {
        m_FenHongMoney = money;
    }

    /// <summary>
    /// 竞拍后服务器返回的一件拍品: 替换同一件 (同一对象) 或加入列表
    /// </summary>
    public void updateRankItemInfor(BangHuiPaiMaiItemUIInfo item)
    {
        if (item == null)
        {
            return;
        }
        if (!m_ItemList.Contains(item))
        {
            m_ItemList.Add(item);
        }
    }
}
