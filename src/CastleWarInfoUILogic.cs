/*
 * Shows castle war status and follows the same open-and-bind-close pattern as the other castle war
 * windows. Callers push server data into its public methods. OnUILoadFinish caches InfoPanel.
 * ShowLeftInfo fills per-guild role counts, ShowLeftBuffInfo fills flag owners, and
 * ShowLongTaZhanLing shows or hides the tower owner. Each of these writes labels that it finds by
 * hierarchy path.
 */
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
        // A null list counts as zero and writes no rows. List entry i fills the child named
        // RoleGrid/Role{i}, so the prefab needs at least as many Role children as there are
        // entries.
        SetCountLabel("RoleCountLabel", list != null ? list.Count : 0);
        // 每个战盟一行: 名字, 在城里的人数
        for (int i = 0; list != null && i < list.Count; i++)
        {
            GetLabel("RoleGrid/Role" + i + "/BHName").text = list[i].BHName;
            GetLabel("RoleGrid/Role" + i + "/Count").text = list[i].RoleCount.ToString();
        }
    }

    /// <summary>
    /// 旗帜Buff
    /// </summary>
    public void ShowLeftBuffInfo(List<LuoLanChengZhanQiZhiBuffOwnerData> list)
    {
        SetCountLabel("BuffCountLabel", list != null ? list.Count : 0);
        // 每面旗帜一行: 占领它的战盟
        for (int i = 0; list != null && i < list.Count; i++)
        {
            // Rows are picked by the flag's NPCID rather than by list position, so an entry with
            // NPCID 5 writes BuffGrid/Buff5/Owner. Flags that are absent from the list keep their
            // previous owner text.
            GetLabel("BuffGrid/Buff" + list[i].NPCID + "/Owner").text = list[i].OwnerBHName;
        }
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
        // With null data the tower object is hidden and the owner label is emptied, so no stale
        // owner stays on screen.
        GetLabel("LongTaOwner").text = data != null ? data.OwnerBHName : string.Empty;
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
