/*
 * Shows the exchange rows of the colourful event's activation reward window and sends exchange
 * requests. Loading the layout asks the server for config 0. The static colorfulDuiHuanTable,
 * filled elsewhere, supplies the rows, while SetDataInfo and DuiHuanDataBackInfo supply the
 * per-exchange counts kept in m_Nums. Both of those calls end in RefreshRows, which reuses or
 * clones one row per table entry and rewires its button. Rows therefore appear only when a count
 * call arrives while the table is already set.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 激活奖励(激活兑换): one row per exchange of the table the server sends (ItemGrid, rows cloned from ItemPrefab,
/// named by the exchange's ID): the goods given, the goods got, exchanged/limit, and DuiHuanBtn exchanging (3073).
/// </summary>
public class BinFenActiveAwardLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_ItemGrid = "ItemGrid";
    private const string n_ItemPrefab = "ItemPrefab";

    // 兑换(CG_EXCHANGE_GOODS): "RoleID:ID", 回复 ColorfulGiftShopLimitResData
    private const int CMD_SPR_CG_EXCHANGE_GOODS = 3073;

    private TMButton m_CloseBtn;
    private UIGrid m_ItemGrid;
    private GameObject m_ItemPrefab;

    public BinFenActiveAwardLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_ActiveAward;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // If the window is already open, it is closed first so the layout loads afresh.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_BINFENACTIVEAWARD_PATH);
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
        m_ItemGrid = GetGrid(n_ItemGrid);
        m_ItemPrefab = GetGameObject(n_ItemPrefab);
        m_ItemPrefab.SetActive(false);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // 兑换表, 到了之后要个人的兑换次数
        GameInstance.Game.CMD_SPR_NOTIFY_CONFIG(0);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 兑换配置 (id -> row), sent by the server
    /// </summary>
    public static Dictionary<int, ColorfulDuiHuanTable> colorfulDuiHuanTable = null;

    private ColorfulGiftEGRes m_GiftData;
    private ColorfulGiftShopLimitResData m_DuiHuanData;

    /// <summary>
    /// 各项已换的次数
    /// </summary>
    private Dictionary<int, int> m_Nums = new Dictionary<int, int>();

    /// <summary>
    /// 激活奖励数据: 各项已换的次数
    /// </summary>
    public void SetDataInfo(ColorfulGiftEGRes data)
    {
        m_GiftData = data;
        // Counts are replaced as a whole, so an exchange missing from Limits shows 0, and a
        // repeated ID keeps the last value.
        m_Nums.Clear();
        // A null Limits list just leaves the counts empty.
        for (int i = 0; data.Limits != null && i < data.Limits.Count; i++)
        {
            m_Nums[data.Limits[i].ID] = data.Limits[i].Num;
        }
        RefreshRows();
    }

    /// <summary>
    /// 个人兑换记录: 一次兑换的结果和这一项已换的次数
    /// </summary>
    public void DuiHuanDataBackInfo(ColorfulGiftShopLimitResData data)
    {
        m_DuiHuanData = data;
        // When ShowError returns false for the result code, the counts and rows stay as they were
        // and no hint is shown.
        if (!PlayZone.ShowError(data.Res))
        {
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"), 0, MainHintLogic.HintIconType.Goods);
        // Only the exchanged item's count changes, and it takes the server's Num rather than
        // adding one locally.
        m_Nums[data.ID] = data.Num;
        RefreshRows();
    }

    private void RefreshRows()
    {
        // Without the table there are no rows to draw; counts already in m_Nums show once a later
        // call finds the table.
        if (colorfulDuiHuanTable == null)
        {
            return;
        }
        foreach (var kv in colorfulDuiHuanTable)
        {
            int id = kv.Key;
            int num;
            // TryGetValue leaves num at 0 when an exchange has no count. For example, table IDs 5
            // and 7 with counts {5:2} give "2/MaxNum" and "0/MaxNum".
            m_Nums.TryGetValue(id, out num);
            // Rows are found by their ID name, so a refresh updates existing rows instead of
            // cloning duplicates.
            Transform old = m_ItemGrid.transform.Find(id.ToString());
            GameObject row = old != null ? old.gameObject : NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemPrefab);
            row.name = id.ToString();
            row.SetActive(true);
            GetLabel("NeedLabel", row).text = GoodsManager.GetGoodsListText(kv.Value.NeedGoods);
            GetLabel("GoodsLabel", row).text = GoodsManager.GetGoodsListText(kv.Value.NewGoods);
            GetLabel("NumLabel", row).text = string.Format("{0}/{1}", num, kv.Value.MaxNum);
            // Assigning, rather than adding, replaces the earlier handler, so repeated refreshes
            // never send twice per click. id is a per-iteration local, so each button sends its
            // own ID.
            GetTMButton("DuiHuanBtn", row).MouseLeftButtonUp = delegate(GameObject s)
            {
                // The payload is "RoleID:ID"; for example, role 1001 exchanging 7 sends "1001:7".
                GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, id), CMD_SPR_CG_EXCHANGE_GOODS);
            };
        }
        // The grid is laid out once, after every row is placed.
        m_ItemGrid.Reposition();
    }
}
