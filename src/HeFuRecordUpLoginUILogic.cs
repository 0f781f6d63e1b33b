/*
 * Cumulative-login window. It overrides the prefab path, the two activity types and AddRows of the
 * shared HeFuRecordUpBaseUILogic, adding one row for each LoginLocalDic entry.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 合服活动-累计登录: the tiers of MergeAccumulatedLogin.xml
/// </summary>
public class HeFuRecordUpLoginUILogic : HeFuRecordUpBaseUILogic
{
    public HeFuRecordUpLoginUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalLogin;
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
        LoadUIByPath(UIConst.UI_HEFURECORDUPLOGIN_PATH);
        OpenForm();
    }

    protected override HeFuHuoDongType GetHeFuHuoDongType()
    {
        return HeFuHuoDongType.TotalLogin;
    }

    protected override HeFuActivitiesType GetActivitiesType()
    {
        return HeFuActivitiesType.ETotalLogin;
    }

    protected override void AddRows()
    {
        foreach (var kv in HeFuRecordUpManager.Instance.LoginLocalDic)
        {
            // Each tier passes its key, its LoginDays value as the threshold, and its Goods as the
            // reward.
            AddRow(kv.Key, kv.Value.LoginDays, kv.Value.Goods);
        }
    }
}
