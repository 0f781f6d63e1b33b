/*
 * A full-screen accessory recycling window. On load it clears the selection, and ShowList builds
 * one row per accessory returned by ShiPinManager.GetAllShiPin, cloning the Item template into the
 * Grid. Each row is named after the goods DbID so clicks can map back to it. A click toggles that
 * DbID in m_Selected. The recycle button sends a copy of the selection to
 * ShiPinManager.RequestHuiShou and ignores further presses until OnHuiShouOver runs. OnHuiShouOver
 * clears the selection on success and rebuilds the list.
 */
using System.Collections.Generic;
using Mellalia.Contract.Data;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 饰品回收
/// </summary>
public class ShiPinHuiShouUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShiPinHuiShouUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou;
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
        LoadUIByPath(UIConst.UI_SHIPINHUISHOU_PATH);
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
        TMButton huiShouBtn = GetTMButton(n_HuiShouBtn);
        if (huiShouBtn != null)
        {
            huiShouBtn.MouseLeftButtonUp = OnHuiShouBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_Selected.Clear();
        ShowList();
    }

    private const string n_HuiShouBtn = "HuiShouBtn";
    private const string n_Grid = "Grid";
    private const string n_Item = "Item";
    private const string n_Powder_Lbl = "Powder_Lbl";

    /// <summary>
    /// 选中要回收的饰品(DbID)
    /// </summary>
    private List<long> m_Selected = new List<long>();

    /// <summary>
    /// 背包里的饰品, 每件一行(以DbID为名), 选中的显示标记; 拥有的饰品粉末
    /// </summary>
    private void ShowList()
    {
        UILabel powder = GetLabel(n_Powder_Lbl);
        if (powder != null)
        {
            powder.text = Global.Data.roleData.LingWenOfOrnament.ToString();
        }
        UIGrid grid = GetGrid(n_Grid);
        GameObject item = GetGameObject(n_Item);
        if (grid == null || item == null)
        {
            return;
        }
        // Old rows are destroyed before rebuilding, so calling ShowList again replaces the rows
        // rather than adding more.
        NGUITools.DestroyGameObjectChild(grid.gameObject);
        ListView<GoodsData> list = ShiPinManager.GetAllShiPin();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, item);
            // The row name carries the DbID, which OnItemClick parses back, so selection depends
            // on this name.
            go.name = list[i].Id.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(list[i].GoodsID);
            // Because selection is stored by DbID, rows keep their mark across rebuilds.
            GetGameObject("Select", go).SetActive(m_Selected.Contains(list[i].Id));
            UIEventListener.Get(go).onClick = OnItemClick;
        }
        // The grid re-lays out its rows on its next update rather than immediately.
        grid.repositionNow = true;
    }

    /// <summary>
    /// 点一行: 选中或取消
    /// </summary>
    private void OnItemClick(GameObject go)
    {
        long dbID = Global.SafeConvertToInt64(go.name);
        // Remove returns false when the ID was not selected, so one call both deselects and
        // decides whether to add.
        if (!m_Selected.Remove(dbID))
        {
            m_Selected.Add(dbID);
        }
        GetGameObject("Select", go).SetActive(m_Selected.Contains(dbID));
    }

    /// <summary>
    /// 回收选中的饰品(背包里的)
    /// </summary>
    private void OnHuiShouBtnClick(GameObject go)
    {
        // isRecoving stays true from here until OnHuiShouOver runs. An empty selection is still
        // sent.
        if (isRecoving)
        {
            return;
        }
        isRecoving = true;
        // A copy of the list is sent, so clicks made while waiting do not change the request.
        ShiPinManager.RequestHuiShou(Global.Data.roleData.RoleID, new List<long>(m_Selected), ShiPinManager.HuiShouType.BeiBao);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 回收请求已发出、回复还没到
    /// </summary>
    public bool isRecoving = false;

    /// <summary>
    /// 最近一次回收的结果
    /// </summary>
    public ErrCode_OrnamentSys LastResult;

    /// <summary>
    /// 回收完成(结果码)：成功时清掉选中的饰品
    /// </summary>
    public void OnHuiShouOver(ErrCode_OrnamentSys result)
    {
        isRecoving = false;
        LastResult = result;
        // On failure the selection is kept and only the list and the powder count are redrawn.
        if (result == ErrCode_OrnamentSys.eErrCode_Success)
        {
            GameObject effect = GetGameObject("HuiShouEffect");
            if (effect != null)
            {
                effect.SetActive(false);
                effect.SetActive(true);
            }
            m_Selected.Clear();
        }
        ShowList();
    }
}
