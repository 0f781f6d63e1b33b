/*
 * A reward window whose contents come from the static AwardDict. Callers pass a dictionary through
 * ShowAwardUI, which either refreshes a window that is already open or asks DalbeNo.UI to open it.
 * Once the prefab has loaded, OnUILoadFinish calls RefreshAward. That method releases the previous
 * icons, puts one goods icon per item into the Grid, and repositions the grid. AwardDict is static
 * and this class never clears it, so a later open shows the last dictionary passed in.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;
using AldaRix.GameEngine;

/// <summary>
/// 争霸专属奖励
/// </summary>
public class ShenYuanZhengBaAwardUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShenYuanZhengBaAwardUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_AwardUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // If the window is opened while already open, it goes through Close first and then loads
        // its prefab again.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SHENYUANZHENGBAAWARD_PATH);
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

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 要显示的奖励：名次(或档位) -> 物品
    /// </summary>
    public static Dictionary<int, List<GoodsData>> AwardDict;

    /// <summary>
    /// 打开奖励界面显示 awardDict
    /// </summary>
    public static void ShowAwardUI(Dictionary<int, List<GoodsData>> awardDict)
    {
        // AwardDict is set before the instance is looked up, so both paths read the new
        // dictionary: the immediate refresh and the later OnUILoadFinish.
        AwardDict = awardDict;
        ShenYuanZhengBaAwardUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_AwardUI) as ShenYuanZhengBaAwardUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.RefreshAward();
        }
        else
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_AwardUI, true);
        }
    }

    private List<GoodsIcon> m_AwardIcons = new List<GoodsIcon>();

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshAward();
    }

    /// <summary>
    /// 把 AwardDict 的物品放进 Grid
    /// </summary>
    public void RefreshAward()
    {
        // Icons from the previous refresh are released before new ones are added, so repeated
        // refreshes do not pile icons into the grid.
        for (int i = 0; i < m_AwardIcons.Count; i++)
        {
            ReleaseGoodIcons(m_AwardIcons[i]);
        }
        m_AwardIcons.Clear();
        UIGrid grid = GetGrid("Grid");
        // With no Grid or no dictionary, the window is left empty, since its old icons were
        // already dropped above.
        if (grid == null || AwardDict == null)
        {
            return;
        }
        foreach (var kv in AwardDict)
        {
            // Null item lists are skipped. Keys are not displayed; items from every key go into
            // one grid in dictionary enumeration order.
            if (kv.Value == null)
            {
                continue;
            }
            for (int i = 0; i < kv.Value.Count; i++)
            {
                GoodsIcon icon = GetGoodsIcon(kv.Value[i]);
                if (icon != null)
                {
                    icon.SetIconParent(grid.transform);
                    m_AwardIcons.Add(icon);
                }
            }
        }
        // Lays out the newly parented icons in the grid.
        grid.Reposition();
    }
}
