/*
 * Base of the fashion windows. It lists the bag goods that IsShowFashion accepts as icons in a
 * grid, keyed by goods database id in m_Icons, and ticks the ones the role wears. Clicking an icon
 * sends load or unload depending on the current surface state and shows the goods' attributes; the
 * tick itself only changes when a reply handler runs. Open records the window in s_Instance and
 * Close clears it, so static code such as FashionFuLingManager can refresh the open window.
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
/// 外观界面基类: the role's fashion goods of one kind (cloth, weapon, wing, soul relic) in a grid;
/// clicking one puts it on or takes it off. FashionBaseInstance is the fashion window that is open.
/// </summary>
public class FashionBaseUILogic : TMUIBase
{
    /// <summary>
    /// 穿戴/卸下外观 (replies: 15095 CMD_SURFACE_LOAD, 15096 CMD_SURFACE_UNLOAD)
    /// </summary>
    protected const int CMD_SURFACE_LOAD = 15095;
    protected const int CMD_SURFACE_UNLOAD = 15096;

    protected const string n_CloseBtn = "CloseBtn";
    protected const string n_FashionGrid = "FashionGrid";
    protected const string n_AttrLabel = "AttrLabel";

    private static FashionBaseUILogic s_Instance = null;

    protected UIGrid m_FashionGrid;
    protected UILabel m_AttrLabel;
    private TMButton m_CloseBtn;
    /// <summary>
    /// Maps a goods database id to its icon. It is rebuilt by RefreshFashionList and emptied on
    /// Close.
    /// </summary>
    private Dictionary<long, GoodsIcon> m_Icons = new Dictionary<long, GoodsIcon>();

    public FashionBaseUILogic()
    {
    }

    /// <summary>
    /// 打开的外观界面
    /// </summary>
    public static FashionBaseUILogic FashionBaseInstance
    {
        get { return s_Instance; }
    }

    /// <summary>
    /// 外观的属性: attribute id -> value, from the goods' EquipProps.
    /// </summary>
    public static Dictionary<int, float> GetFashionAttrDic(GoodsData gd)
    {
        Dictionary<int, float> dic = new Dictionary<int, float>();
        if (gd == null)
        {
            return dic;
        }
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        if (vo == null || vo.EquipProps == null)
        {
            return dic;
        }
        // The index into EquipProps is used as the attribute id, and zero entries are left out, so
        // EquipProps {0, 5, 0, 8} gives {1:5, 3:8}.
        for (int i = 0; i < vo.EquipProps.Length; i++)
        {
            if (vo.EquipProps[i] != 0)
            {
                dic[i] = (float)vo.EquipProps[i];
            }
        }
        return dic;
    }

    /// <summary>
    /// 本界面显示的外观 (subclasses name their kind)
    /// </summary>
    protected virtual bool IsShowFashion(GoodVO vo)
    {
        return GoodsManager.IsFashion(vo);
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
        // Set before the layout is loaded, so FashionBaseInstance points at this window from Open
        // onward.
        s_Instance = this;
        LoadUIByPath(UIConst.UI_FASHIONBASE_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_FashionGrid = GetGrid(n_FashionGrid);
        m_AttrLabel = GetLabel(n_AttrLabel);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The list is built once loading finishes. Before that, m_FashionGrid has not been looked
        // up and the refresh would return early.
        RefreshFashionList();
    }

    /// <summary>
    /// 刷新外观列表 (goods in the bag of this kind; the ones worn are selected)
    /// </summary>
    protected void RefreshFashionList()
    {
        // Old icons are dropped and released first, so a refresh never stacks a second set in the
        // grid.
        m_Icons.Clear();
        ReleaseGoodIcons();
        if (m_FashionGrid == null || Global.Data.roleData.GoodsDataList == null)
        {
            return;
        }
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        for (int i = 0; i < list.Count; i++)
        {
            GoodsData gd = list[i];
            if (gd == null)
            {
                continue;
            }
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
            if (vo == null || !IsShowFashion(vo))
            {
                continue;
            }
            GoodsIcon icon = GetGoodsIcon(gd);
            if (icon == null)
            {
                continue;
            }
            icon.SetPartent(m_FashionGrid.transform);
            // Worn goods get a tick. Tag keeps the GoodsData so the click handler and the reply
            // handlers can get from an icon back to its goods.
            icon.SetSelectSprite(IsLoaded(gd.Id), GoodsIcon.GoodsIconSelectType.DuiGou);
            icon.OnMouseButtonUp = OnFashionClick;
            icon.Tag = gd;
            // Two bag entries with the same database id leave only the later icon in m_Icons,
            // though both stay in the grid.
            m_Icons[gd.Id] = icon;
        }
        m_FashionGrid.Reposition();
    }

    private bool IsLoaded(long dbID)
    {
        SurfaceData sd = Global.Data.GetSurfaceData(Global.Data.roleData.RoleID, dbID);
        // Goods count as worn only when a surface record exists for this role and id with a state
        // above 0. No record means not worn.
        return sd != null && sd.state > 0;
    }

    private void OnFashionClick(GameObject go)
    {
        GoodsIcon icon = go != null ? go.GetComponent<GoodsIcon>() : null;
        GoodsData gd = icon != null ? icon.Tag as GoodsData : null;
        if (gd == null)
        {
            return;
        }
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        int categoriy = vo != null ? vo.Categoriy : 0;
        bool loaded = IsLoaded(gd.Id);
        // Worn goods are unloaded and all others are loaded. The payload is role:dbID:category,
        // for example "1001:55:22", with category 0 when the goods config is missing.
        GameInstance.Game.SendMessage((TCPGameServerCmds)(loaded ? CMD_SURFACE_UNLOAD : CMD_SURFACE_LOAD),
            string.Format("{0}:{1}:{2}", Global.Data.roleData.RoleID, gd.Id, categoriy));
        ShowAttr(gd);
    }

    private void ShowAttr(GoodsData gd)
    {
        if (m_AttrLabel == null)
        {
            return;
        }
        string txt = string.Empty;
        foreach (KeyValuePair<int, float> kv in GetFashionAttrDic(gd))
        {
            RoleTipVO attrVO = ConfigVO<RoleTipVO>.Instance.GetData(kv.Key);
            if (attrVO != null)
            {
                // Type 1 attributes show as truncated integers, so 12.7 gives "+12". Other types
                // are fractions shown as a percent, so 0.5 gives "+50%". Attributes with no
                // RoleTipVO row are skipped.
                txt += attrVO.Name + " +" + (attrVO.Type == 1 ? ((int)kv.Value).ToString() : (kv.Value * 100) + "%") + "\n";
            }
        }
        m_AttrLabel.text = txt;
    }

    /// <summary>
    /// 穿戴结果 (CMD_SURFACE_LOAD reply)
    /// </summary>
    public void SURFACE_LOAD_Respond(int roleID, long dbID, ItemCategories itemCategories, bool load)
    {
        GoodsIcon icon;
        // A known icon only has its tick set to load. An id that is not in the grid makes the
        // whole list rebuild.
        if (m_Icons.TryGetValue(dbID, out icon))
        {
            icon.SetSelectSprite(load, GoodsIcon.GoodsIconSelectType.DuiGou);
        }
        else
        {
            RefreshFashionList();
        }
    }

    /// <summary>
    /// 卸下结果 (CMD_SURFACE_UNLOAD reply, by goods id)
    /// </summary>
    public void SURFACE_UNLOAD_Respond(int roleID, long goodsID, ItemCategories itemCategories)
    {
        foreach (KeyValuePair<long, GoodsIcon> kv in m_Icons)
        {
            GoodsData gd = kv.Value.Tag as GoodsData;
            // Matches on the goods type id, not the database id, so every listed copy of that
            // goods loses its tick.
            if (gd != null && gd.GoodsID == goodsID)
            {
                kv.Value.SetSelectSprite(false, GoodsIcon.GoodsIconSelectType.DuiGou);
            }
        }
    }

    /// <summary>
    /// 外观过期: the goods is gone from the bag.
    /// </summary>
    public void SURFACE_OVERTIME_Respond(long dbID, bool load)
    {
        // Rebuilds the whole list from the bag and the surface data, so goods no longer in the bag
        // disappear from the grid.
        RefreshFashionList();
    }

    /// <summary>
    /// 显示设置失败: re-reads the role's show settings.
    /// </summary>
    public void ShowPosData()
    {
        // Only rebuilds the list from the bag and the current surface data. FashionFuLingManager
        // calls it after a successful result.
        RefreshFashionList();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // IsOnClose is set first, so it is already true while CloseByPublicUI runs.
        IsOnClose = true;
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        // Cleared only when this window is the recorded one, so closing an older instance never
        // clears a newer window's record.
        if (s_Instance == this)
        {
            s_Instance = null;
        }
        m_Icons.Clear();
        base.Close();
    }

    /// <summary>
    /// 外观显示设置的结果 (按物品 ID)
    /// </summary>
    public void SURFACE_SETTING_Respond(int roleID, long goodsID, ItemCategories itemCategories, bool state)
    {
        foreach (KeyValuePair<long, GoodsIcon> kv in m_Icons)
        {
            GoodsData gd = kv.Value.Tag as GoodsData;
            // Uses the same match by goods type id as the unload reply, and the tick follows
            // state.
            if (gd != null && gd.GoodsID == goodsID)
            {
                kv.Value.SetSelectSprite(state, GoodsIcon.GoodsIconSelectType.DuiGou);
            }
        }
    }

    /// <summary>
    /// 衣橱里的外观过期
    /// </summary>
    public void ChestOverTimeResond(long goodsID)
    {
        RefreshFashionList();
    }
}
