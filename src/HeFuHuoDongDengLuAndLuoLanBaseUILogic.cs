/*
 * Serves as the base for reward-list windows that share one prefab. InitializeComponent looks up
 * the row grid, the hidden row prefab and the help panel, and empties the row map. Subclasses then
 * clone rows, register each one in m_dengLuAndLuoLanItemDic by key, and call InitItemGrid to put
 * reward icons in a row. Close empties the map again, so rows from an earlier opening are not
 * kept.
 */
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 合服登录礼包与罗兰争霸界面基类: a list of reward rows (m_dengLuAndLuoLanItemDic, key -> row) built
/// from one row prefab, each row holding a login panel and a contest panel, plus a help panel.
/// </summary>
public class HeFuHuoDongDengLuAndLuoLanBaseUILogic : TMUIBase
{
    // 行内控件名
    protected const string huoDongTipObj = "HuoDongTipIcon";
    protected const string dengluObj = "DengLuObj";
    protected const string luolanzhengbaObj = "LuoLanZhengBaObj";
    protected const string denglu_tianshu = "DengLu_TianShu";
    protected const string luolanzheng_luolanchengzhu = "LuoLanZheng_LuoLanChengZhu";
    protected const string luolanzheng_jiangli = "LuoLanZheng_JiangLi";
    protected const string haveGetAwardLbl = "HaveGetAwardLbl";
    protected const string haveGetAwardObj = "HaveGetAwardObj";
    protected const string getRewardBtn = "GetRewardBtn";
    protected const string itemGoodsGrid = "ItemGoodsGrid";

    protected const string n_ItemGrid = "ItemGrid";
    protected const string n_ItemRewardPrefab = "ItemRewardPrefab";
    protected const string n_HelpBtn = "HelpBtn";
    protected const string n_HelpPanel = "HelpPanel";
    protected const string n_HelpPanelCloseObj = "HelpPanelCloseObj";
    protected const string n_HelpLabel = "HelpLabel";

    protected UIGrid m_itemGrid;
    protected GameObject m_itemRewardPrefab;
    protected TMButton m_helpBtn;
    protected GameObject m_helpPanel;
    protected GameObject m_helpPanelCloseObj;
    protected UILabel m_helpLabel;

    /// <summary>
    /// 奖励行: key (contest identity or login day) -> row
    /// </summary>
    protected Dictionary<int, HeFuHuoDongDengLuAndLuoLanItem> m_dengLuAndLuoLanItemDic = new Dictionary<int, HeFuHuoDongDengLuAndLuoLanItem>();

    public HeFuHuoDongDengLuAndLuoLanBaseUILogic()
    {
    }

    /// <summary>
    /// 活动类型
    /// </summary>
    protected virtual HeFuHuoDongType GetHeFuHuoDongType()
    {
        // The base answers Login; subclasses override this to name their own activity.
        return HeFuHuoDongType.Login;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_HEFUHUODONGDENGLUANDLUOLAN_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_itemGrid = GetGrid(n_ItemGrid);
        m_itemRewardPrefab = GetGameObject(n_ItemRewardPrefab);
        m_helpBtn = GetTMButton(n_HelpBtn);
        m_helpPanel = GetGameObject(n_HelpPanel);
        m_helpPanelCloseObj = GetGameObject(n_HelpPanelCloseObj);
        m_helpLabel = GetLabel(n_HelpLabel);
        if (m_itemRewardPrefab != null)
        {
            NGUITools.SetActive(m_itemRewardPrefab, false);
        }
        if (m_helpPanel != null)
        {
            NGUITools.SetActive(m_helpPanel, false);
        }
        m_dengLuAndLuoLanItemDic.Clear();
    }

    /// <summary>
    /// 行内奖励物品图标
    /// </summary>
    protected void InitItemGrid(GoodsData goodsData, HeFuHuoDongDengLuAndLuoLanItem item)
    {
        // If the goods, the row or the row object is missing, nothing is added.
        if (goodsData == null || item == null || item.itemParentObj == null)
        {
            return;
        }
        UIGrid grid = GetGrid(itemGoodsGrid, item.itemParentObj);
        GoodsIcon icon = GetGoodsIcon(goodsData);
        if (icon == null)
        {
            return;
        }
        // Icons go under the row's ItemGoodsGrid when it has one, and otherwise straight under the
        // row object.
        icon.SetIconParent(grid != null ? grid.transform : item.itemParentObj.transform);
        // The tip reads icon.goodsData at click time and shows the goods as a system gift.
        icon.OnMouseButtonUp = (GameObject s) =>
        {
            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true);
        };
        // Each icon is kept on its row so that later state changes can mark it, for example with a
        // tick once the reward is claimed.
        item.goodsIconList.Add(icon);
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public override void Close()
    {
        m_dengLuAndLuoLanItemDic.Clear();
        base.Close();
    }
}
