/*
 * Runs the full-screen charge window, with a charge tab and a first-charge tab. After the prefab
 * loads, it clones one clickable entry per type-5 direct-purchase item from a hidden template. It
 * then shows the tab held in the static curType. Clicking an entry sends a purchase-state request
 * carrying the item's product ID, value and straight-buy ID. Outside callers use OpenUI to switch
 * tabs, NotifyFirstChargeInfo to fill the first-charge text, and HandleBought to re-apply the
 * current tab.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 充值
/// </summary>
public class ChongZhiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ChongZhiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ChongZhi;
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
        LoadUIByPath(UIConst.UI_CHONGZHI_PATH);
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
        // VIP特权: 与充值同属充值界面 (STR_CHONGZHI463)
        GetTMButton("VipBtn").MouseLeftButtonUp = OnVipBtnClick;
    }

    private void OnVipBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_VipUI, true, true, true, true);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 打开的分页 (0 charge, 1 first charge)
    /// </summary>
    public static int curType = 0;

    private bool m_FirstCharged = false;

    /// <summary>
    /// 充值项: 直购方案里的充神石 (直购类型 5, 与支付回复的订单来源 5 相同)
    /// </summary>
    private const int ChargeZhiGouType = 5;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The entries are rebuilt before the tab is applied, so the charge page is already filled
        // when it becomes visible.
        RefreshChargeItems();
        OpenUI(curType);
    }

    /// <summary>
    /// 充值项列表: 每项的名字和价格, 点击时向服务器下单
    /// </summary>
    private void RefreshChargeItems()
    {
        GameObject grid = GetGameObject("ChargeGrid");
        GameObject template = GetGameObject("ChargeItem");
        // Without a grid or a template there is nothing to clone into or from, so the list is left
        // as it is.
        if (grid == null || template == null)
        {
            return;
        }
        // The template stays inactive and serves only as the source for clones.
        template.SetActive(false);
        // Children are destroyed from the last index down, so the remaining indexes stay valid
        // while the loop runs.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(grid.transform.GetChild(i).gameObject);
        }
        DictionaryView<int, ZhiGouItemVO> items = ZhiGouVO.GetZhiGouVOByType(ChargeZhiGouType);
        // If there are no items for this type, the grid stays cleared.
        if (items == null)
        {
            return;
        }
        foreach (KeyValuePair<int, ZhiGouItemVO> pair in items)
        {
            ZhiGouItemVO item = pair.Value;
            GameObject go = NGUITools.AddChild(grid, template);
            // Each entry is named by its item ID.
            go.name = item.ID.ToString();
            go.SetActive(true);
            GetLabel("NameLabel", go).text = item.Name;
            // The localized pattern receives item.jiage as its {0}.
            GetLabel("PriceLabel", go).text = string.Format(TMLocalization.Get("STR_YUAN10"), item.jiage);
            // item is declared inside the loop body, so each click handler keeps its own entry.
            UIEventListener.Get(go).onClick = delegate(GameObject g)
            {
                // 服务器回复订单(TENCENT_PAYTRY)后由米大师支付
                GameInstance.Game.SendZhiGouStateRequest(item.ProductID, item.Value, item.StraightBuyID);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 切换分页
    /// </summary>
    public void OpenUI(int type)
    {
        // Type 0 shows the charge page and type 1 shows the first-charge page. Any other value
        // hides both.
        curType = type;
        GameObject chargePage = GetGameObject("ChargePage");
        if (chargePage != null)
        {
            chargePage.SetActive(type == 0);
        }
        GameObject firstPage = GetGameObject("FirstChargePage");
        if (firstPage != null)
        {
            firstPage.SetActive(type == 1);
        }
    }

    /// <summary>
    /// 首充信息
    /// </summary>
    public void NotifyFirstChargeInfo(bool charged, int state, string itemInfo)
    {
        m_FirstCharged = charged;
        UILabel label = GetLabel("FirstChargeLabel");
        if (label != null)
        {
            label.text = itemInfo;
        }
    }

    /// <summary>
    /// 购买成功 (the charge item level)
    /// </summary>
    public void HandleBought(int level)
    {
        // This only re-applies the page visibility for curType; the entry list is not rebuilt.
        OpenUI(curType);
    }
}
