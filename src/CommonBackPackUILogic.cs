/*
 * A bag panel embedded in another window. OpenCommonBackPack stores the parent panel and position.
 * Open registers the static instance and subscribes RemoveBackpackGoods to
 * GoodsManager.OnGoodsRemove. It then loads the prefab and moves it under the parent. After load,
 * RefreshGoods rebuilds the icons from the role's goods list, filtered by IsInBag. It keeps a map
 * from goods Id to icon, so add, remove, update and red-point calls touch one icon without a
 * rebuild. Tip buttons are routed by iBaoGuoMode and BeiBaoLogic.CurIndex. Close unsubscribes and
 * empties the map.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 通用背包: the role's bag (goods in site 0 that are not worn) shown inside another window
/// (warehouse, trade, vaults), opened by DalbeNo.AddCommonBackPack under that window's panel.
/// CommonBackInstance is the bag that is up; iBaoGuoMode says what clicking a goods is for.
/// </summary>
public class CommonBackPackUILogic : TMUIBase
{
    protected const string n_GoodsGrid = "GoodsGrid";
    protected const string n_ScrollView = "ScrollView";
    protected const string n_ExtWindow = "ExtWindow";
    protected const string n_ExtTimeLabel = "ExtTimeLabel";
    protected const string n_RedPoint = "RedPoint";

    private static CommonBackPackUILogic s_Instance = null;

    /// <summary>
    /// 背包用途
    /// </summary>
    public BaoGuoMode iBaoGuoMode = BaoGuoMode.BackPack;

    /// <summary>
    /// 当前页签 (0: all goods)
    /// </summary>
    public int CurrentTab = 0;

    private UIGrid m_GoodsGrid;
    private UIScrollView m_ScrollView;
    private GameObject m_ExtWindow;
    private UILabel m_ExtTimeLabel;
    /// <summary>
    /// Holds one icon per goods Id. It is what lets single-goods updates find their icon.
    /// </summary>
    private Dictionary<long, GoodsIcon> m_Icons = new Dictionary<long, GoodsIcon>();
    private UIPanel m_ParentPanel;
    private Vector3 m_Pos = Vector3.zero;

    public CommonBackPackUILogic()
    {
    }

    /// <summary>
    /// 打开中的通用背包
    /// </summary>
    public static CommonBackPackUILogic CommonBackInstance
    {
        get { return s_Instance; }
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// 在父界面中打开 (its layout goes under parentPanel at pos)
    /// </summary>
    public void OpenCommonBackPack(UIPanel parentPanel, Vector3 pos)
    {
        // These must be set before Open, which uses them to move the panel. Calling Open directly
        // reuses whatever parent was stored last.
        m_ParentPanel = parentPanel;
        m_Pos = pos;
        Open();
    }

    public override void Open()
    {
        // Reopening goes through Close, which unsubscribes the handler, so the subscription below
        // never stacks.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        s_Instance = this;
        // 物品离开背包(出售, 移走)时去掉它的图标
        GoodsManager.OnGoodsRemove += RemoveBackpackGoods;
        LoadUIByPath(UIConst.UI_COMMONBACKPACK_PATH);
        if (aTmUIPanel != null && m_ParentPanel != null)
        {
            // Assigning transform.parent keeps the world transform. The local position and scale
            // are set afterwards to place the panel at m_Pos at the parent's scale.
            aTmUIPanel.transform.parent = m_ParentPanel.transform;
            aTmUIPanel.transform.localPosition = m_Pos;
            aTmUIPanel.transform.localScale = Vector3.one;
        }
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_GoodsGrid = GetGrid(n_GoodsGrid);
        m_ScrollView = GetUIScrollView(n_ScrollView);
        m_ExtWindow = GetGameObject(n_ExtWindow);
        m_ExtTimeLabel = GetLabel(n_ExtTimeLabel);
        if (m_ExtWindow != null)
        {
            m_ExtWindow.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshGoods(CurrentTab, true);
    }

    private static bool IsInBag(GoodsData gd)
    {
        // Goods that are worn (Using above 0), outside site 0, or with a count of 0 are left out
        // of the bag.
        return gd != null && gd.Site == 0 && gd.Using <= 0 && gd.GCount > 0;
    }

    /// <summary>
    /// 重建背包 (tab; toTop scrolls back to the first row)
    /// </summary>
    public void RefreshGoods(int tab, bool toTop)
    {
        CurrentTab = tab;
        // The map and the old icons are cleared before the rebuild, so no stale icon survives it.
        m_Icons.Clear();
        ReleaseGoodIcons();
        // Without a grid, the bag stays empty after clearing.
        if (m_GoodsGrid == null)
        {
            return;
        }
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (IsInBag(list[i]))
                {
                    AddIcon(list[i]);
                }
            }
        }
        m_GoodsGrid.Reposition();
        if (toTop && m_ScrollView != null)
        {
            // Only a full rebuild scrolls back to the first row. SafeRefreshGoods keeps the scroll
            // position.
            m_ScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 安全刷新: only while the bag is up.
    /// </summary>
    public void SafeRefreshGoods()
    {
        if (isOpen())
        {
            RefreshGoods(CurrentTab, false);
        }
    }

    /// <summary>
    /// 穿戴状态变化: worn goods leave the bag, taken-off ones come back.
    /// </summary>
    public void RefreshGoodsUsing()
    {
        SafeRefreshGoods();
    }

    /// <summary>
    /// 宝藏仓库的物品变化 (the bag beside the vault)
    /// </summary>
    public void RefreshBaoZangGoods()
    {
        SafeRefreshGoods();
    }

    /// <summary>
    /// 整理完成
    /// </summary>
    public void ZhengLiBack()
    {
        if (isOpen())
        {
            // Sorting rebuilds the bag and scrolls to the top, because every goods may have moved.
            RefreshGoods(CurrentTab, true);
        }
    }

    private void AddIcon(GoodsData gd)
    {
        GoodsIcon icon = GetGoodsIcon(gd);
        if (icon == null)
        {
            return;
        }
        icon.SetPartent(m_GoodsGrid.transform);
        // The last tip flag is true only when BeiBaoLogic.Instance is null and the mode is not
        // JiaoYi.
        icon.OnMouseButtonUp = (GameObject s) =>
        {
            // 仓库开着或交易时提示上可以放入
            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SelfBag, icon.goodsData, true, null, null == BeiBaoLogic.Instance && iBaoGuoMode != BaoGuoMode.JiaoYi);
        };
        icon.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            // The handler reads icon.goodsData when it fires, so data replaced by
            // UpdataBackpackGoods is used.
            OnGoodsTipsOperation(icon.goodsData, (TipsOperationTypes)e.IDType);
        };
        m_Icons[gd.Id] = icon;
    }

    /// <summary>
    /// 物品提示上点的按钮: 使用, 出售, 精灵装备, 放入仓库(交易时放入交易)
    /// </summary>
    private void OnGoodsTipsOperation(GoodsData gd, TipsOperationTypes type)
    {
        if (gd == null)
        {
            return;
        }
        switch (type)
        {
            case TipsOperationTypes.Peidai:
                GoodsManager.ToUseGoods(gd);
                break;
            case TipsOperationTypes.Chushou:
                // Sells the whole stack, gd.GCount.
                GameInstance.Game.SpriteNpcSaleOut(gd.Id, 0, 0, 0, 0, gd.GCount);
                break;
            case TipsOperationTypes.UsePet:
                // 精灵装备进精灵背包(Site 4000)
                Global.MoveGoodsToParcel(gd, 4000);
                break;
            case TipsOperationTypes.Fangru:
                // Routing: while trading, goods go to the trade window if it is open. Otherwise
                // warehouse index 0 uses parcel -1000, and other indexes use MoveGoodsToNewCangKu.
                if (iBaoGuoMode == BaoGuoMode.JiaoYi)
                {
                    if (P2PTradeUILogic.Instance != null)
                    {
                        P2PTradeUILogic.Instance.PutInGoods(gd);
                    }
                }
                else if (BeiBaoLogic.CurIndex == 0)
                {
                    Global.MoveGoodsToParcel(gd, -1000);
                }
                else
                {
                    BeiBaoLogic.MoveGoodsToNewCangKu(gd, -1000, BeiBaoLogic.CurIndex);
                }
                break;
        }
    }

    public void AddBackpackGoods(GoodsData gd)
    {
        // Ignored when the bag is closed, the goods does not belong in the bag, or there is no
        // grid.
        if (!isOpen() || !IsInBag(gd) || m_GoodsGrid == null)
        {
            return;
        }
        // A goods Id that is already shown is not added a second time.
        if (!m_Icons.ContainsKey(gd.Id))
        {
            AddIcon(gd);
            m_GoodsGrid.Reposition();
        }
    }

    public void RemoveBackpackGoods(GoodsData gd)
    {
        GoodsIcon icon;
        // Goods without an icon are ignored, so this is safe to call for goods outside the bag.
        if (gd != null && m_Icons.TryGetValue(gd.Id, out icon))
        {
            m_Icons.Remove(gd.Id);
            ReleaseGoodIcons(icon);
            if (m_GoodsGrid != null)
            {
                m_GoodsGrid.Reposition();
            }
        }
    }

    /// <summary>
    /// 数量变化 of a goods in the bag
    /// </summary>
    public void UpdataBackpackGoods(GoodsData gd)
    {
        GoodsIcon icon;
        if (gd != null && m_Icons.TryGetValue(gd.Id, out icon))
        {
            // A known Id only swaps the data on its icon. An unknown one is treated as a new goods
            // and shows only if it passes IsInBag.
            icon.goodsData = gd;
        }
        else
        {
            AddBackpackGoods(gd);
        }
    }

    /// <summary>
    /// 物品红点 (a new goods)
    /// </summary>
    public void UpdateRedPoint(GoodsData gd)
    {
        GoodsIcon icon;
        if (gd != null && m_Icons.TryGetValue(gd.Id, out icon))
        {
            // Clears the red point once the goods has been seen.
            icon.ShowRedPoint = false;
        }
    }

    /// <summary>
    /// 扩展格子
    /// </summary>
    public void ExpandGrid(int grids)
    {
        // A grid count of zero or below causes no refresh.
        if (grids > 0)
        {
            SafeRefreshGoods();
        }
    }

    /// <summary>
    /// 扩展格子倒计时
    /// </summary>
    public void ShowExtWindow(int leftTime)
    {
        if (m_ExtWindow != null)
        {
            // A leftTime of 0 or below hides the window and empties the label.
            m_ExtWindow.SetActive(leftTime > 0);
        }
        if (m_ExtTimeLabel != null)
        {
            m_ExtTimeLabel.text = leftTime > 0 ? Global.GetTimeStrBySecEx(leftTime) : string.Empty;
        }
    }

    public override void Close()
    {
        if (s_Instance == this)
        {
            s_Instance = null;
        }
        // Unsubscribing here pairs with the subscription in Open, so a closed bag stops getting
        // removal calls.
        GoodsManager.OnGoodsRemove -= RemoveBackpackGoods;
        m_Icons.Clear();
        base.Close();
    }
}
