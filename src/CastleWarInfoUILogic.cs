using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 罗兰城战信息
/// </summary>
public class CastleWarInfoUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public CastleWarInfoUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_CastleWarInfoUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_CASTLEWARINFO_PATH);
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
        Close();
    }

    /// <summary>
    /// 信息面板 (hidden while the task panel is shown)
    /// </summary>
    public GameObject m_InfoPanel;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_InfoPanel = GetGameObject("InfoPanel");
    }

    /// <summary>
    /// 双方人数
    /// </summary>
    public void ShowLeftInfo(List<LuoLanChengZhanRoleCountData> list)
    {
        SetCountLabel("RoleCountLabel", list != null ? list.Count : 0);
    }

    /// <summary>
    /// 旗帜Buff
    /// </summary>
    public void ShowLeftBuffInfo(List<LuoLanChengZhanQiZhiBuffOwnerData> list)
    {
        SetCountLabel("BuffCountLabel", list != null ? list.Count : 0);
    }

    /// <summary>
    /// 龙塔占领
    /// </summary>
    public void ShowLongTaZhanLing(LuoLanChengZhanLongTaOwnerData data)
    {
        GameObject longTa = GetGameObject("LongTaObj");
        if (longTa != null)
        {
            longTa.SetActive(data != null);
        }
    }

    private void SetCountLabel(string name, int count)
    {
        UILabel label = GetLabel(name);
        if (label != null)
        {
            label.text = count.ToString();
        }
    }
}
