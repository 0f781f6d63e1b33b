/*
 * A full-screen window that lists the role's unequipped backpack goods, one row per goods ID. Each
 * row has a button that sends one item of that ID to the server for submission. Rows are rebuilt
 * from global role data after the layout loads and again whenever a submit result arrives.
 * NotifySubmitResult copies the reported changes into LastChanged and, if there are any, shows a
 * success message and replays an effect.
 */
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 图鉴
/// </summary>
public class TuJianUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public TuJianUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TuJian;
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
        LoadUIByPath(UIConst.UI_TUJIAN_PATH);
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
        RefreshGoods();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 背包里的物品(没穿的), 每种一行: 名字, 已提交到图鉴的数量, 提交一个的按钮
    /// </summary>
    private void RefreshGoods()
    {
        GameObject grid = GetGameObject("GoodsGrid");
        GameObject template = GetGameObject("GoodsItem");
        // The template row stays hidden; the visible rows are active clones of it.
        template.SetActive(false);
        // Old rows are removed first, so a rebuild never duplicates entries.
        TMTools.ClearAllChild(grid.transform);
        List<int> shown = new List<int>();
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        for (int i = 0; null != list && i < list.Count; i++)
        {
            int goodsID = list[i].GoodsID;
            // Goods in use are skipped, and the shown list keeps one row per goods ID even when
            // several stacks share it. For example, two unused stacks of ID 1001 give one row.
            if (list[i].Using > 0 || shown.Contains(goodsID))
            {
                continue;
            }
            shown.Add(goodsID);
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = goodsID.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(goodsID);
            GetLabel("Num_Lbl", go).text = Global.GetTiJiaoTuJianNum(goodsID).ToString();
            // goodsID is a new variable in each loop pass, so every button sends its own row's ID
            // rather than the last one.
            GetTMButton("TiJiaoBtn", go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                // 提交一个到图鉴 (回复 REFERPICTUREJUDGE)
                GameInstance.Game.SpriteReferPictureJudge(goodsID);
            };
        }
        // Reposition lays out the children just added to the grid.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 最近一次提交后变化的图鉴(图鉴ID -> 新的提交数)
    /// </summary>
    public Dictionary<int, int> LastChanged = new Dictionary<int, int>();

    /// <summary>
    /// 提交图鉴的结果：changed 为数量变了的图鉴
    /// </summary>
    public void NotifySubmitResult(Dictionary<int, int> changed)
    {
        // Rows are rebuilt on every result, even when nothing changed.
        RefreshGoods();
        LastChanged.Clear();
        if (changed != null)
        {
            foreach (var kv in changed)
            {
                // Entries are copied, so LastChanged stays a separate dictionary from the one the
                // caller passed in.
                LastChanged[kv.Key] = kv.Value;
            }
        }
        if (LastChanged.Count > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
            GameObject effect = GetGameObject("SubmitEffect");
            if (effect != null)
            {
                // Turning the effect off and then on makes it replay on every success, even if the
                // previous one left it active.
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }
    }
}
