/*
 * Shows a full-screen window that lists worn mount equipment and mount equipment in the bag, plus
 * their summed power. The static Instance is set in Open and cleared in Close, so other code can
 * reach the open window. After the layout loads, OnUILoadFinish empties m_MountEquips, and
 * RefreshZhanli refills it from the role's goods, sums the power and has RefreshEquips rebuild
 * both grids. ProcessMountEquip keeps m_MountEquips in step as items are put on or taken off. The
 * grid buttons call GoodsManager.HandleMountEquip.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 坐骑装备
/// </summary>
public class NewMountEquipLogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static NewMountEquipLogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NewMountEquipLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NewMountEquip;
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
        // Set after base.Open but before the load, so Instance points at this window for the whole
        // loading process.
        Instance = this;
        LoadUIByPath(UIConst.UI_NEWMOUNTEQUIP_PATH);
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
        // Emptying the cache makes RefreshZhanli rebuild it from the role's goods, because it
        // scans only when the dictionary is empty.
        m_MountEquips.Clear();
        RefreshZhanli();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        // Cleared before base.Close, so Instance is null once Close has run.
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 坐骑模型
    /// </summary>
    public Modal3DShow m_MountModal;

    /// <summary>
    /// 坐骑的装饰变了: 重新加载模型
    /// </summary>
    public void ReLoadModel()
    {
        // The Modal3DShow is found once by the object name MountModal and then kept; a missing
        // object leaves it null and the reload is skipped.
        if (m_MountModal == null)
        {
            GameObject go = GetGameObject("MountModal");
            m_MountModal = go != null ? go.GetComponent<Modal3DShow>() : null;
        }
        if (m_MountModal == null || Global.Data.roleData.mountsDataV2 == null)
        {
            return;
        }
        m_MountModal.Clear();
        // The resource path is "Mount/" plus the mount's ID; for example, MountID 12 loads
        // Mount/12.
        UIHelper.LoadModelResource(m_MountModal, "Mount/" + Global.Data.roleData.mountsDataV2.MountID, 1f);
    }

    /// <summary>
    /// 身上穿的坐骑装备(按物品 DbID)
    /// </summary>
    public Dictionary<long, GoodsData> m_MountEquips = new Dictionary<long, GoodsData>();

    private UILabel m_ZhanLi_Lbl;

    /// <summary>
    /// 坐骑装备穿上或脱下了
    /// </summary>
    public void ProcessMountEquip(GoodsData goodsData)
    {
        if (goodsData == null || !EquipManager.IsMountEquip(goodsData))
        {
            return;
        }
        // Using above zero means the item is worn, so it is stored or replaced under its Id.
        // Otherwise it is removed, which does nothing if it was absent.
        if (goodsData.Using > 0)
        {
            m_MountEquips[goodsData.Id] = goodsData;
        }
        else
        {
            m_MountEquips.Remove(goodsData.Id);
        }
    }

    /// <summary>
    /// 重新算身上坐骑装备的战力并显示
    /// </summary>
    public void RefreshZhanli()
    {
        // The goods list is scanned only when the cache is empty, so a non-empty cache is used as
        // it is.
        if (m_MountEquips.Count == 0 && Global.Data.roleData.GoodsDataList != null)
        {
            List<GoodsData> list = Global.Data.roleData.GoodsDataList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Using > 0 && EquipManager.IsMountEquip(list[i]))
                {
                    m_MountEquips[list[i].Id] = list[i];
                }
            }
        }
        double zhanLi = 0;
        foreach (var kv in m_MountEquips)
        {
            // The sum is kept as a double and cut to long for display; for example, 120.7 + 30.6 =
            // 151.3 shows as 151.
            zhanLi += GoodsManager.GetEquipZhanLi(kv.Value);
        }
        if (m_ZhanLi_Lbl == null)
        {
            m_ZhanLi_Lbl = GetLabel("ZhanLi_Lbl");
        }
        if (m_ZhanLi_Lbl != null)
        {
            m_ZhanLi_Lbl.text = ((long)zhanLi).ToString();
        }
        RefreshEquips();
    }

    /// <summary>
    /// 身上的坐骑装备(卸下按钮)和背包里的(穿上按钮), 一件一行
    /// </summary>
    private void RefreshEquips()
    {
        // The bag holds mount equipment whose Using is at or below zero. A null goods list gives
        // an empty bag grid.
        List<GoodsData> bag = new List<GoodsData>();
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        for (int i = 0; null != list && i < list.Count; i++)
        {
            if (list[i].Using <= 0 && EquipManager.IsMountEquip(list[i]))
            {
                bag.Add(list[i]);
            }
        }
        // Worn rows come from the cache, not the goods list, so they follow the updates made by
        // ProcessMountEquip.
        FillGrid("EquipGrid", "EquipItem", new List<GoodsData>(m_MountEquips.Values), "TakeOffBtn");
        FillGrid("BagGrid", "BagItem", bag, "PutOnBtn");
    }

    private void FillGrid(string gridName, string itemName, List<GoodsData> goods, string btnName)
    {
        GameObject grid = GetGameObject(gridName);
        GameObject template = GetGameObject(itemName);
        // The template is hidden so that only its clones show, and each refresh clears the grid
        // and builds the rows again.
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < goods.Count; i++)
        {
            GoodsData gd = goods[i];
            GameObject go = NGUITools.AddChild(grid, template);
            // Each row is named after its item's Id.
            go.name = gd.Id.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(gd.GoodsID);
            GetTMButton(btnName, go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                // Using is read at click time, so the button acts on the item's state at that
                // moment rather than when the row was built.
                if (gd.Using > 0)
                {
                    GoodsManager.HandleMountEquip(null, gd);
                }
                else
                {
                    // 同一部位穿着的先卸下
                    GoodsManager.HandleMountEquip(gd, WornOfCategory(gd));
                }
            };
        }
        // Reposition lays out the rows that were just added.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Returns the first worn item whose config Categoriy matches gd's, or null if none matches or
    /// gd has no config, so at most one worn item is passed along.
    /// </summary>
    private GoodsData WornOfCategory(GoodsData gd)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        foreach (var kv in m_MountEquips)
        {
            GoodVO worn = ConfigVO<GoodVO>.Instance.GetData(kv.Value.GoodsID);
            if (vo != null && worn != null && worn.Categoriy == vo.Categoriy)
            {
                return kv.Value;
            }
        }
        return null;
    }
}
