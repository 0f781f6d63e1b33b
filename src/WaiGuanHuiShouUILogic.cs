/*
 * A full-screen window where the player picks appearance items by database ID and sends them for
 * recycling. Rows are drawn by WaiGuanQiangHuaUILogic.ShowOutfits with a per-row callback. The
 * callback shows the selection mark and toggles the row's ID in SelectedDbIDs on click. The button
 * sends the selection as one comma-separated string, and a success reply clears the selection and
 * redraws the rows.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 外观回收
/// </summary>
public class WaiGuanHuiShouUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public WaiGuanHuiShouUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_HuiShou;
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
        LoadUIByPath(UIConst.UI_WAIGUANHUISHOU_PATH);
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
        GetTMButton("HuiShouBtn").MouseLeftButtonUp = OnHuiShouBtnClick;
        // The selection starts empty on every load, so IDs from an earlier opening are not sent.
        SelectedDbIDs.Clear();
        RefreshOutfits();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 外观币和背包里的外观, 一件一行: 名字, 选中的标记; 点一行选上或取消
    /// </summary>
    private void RefreshOutfits()
    {
        WaiGuanQiangHuaUILogic.ShowOutfits(this, delegate(GameObject go, GoodsData gd)
        {
            GameObject selected = GetGameObject("Selected", go);
            // Rows take their mark from SelectedDbIDs, so the selection survives a redraw.
            selected.SetActive(SelectedDbIDs.Contains(gd.Id));
            // Clicking a row twice adds its ID and then removes it.
            UIEventListener.Get(go).onClick = delegate(GameObject row)
            {
                if (SelectedDbIDs.Contains(gd.Id))
                {
                    SelectedDbIDs.Remove(gd.Id);
                }
                else
                {
                    SelectedDbIDs.Add(gd.Id);
                }
                selected.SetActive(SelectedDbIDs.Contains(gd.Id));
            };
        });
    }

    /// <summary>
    /// 回收选中的外观
    /// </summary>
    private void OnHuiShouBtnClick(GameObject go)
    {
        if (SelectedDbIDs.Count > 0)
        {
            // For example, selected IDs 101 and 205 are sent as "101,205"; an empty selection
            // sends nothing.
            GameInstance.Game.SpriteSurfaceRecycle(string.Join(",", SelectedDbIDs.ConvertAll(id => id.ToString()).ToArray()));
        }
    }

    /// <summary>
    /// 回收成功后清空的选择(物品 DbID)
    /// </summary>
    public List<long> SelectedDbIDs = new List<long>();

    /// <summary>
    /// 外观回收成功：清掉选择，播特效
    /// </summary>
    public void WaiGuanHuiShouS2C()
    {
        // Cleared before the redraw, so no row shows a mark afterwards.
        SelectedDbIDs.Clear();
        RefreshOutfits();
        GameObject effect = GetGameObject("HuiShouEffect");
        if (effect != null)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
