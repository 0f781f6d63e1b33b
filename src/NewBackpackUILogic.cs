/*
 * Runs the backpack window: it embeds the shared backpack grid, lists worn equipment and keeps a
 * bag list alongside. On load it adds the common backpack panel if none is open. It then sorts the
 * role's goods into worn items (Using above 0) and bag items and draws the worn ones as icons.
 * AddBackpackGoods and RemoveBackpackGoods keep m_BagGoods in step by goods Id, and
 * ProcessFashionState rereads only the worn items. Close clears Instance and also closes the
 * common backpack.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 背包
/// </summary>
public class NewBackpackUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static NewBackpackUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";
    private const string n_EquipGrid = "EquipGrid";

    private TMButton m_CloseBtn;
    private UIGrid m_EquipGrid;

    public NewBackpackUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NewBackPack;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Reopening closes first, which also closes the shared backpack.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        Instance = this;
        LoadUIByPath(UIConst.UI_NEWBACKPACK_PATH);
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
        m_EquipGrid = GetGrid(n_EquipGrid);
    }

    /// <summary>
    /// 背包的物品格子: 通用背包放在本界面里
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // A new common backpack is added into this panel only when none is open.
        if (CommonBackPackUILogic.CommonBackInstance == null || !CommonBackPackUILogic.CommonBackInstance.isOpen())
        {
            DalbeNo.AddCommonBackPack(m_aTMPanel.GetComponent<UIPanel>(), Vector3.zero, BaoGuoMode.BackPack);
        }
        // true means both lists are rebuilt from the role's goods.
        LoadRoleEquip(true);
        // 把背包的物品提交到图鉴
        GetTMButton("TuJianBtn").MouseLeftButtonUp = delegate(GameObject go)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TuJian, true, false, true, true);
        };
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        Instance = null;
        // The shared backpack closes along with this window, whether or not this window added it.
        if (CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.Close();
        }
        base.Close();
    }

    /// <summary>
    /// 背包里显示的物品和身上的装备
    /// </summary>
    public List<GoodsData> m_BagGoods = new List<GoodsData>();
    public List<GoodsData> m_RoleEquips = new List<GoodsData>();

    /// <summary>
    /// 物品进了背包(如脱下的装备): 背包格子里也显示
    /// </summary>
    public void AddBackpackGoods(GoodsData goods)
    {
        if (goods == null)
        {
            return;
        }
        // The shared backpack gets the goods too. This list then replaces an entry with the same
        // Id, or appends one, so it keeps at most one entry per Id that it adds.
        if (CommonBackPackUILogic.CommonBackInstance != null)
        {
            CommonBackPackUILogic.CommonBackInstance.AddBackpackGoods(goods);
        }
        for (int i = 0; i < m_BagGoods.Count; i++)
        {
            if (m_BagGoods[i].Id == goods.Id)
            {
                m_BagGoods[i] = goods;
                return;
            }
        }
        m_BagGoods.Add(goods);
    }

    /// <summary>
    /// 物品离开了背包
    /// </summary>
    public void RemoveBackpackGoods(GoodsData goods)
    {
        if (goods == null)
        {
            return;
        }
        // Walks backwards so RemoveAt skips nothing; every entry with that Id is removed.
        for (int i = m_BagGoods.Count - 1; i >= 0; i--)
        {
            if (m_BagGoods[i].Id == goods.Id)
            {
                m_BagGoods.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 重新读身上的装备 (isRefresh 时也重读背包)
    /// </summary>
    public void LoadRoleEquip(bool isRefresh)
    {
        // With isRefresh false the bag list is left as it is and only worn items are reread.
        m_RoleEquips.Clear();
        if (isRefresh)
        {
            m_BagGoods.Clear();
        }
        // A null goods list returns before ShowRoleEquips, so icons already in the grid stay as
        // they were.
        List<GoodsData> goodsList = Global.Data.roleData.GoodsDataList;
        if (goodsList == null)
        {
            return;
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            // Using above 0 counts as worn; when isRefresh is set, everything else goes to the bag
            // list.
            if (goodsList[i].Using > 0)
            {
                m_RoleEquips.Add(goodsList[i]);
            }
            else if (isRefresh)
            {
                m_BagGoods.Add(goodsList[i]);
            }
        }
        ShowRoleEquips();
    }

    /// <summary>
    /// 身上的装备列在装备格里: 点开提示, 提示上点卸下就脱下
    /// </summary>
    private void ShowRoleEquips()
    {
        ReleaseGoodIcons();
        if (m_EquipGrid == null)
        {
            return;
        }
        for (int i = 0; i < m_RoleEquips.Count; i++)
        {
            GoodsIcon icon = GetGoodsIcon(m_RoleEquips[i]);
            if (icon == null)
            {
                continue;
            }
            icon.SetPartent(m_EquipGrid.transform);
            // Each lambda captures that pass's own icon, so a click shows the tip for that item.
            icon.OnMouseButtonUp = (GameObject s) =>
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SelfBag, icon.goodsData);
            };
            icon.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
            {
                // Only the tip's unload action is acted on here; other tip actions are ignored.
                if ((TipsOperationTypes)e.IDType == TipsOperationTypes.Xiexia)
                {
                    GoodsManager.ToUnloadEquip(icon.goodsData);
                }
            };
        }
        m_EquipGrid.Reposition();
    }

    /// <summary>
    /// 外观显示设置失败后: 按服务器的状态重读身上的装备(含时装)，撤销界面上已切换的开关
    /// </summary>
    public void ProcessFashionState()
    {
        // false means only worn items, fashion included, are reread and redrawn, and the bag list
        // is left unchanged.
        LoadRoleEquip(false);
    }
}
