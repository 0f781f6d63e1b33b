/*
 * Builds a full-screen window that lists every bag item for which GoodsManager.IsFashion is true,
 * showing each item's forge level and star, and sends a level-up or star-up request for one item.
 * Each time Open runs it reloads the layout, and once loading finishes RefreshOutfits rebuilds the
 * rows through the static ShowOutfits. ShowOutfits fills the shared parts of a row and hands the
 * rest to a callback, so another window can reuse it. Server replies come back through
 * ReceiveLvUpData and UpStarS2CRespond, which keep the result, rebuild every row, replay an effect
 * and re-check the red point.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 外观强化
/// </summary>
public class WaiGuanQiangHuaUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public WaiGuanQiangHuaUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Fashion_QiangHua;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An instance that is already open is closed first, so base.Open and the layout load
        // always start from the closed state.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_WAIGUANQIANGHUA_PATH);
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
        // Rows can only be built after loading, because ShowOutfits finds its labels and grid by
        // name in the loaded layout.
        RefreshOutfits();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 外观币和背包里的外观, 一件一行: 名字, 等级, 星, 升级和升星按钮
    /// </summary>
    private void RefreshOutfits()
    {
        // Each row's closures capture that row's own gd, so a button always sends the Id of the
        // item on its own row.
        ShowOutfits(this, delegate(GameObject go, GoodsData gd)
        {
            GetLabel("Level_Lbl", go).text = gd.Forge_level.ToString();
            GetLabel("Star_Lbl", go).text = gd.Forge_Star.ToString();
            GetTMButton("LvUpBtn", go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                // This only sends the request; the labels change when the reply arrives and
                // ReceiveLvUpData rebuilds the rows.
                GameInstance.Game.SpriteSurfaceLevelUp(gd.Id);
            };
            GetTMButton("StarUpBtn", go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SpriteSurfaceStarUp(gd.Id);
            };
        });
    }

    /// <summary>
    /// 界面 ui 上的外观币和背包里的外观, 一件一行(以DbID为名): 名字, 行的其余由 fillRow 填 (强化和回收共用)
    /// </summary>
    public static void ShowOutfits(TMUIBase ui, System.Action<GameObject, GoodsData> fillRow)
    {
        ui.GetLabel("SurfaceMoney_Lbl").text = Global.Data.roleData.SurfaceMoney.ToString();
        GameObject grid = ui.GetGameObject("OutfitGrid");
        GameObject template = ui.GetGameObject("OutfitItem");
        // The template stays hidden and serves only as a prototype, so only the active clones
        // appear in the grid.
        template.SetActive(false);
        // The grid is emptied on every call, so repeated refreshes replace the rows instead of
        // adding duplicates.
        TMTools.ClearAllChild(grid.transform);
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        // A null goods list leaves the grid empty, and the money label is still updated.
        for (int i = 0; null != list && i < list.Count; i++)
        {
            GoodsData gd = list[i];
            if (!GoodsManager.IsFashion(gd))
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = gd.Id.ToString();
            go.SetActive(true);
            ui.GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(gd.GoodsID);
            fillRow(go, gd);
        }
        // The grid is repositioned once, after all clones have been added.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 最近一次升级、升星的结果
    /// </summary>
    public SurfaceLevelUp LastLevelUp;
    public SurfaceStarUp LastStarUp;

    /// <summary>
    /// 背包加了物品：进阶材料可能够了，刷新红点
    /// </summary>
    public void OnAddGoodsRefreshRedPoint()
    {
        GameObject red = GetGameObject("RedPoint");
        if (red != null)
        {
            ActivityTipItem item = ActivityTipManager.GetActivityTipItem(ActivityTipManager.E_ActivityType_UIEntranceFashion);
        // The red point shows only when the tip entry exists and is active; a missing entry hides
        // it.
        red.SetActive(item != null && item.IsActive);
        }
    }

    /// <summary>
    /// 外观升级成功
    /// </summary>
    public void ReceiveLvUpData(SurfaceLevelUp data)
    {
        LastLevelUp = data;
        RefreshOutfits();
        PlayEffect("LevelUpEffect");
        OnAddGoodsRefreshRedPoint();
    }

    /// <summary>
    /// 外观升星成功
    /// </summary>
    public void UpStarS2CRespond(SurfaceStarUp data)
    {
        LastStarUp = data;
        RefreshOutfits();
        PlayEffect("StarUpEffect");
        OnAddGoodsRefreshRedPoint();
    }

    private void PlayEffect(string name)
    {
        GameObject effect = GetGameObject(name);
        if (effect != null)
        {
            // Switching the effect off and then on restarts it even if an earlier play left it
            // active.
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }
}
