using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 激活奖励
/// </summary>
public class BinFenActiveAwardLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BinFenActiveAwardLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_ActiveAward;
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
        LoadUIByPath(UIConst.UI_BINFENACTIVEAWARD_PATH);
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
    /// 兑换配置 (id -> row), sent by the server
    /// </summary>
    public static Dictionary<int, ColorfulDuiHuanTable> colorfulDuiHuanTable = null;

    private ColorfulGiftEGRes m_GiftData;
    private ColorfulGiftShopLimitResData m_DuiHuanData;

    /// <summary>
    /// 激活奖励数据
    /// </summary>
    public void SetDataInfo(ColorfulGiftEGRes data)
    {
        m_GiftData = data;
        RefreshCount();
    }

    /// <summary>
    /// 个人兑换记录
    /// </summary>
    public void DuiHuanDataBackInfo(ColorfulGiftShopLimitResData data)
    {
        m_DuiHuanData = data;
        RefreshCount();
    }

    private void RefreshCount()
    {
        UILabel label = GetLabel("DuiHuanCountLabel");
        if (label != null)
        {
            label.text = colorfulDuiHuanTable != null ? colorfulDuiHuanTable.Count.ToString() : "0";
        }
    }
}
