/*
 * Shows one storage's goods as icons in a single grid. GetShowGoodsList picks the list from
 * BaoMode, and for the warehouse also from the static CurIndex. RefreshGoods adds an icon for each
 * goods whose db Id is not yet in m_GoodsIcons, and the add and remove methods keep that
 * dictionary and the grid in step one item at a time. Sorting and expanding clear the cache and
 * release all icons before a full redraw, and sorting starts a cooldown that Update counts down.
 * The base class loads its own layout only when the runtime type is exactly BeiBaoLogic.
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
/// 背包装备整合界面: the goods grid of a storage (bag, warehouse, dragon or god vault). BaoMode picks
/// the goods list it shows; the warehouse has tabs (selectIndex -> the role's BagGridData, CurIndex
/// the bag type on screen). The vault windows derive from it and load their own layout.
/// </summary>
public class BeiBaoLogic : TMUIBase
{
    /// <summary>
    /// 选中的仓库页签 (index into RoleData.BagGridDataList)
    /// </summary>
    public static int selectIndex = 0;

    /// <summary>
    /// 当前显示的仓库类型 (BagGridData.m_type); 0 is the ordinary warehouse.
    /// </summary>
    public static int CurIndex = 0;

    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_GoodsGrid = "GoodsGrid";
    protected const string n_ScrollView = "ScrollView";
    protected const string n_CangKuBar = "CangKuBar";
    protected const string n_ZhengLiBtn = "ZhengLiBtn";
    protected const string n_ZhengLiCDLabel = "ZhengLiCDLabel";
    protected const string n_ExtWindow = "ExtWindow";
    protected const string n_ExtTimeLabel = "ExtTimeLabel";
    protected const string n_PetBtn = "PetBtn";
    protected const string n_ShiPinBtn = "ShiPinBtn";

    /// <summary>
    /// 显示的物品来源
    /// </summary>
    public BaoGuoMode BaoMode = BaoGuoMode.CangKu;

    /// <summary>
    /// 整理冷却 (seconds)
    /// </summary>
    protected int CdTime = 0;

    protected UIGrid m_GoodsGrid;
    protected UIScrollView m_ScrollView;
    protected GameObject m_CangKuBar;
    protected TMButton m_ZhengLiBtn;
    protected UILabel m_ZhengLiCDLabel;
    protected GameObject m_ExtWindow;
    protected UILabel m_ExtTimeLabel;
    protected GameObject m_PetBtn;
    protected GameObject m_ShiPinBtn;
    private TMButton m_CloseBtn;

    /// <summary>
    /// Icons are keyed by goods db Id, which stops RefreshGoods and AddHouseCangkuIcon from
    /// creating the same item twice.
    /// </summary>
    private Dictionary<long, GoodsIcon> m_GoodsIcons = new Dictionary<long, GoodsIcon>();
    /// <summary>
    /// Remaining cooldown in seconds, counted down in Update.
    /// </summary>
    private float m_ZhengLiLeft = 0;

    public BeiBaoLogic()
    {
    }

    /// <summary>
    /// 打开的背包界面
    /// </summary>
    public static BeiBaoLogic Instance
    {
        get
        {
            BeiBaoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BeiBao) as BeiBaoLogic;
            // Returns null when the window is closed, so callers can test it before updating the
            // grid.
            return logic != null && logic.isOpen() ? logic : null;
        }
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BeiBao;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        base.Open();
        // 仓库类窗口 (BaoZang, ZhongShenCangKu) load their own layout after this
        if (GetType() == typeof(BeiBaoLogic))
        {
            LoadUIByPath(UIConst.UI_BEIBAO_PATH);
            OpenForm();
        }
    }

    /// <summary>
    /// The tab bar and expansion countdown stay hidden until ShowCangKuBar or ShowExtWindow asks.
    /// Emptying the icon cache makes RefreshGoods create every icon afresh.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_GoodsGrid = GetGrid(n_GoodsGrid);
        m_ScrollView = GetUIScrollView(n_ScrollView);
        m_CangKuBar = GetGameObject(n_CangKuBar);
        m_ZhengLiBtn = GetTMButton(n_ZhengLiBtn);
        m_ZhengLiCDLabel = GetLabel(n_ZhengLiCDLabel);
        m_ExtWindow = GetGameObject(n_ExtWindow);
        m_ExtTimeLabel = GetLabel(n_ExtTimeLabel);
        m_PetBtn = GetGameObject(n_PetBtn);
        m_ShiPinBtn = GetGameObject(n_ShiPinBtn);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CangKuBar != null)
        {
            m_CangKuBar.SetActive(false);
        }
        if (m_ExtWindow != null)
        {
            m_ExtWindow.SetActive(false);
        }
        if (m_ZhengLiBtn != null)
        {
            m_ZhengLiBtn.MouseLeftButtonUp = OnZhengLiBtnClick;
        }
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_GoodsIcons.Clear();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // 宝藏仓库: left as its treasure's pool button leaves it (the pool's draws back on the right)
        NewDragonUILogic dragon = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
        // Only the dragon warehouse does this, and only while the dragon window is open.
        if (UIWinowsType() == E_UIWindows_Type.E_UIWindows_DragonCangku && dragon != null && dragon.isOpen())
        {
            // The button name follows the dragon window's current treasure type, and ornament and
            // ordinary have their own names.
            TMButton pool = dragon.GetTMButton(NewDragonUILogic.baoZangType == NewDragonUILogic.BaoType.Pet ? "delong2"
                : NewDragonUILogic.baoZangType == NewDragonUILogic.BaoType.ShiPin ? "shiPinDelong" : "delong1");
            if (pool != null && pool.MouseLeftButtonUp != null)
            {
                // Calls the button's click handler directly, as if the player had pressed it.
                pool.MouseLeftButtonUp(pool.gameObject);
            }
        }
        // Set before closing.
        IsOnClose = true;
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 当前模式的物品
    /// </summary>
    protected List<GoodsData> GetShowGoodsList()
    {
        switch (BaoMode)
        {
            case BaoGuoMode.JingLingCangKu:
                return Global.Data.JinDanGoodsDataList;
            case BaoGuoMode.ZhongShenCangKu:
                return Global.Data.ZhongShenGoodsDataList;
            case BaoGuoMode.CangKu:
                // 页签0是普通仓库(GETGOODSLISTBYSITE -1000 的物品)
                return CurIndex == 0 ? Global.Data.PortableGoodsDataList : Global.Data.NewCangKuGoodsDataList;
            default:
                // Any other mode shows the bag. A null list is handled by RefreshGoods.
                return Global.Data.roleData.GoodsDataList;
        }
    }

    /// <summary>
    /// 刷新物品格子
    /// </summary>
    public void RefreshGoods()
    {
        if (m_GoodsGrid == null)
        {
            return;
        }
        // This only adds icons. Goods that have left the list keep their icons until removed or
        // until the cache is cleared.
        List<GoodsData> list = GetShowGoodsList();
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && !m_GoodsIcons.ContainsKey(list[i].Id))
                {
                    AddGoodsIcon(list[i]);
                }
            }
        }
        m_GoodsGrid.Reposition();
    }

    private void AddGoodsIcon(GoodsData gd)
    {
        // A null icon is skipped, and the goods then gets no cache entry.
        GoodsIcon icon = GetGoodsIcon(gd);
        if (icon == null)
        {
            return;
        }
        icon.SetPartent(m_GoodsGrid.transform);
        icon.OnMouseButtonUp = (GameObject s) =>
        {
            // 仓库和宝藏仓库里的物品: 提示上可以取回
            TMTools.ShowTip(icon, TipTypes.GoodsText, BaoMode == BaoGuoMode.CangKu || BaoMode == BaoGuoMode.JingLingCangKu ? GoodsOwnerTypes.Exchange : GoodsOwnerTypes.SelfBag, icon.goodsData, true);
        };
        // The icon is registered only once it has been parented and wired.
        m_GoodsIcons[gd.Id] = icon;
    }

    /// <summary>
    /// 清除物品格子 (before a full redraw)
    /// </summary>
    public void ClearGoodIconCacahe()
    {
        // Both steps are needed: forgetting the keys lets RefreshGoods recreate icons, and
        // releasing the icons removes the old ones from the grid.
        m_GoodsIcons.Clear();
        ReleaseGoodIcons();
    }

    private void RemoveGoodsIcon(GoodsData gd)
    {
        GoodsIcon icon;
        // Goods without an icon are ignored, and the grid is repositioned only when something was
        // removed.
        if (gd != null && m_GoodsIcons.TryGetValue(gd.Id, out icon))
        {
            m_GoodsIcons.Remove(gd.Id);
            ReleaseGoodIcons(icon);
            if (m_GoodsGrid != null)
            {
                m_GoodsGrid.Reposition();
            }
        }
    }

    /// <summary>
    /// 仓库中放入物品 (cangKuType -1: the tab on screen)
    /// </summary>
    public void AddHouseCangkuIcon(GoodsData gd, int cangKuType = -1)
    {
        // Ignored when the goods is null or the window is closed.
        if (gd == null || !isOpen())
        {
            return;
        }
        // A type of -1 always adds. Any other type adds only when it matches the tab on screen, so
        // with CurIndex 2 a goods for type 1 is ignored.
        if (cangKuType >= 0 && cangKuType != CurIndex)
        {
            return;
        }
        if (!m_GoodsIcons.ContainsKey(gd.Id) && m_GoodsGrid != null)
        {
            AddGoodsIcon(gd);
            m_GoodsGrid.Reposition();
        }
    }

    public void RemoveHouseCangkuIcon(GoodsData gd)
    {
        // This and the next two methods share the same removal by db Id.
        RemoveGoodsIcon(gd);
    }

    public void RemoveHouseBaoZangGoodIcon(GoodsData gd)
    {
        RemoveGoodsIcon(gd);
    }

    public void RemoveZhongShenCangKuGoodIcon(GoodsData gd)
    {
        RemoveGoodsIcon(gd);
    }

    /// <summary>
    /// 新列表中旧列表没有的第一个物品 (by db id), null when all were there.
    /// </summary>
    public GoodsData FindNewGoodsFormHouse(List<GoodsData> oldList, List<GoodsData> newList)
    {
        // A null new list gives null, and a null old list makes the first non-null new goods count
        // as new. For example old Ids {1,2} and new {1,3,2} return the goods with Id 3.
        if (newList == null)
        {
            return null;
        }
        for (int i = 0; i < newList.Count; i++)
        {
            GoodsData gd = newList[i];
            if (gd == null)
            {
                continue;
            }
            bool found = false;
            if (oldList != null)
            {
                for (int j = 0; j < oldList.Count; j++)
                {
                    if (oldList[j] != null && oldList[j].Id == gd.Id)
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                return gd;
            }
        }
        return null;
    }

    /// <summary>
    /// 切换仓库页签
    /// </summary>
    public void ChangeTab(int index)
    {
        selectIndex = index;
        BagGridData data = Global.Data.roleData.GetCangKuByID(index);
        // A tab without data falls back to type 0, the ordinary warehouse. Nothing is redrawn
        // here; the grid changes only after a clear and RefreshGoods.
        CurIndex = data != null ? data.m_type : 0;
    }

    /// <summary>
    /// 显示仓库页签栏
    /// </summary>
    public void ShowCangKuBar()
    {
        if (m_CangKuBar != null)
        {
            m_CangKuBar.SetActive(true);
        }
    }

    /// <summary>
    /// 宝藏仓库: the pet or ornament pool buttons
    /// </summary>
    public void ShowPetBtn(NewDragonUILogic.BaoType baoType)
    {
        if (m_PetBtn != null)
        {
            m_PetBtn.SetActive(baoType == NewDragonUILogic.BaoType.Pet);
        }
        if (m_ShiPinBtn != null)
        {
            m_ShiPinBtn.SetActive(baoType == NewDragonUILogic.BaoType.ShiPin);
        }
    }

    public void RefreshToTop()
    {
        if (m_ScrollView != null)
        {
            m_ScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 整理冷却开始
    /// </summary>
    public void ChangeZhengLiCD()
    {
        // Starts the cooldown from CdTime. With 0 the button stays enabled and the label blank.
        m_ZhengLiLeft = CdTime;
        if (m_ZhengLiBtn != null)
        {
            m_ZhengLiBtn.isEnabled = m_ZhengLiLeft <= 0;
        }
        RefreshZhengLiCD();
    }

    private void RefreshZhengLiCD()
    {
        if (m_ZhengLiCDLabel != null)
        {
            // Rounds up, so 2.3 seconds left shows "3".
            m_ZhengLiCDLabel.text = m_ZhengLiLeft > 0 ? ((int)Mathf.Ceil(m_ZhengLiLeft)).ToString() : string.Empty;
        }
    }

    private void OnZhengLiBtnClick(GameObject go)
    {
        // Clicks during the cooldown do nothing.
        if (m_ZhengLiLeft > 0)
        {
            return;
        }
        // Sorting is a full redraw in the list's current order.
        ClearGoodIconCacahe();
        RefreshGoods();
        ChangeZhengLiCD();
    }

    /// <summary>
    /// 扩展格子: the storage gained grids more slots (the role's bag data already holds them).
    /// </summary>
    public void ExpandGrid(int grids)
    {
        // Zero or negative counts change nothing.
        if (grids > 0)
        {
            ClearGoodIconCacahe();
            RefreshGoods();
        }
    }

    /// <summary>
    /// 扩展格子倒计时 (seconds until the next slot opens)
    /// </summary>
    public void ShowExtWindow(int leftTime)
    {
        if (m_ExtWindow != null)
        {
            // The countdown window shows only while time remains.
            m_ExtWindow.SetActive(leftTime > 0);
        }
        if (m_ExtTimeLabel != null)
        {
            m_ExtTimeLabel.text = leftTime > 0 ? Global.GetTimeStrBySecEx(leftTime) : string.Empty;
        }
    }

    /// <summary>
    /// 放入新仓库: moves the goods from the bag into the warehouse of type cangKuType.
    /// </summary>
    public static void MoveGoodsToNewCangKu(GoodsData goodsData, int site, int cangKuType)
    {
        if (goodsData == null)
        {
            return;
        }
        // Sends the goods' db id, goods id, target site and whole count, with the warehouse type
        // as text.
        GameInstance.Game.SpriteModGoods(3, goodsData.Id, goodsData.GoodsID, 0, site, goodsData.GCount, -1, cangKuType.ToString());
    }

    public override void Update(float deltaTime)
    {
        // Counts down only while positive, and re-enables the button on the frame the time reaches
        // zero.
        if (m_ZhengLiLeft > 0)
        {
            m_ZhengLiLeft -= deltaTime;
            if (m_ZhengLiLeft <= 0 && m_ZhengLiBtn != null)
            {
                m_ZhengLiBtn.isEnabled = true;
            }
            RefreshZhengLiCD();
        }
    }

    public override void Close()
    {
        // Only forgets the icon cache before the base close.
        m_GoodsIcons.Clear();
        base.Close();
    }
}
