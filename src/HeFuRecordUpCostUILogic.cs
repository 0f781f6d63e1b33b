/*
 * Cumulative-spending window. It overrides the prefab path, the two activity types and AddRows of
 * the shared HeFuRecordUpBaseUILogic, adding one row for each CostLocalDic entry.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 合服活动-累计消费: the tiers of MergeAccumulatedExpenditure.xml
/// </summary>
public class HeFuRecordUpCostUILogic : HeFuRecordUpBaseUILogic
{
    public HeFuRecordUpCostUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCost;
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
            // Reopening closes the open instance first, so the load restarts.
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_HEFURECORDUPCOST_PATH);
        OpenForm();
    }

    protected override HeFuHuoDongType GetHeFuHuoDongType()
    {
        return HeFuHuoDongType.TotalCost;
    }

    protected override HeFuActivitiesType GetActivitiesType()
    {
        return HeFuActivitiesType.ETotalCost;
    }

    protected override void AddRows()
    {
        foreach (var kv in HeFuRecordUpManager.Instance.CostLocalDic)
        {
            // Each tier passes its key, its MinZuanShi value as the threshold, and its Goods as
            // the reward.
            AddRow(kv.Key, kv.Value.MinZuanShi, kv.Value.Goods);
        }
    }
}
