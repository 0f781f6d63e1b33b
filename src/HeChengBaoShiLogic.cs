/*
 * Lists every synthesis-table row of one kind, showing the product, the material with its owned
 * and required counts, and the gold cost. Each row's button sends a synthesis request for that
 * row's ID. Subclasses change only UIPath and Kind. Each RefreshUI destroys and rebuilds all rows,
 * then reports to HeChengLogic whether any row is affordable. RefreshData handles the server's
 * result by rebuilding the rows and showing a success or failure hint.
 */
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 宝石合成: 合成表里宝石合成宝石的各行 (一行一个, 以合成ID为名), 各行的合成按钮合成;
/// 果实合成与宝石精琢是同样的界面, 只是窗口, 布局和合成的种类不同
/// </summary>
public class HeChengBaoShiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_HeChengGrid = "HeChengGrid";
    private const string n_HeChengItem = "HeChengItem";
    private const string n_GoodsName_Lbl = "GoodsName_Lbl";
    private const string n_NeedGoods_Lbl = "NeedGoods_Lbl";
    private const string n_CostMoney_Lbl = "CostMoney_Lbl";
    private const string n_HeChengBtn = "HeChengBtn";

    private TMButton m_CloseBtn;
    private GameObject m_HeChengGrid;
    private GameObject m_HeChengItem;
    private List<GameObject> m_Items = new List<GameObject>();

    public HeChengBaoShiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_BaoShi;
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
        LoadUIByPath(UIPath());
        OpenForm();
    }

    /// <summary>
    /// Open loads whatever path this returns, so an override swaps the prefab while keeping the
    /// same logic.
    /// </summary>
    protected virtual string UIPath()
    {
        return UIConst.UI_HECHENGBAOSHI_PATH;
    }

    /// <summary>
    /// 界面列出的合成种类
    /// </summary>
    protected virtual HeChengLogic.RongHeLogic Kind()
    {
        return HeChengLogic.RongHeLogic.RongHe_BAOSHIBAOSHI;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        m_HeChengGrid = GetGameObject(n_HeChengGrid);
        m_HeChengItem = GetGameObject(n_HeChengItem);
        if (m_HeChengItem != null)
        {
            m_HeChengItem.SetActive(false);
        }
        RefreshUI();
    }

    public override void Close()
    {
        // Forgets the rows so that a later RefreshUI does not try to destroy objects from a closed
        // window.
        m_Items.Clear();
        base.Close();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 各行: 合成出的物品, 材料(背包里有的/需要的)和金币; 记下能否合成
    /// </summary>
    public void RefreshUI()
    {
        // Previous rows are destroyed first, so repeated refreshes never stack duplicate rows.
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        bool canHeCheng = false;
        foreach (HeChengVO vo in ConfigVO<HeChengVO>.Instance.GetDataList())
        {
            if (vo.Type != (int)Kind())
            {
                continue;
            }
            int have = GoodsManager.GetTotalGoodsCountByID(vo.NeedGoodsID);
            // A single affordable row is enough. For example, with NeedGoodsCount 3 and Money
            // 1000, holding 5 materials but 800 gold fails on gold, so the flag stays false unless
            // another row passes.
            canHeCheng = canHeCheng || (have >= vo.NeedGoodsCount && Global.Data.roleData.Money1 >= vo.Money);
            // Affordability is checked before this test, so the flag stays correct even when the
            // layout lacks the grid or the template.
            if (m_HeChengGrid == null || m_HeChengItem == null)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_HeChengGrid, m_HeChengItem);
            item.SetActive(true);
            item.name = vo.ID.ToString();
            GetLabel(n_GoodsName_Lbl, item).text = GoodsManager.GetGoodsNameByID(vo.GoodsID);
            GetLabel(n_NeedGoods_Lbl, item).text = string.Format("{0} {1}/{2}", GoodsManager.GetGoodsNameByID(vo.NeedGoodsID), have, vo.NeedGoodsCount);
            GetLabel(n_CostMoney_Lbl, item).text = vo.Money.ToString();
            // Captures this row's ID so that each button requests its own row.
            int heChengID = vo.ID;
            GetTMButton(n_HeChengBtn, item).MouseLeftButtonUp = delegate (GameObject s)
            {
                // 合成: 服务器回 GET_MERGENEWGOODS (132) "角色ID:结果:新物品DbID:孔数"
                GameInstance.Game.SpriteMergeNewGoods(heChengID);
            };
            m_Items.Add(item);
        }
        // Always reported, even when no row matches Kind; in that case the value is false.
        HeChengLogic.SetCanHeCheng(Kind(), canHeCheng);
        if (m_HeChengGrid != null && m_HeChengGrid.GetComponent<UIGrid>() != null)
        {
            m_HeChengGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// 合成结果: 成功 (>= 0) 提示成功, 否则提示失败; 刷新材料
    /// </summary>
    public void RefreshData(int result)
    {
        // The rows are rebuilt before the hint is shown, whatever the result.
        RefreshUI();
        if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        }
        else
        {
            // A negative result is appended to the failure text. For example, -2 shows the failure
            // string followed by -2.
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
        }
    }
}
