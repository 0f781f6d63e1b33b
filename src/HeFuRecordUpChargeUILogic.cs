/*
 * Cumulative-charge window. It overrides the prefab path, the two activity types and AddRows of
 * the shared HeFuRecordUpBaseUILogic, adding one row for each ChargeLocalDic entry.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 合服活动-累计充值: the tiers of MergeAccumulatedCharge.xml
/// </summary>
public class HeFuRecordUpChargeUILogic : HeFuRecordUpBaseUILogic
{
    public HeFuRecordUpChargeUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCharge;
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
        LoadUIByPath(UIConst.UI_HEFURECORDUPCHARGE_PATH);
        OpenForm();
    }

    protected override HeFuHuoDongType GetHeFuHuoDongType()
    {
        return HeFuHuoDongType.TotalCharge;
    }

    protected override HeFuActivitiesType GetActivitiesType()
    {
        return HeFuActivitiesType.ETotalCharge;
    }

    protected override void AddRows()
    {
        foreach (var kv in HeFuRecordUpManager.Instance.ChargeLocalDic)
        {
            // Each tier passes its key, its MinZuanShi value as the threshold, and its Goods as
            // the reward.
            AddRow(kv.Key, kv.Value.MinZuanShi, kv.Value.Goods);
        }
    }
}
