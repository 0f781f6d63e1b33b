using Server.Data;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 新服狂欢
/// </summary>
public class XinFuKuangHuanLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public XinFuKuangHuanLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_SevenDayActivity;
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
        LoadUIByPath(UIConst.UI_XINFUKUANGHUAN_PATH);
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
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 七日活动的数据：活动类型 -> 各项
    /// </summary>
    public Dictionary<int, List<SevenDaysActivityData2Client>> ActivityData = new Dictionary<int, List<SevenDaysActivityData2Client>>();

    /// <summary>
    /// 任务数奖励
    /// </summary>
    public SevenTaskData TaskData;

    /// <summary>
    /// 已领的任务数奖励(序号)
    /// </summary>
    public HashSet<int> FetchedAwardItems = new HashSet<int>();

    /// <summary>
    /// 七日活动数据
    /// </summary>
    public void NotifyServerInitData(Dictionary<int, List<SevenDaysActivityData2Client>> data)
    {
        ActivityData = data ?? new Dictionary<int, List<SevenDaysActivityData2Client>>();
    }

    /// <summary>
    /// 领奖或购买的结果
    /// </summary>
    public void NotifyServerResult(int taskIndex, int needCount, int discount, int result, int groupId, int isBuy, int index)
    {
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }

    /// <summary>
    /// 任务数奖励数据
    /// </summary>
    public void RefreshAward(SevenTaskData data)
    {
        TaskData = data;
    }

    /// <summary>
    /// 第 index 个任务数奖励已领
    /// </summary>
    public void RefreshAwardItem(int index)
    {
        FetchedAwardItems.Add(index);
        GameObject red = GetGameObject("AwardRedPoint" + index);
        if (red != null)
        {
            red.SetActive(false);
        }
    }
}
