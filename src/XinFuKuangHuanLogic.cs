/*
 * Shows the new-server carnival goals. Once the prefab loads, the window shows the activity time,
 * hides the row template and asks the server for the seven-day info. NotifyServerInitData receives
 * the reply, flattens the per-type lists, sorts them and rebuilds one row per goal from the
 * template. A claim button sends the award command, and NotifyServerResult shows the outcome and
 * requests the info again so the rows rebuild with new states. TaskData and FetchedAwardItems are
 * only stored here, apart from hiding red dots.
 */
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 新服狂欢: 活动的时间, 各目标 (XinFuKuangHuanGoal.xml) 的进度和奖励, 可领的在前; 达到的领取 (1681)
/// </summary>
public class XinFuKuangHuanLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Time_Lbl = "Time_Lbl";
    private const string n_GoalGrid = "GoalGrid";
    private const string n_GoalItem = "GoalItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Progress_Lbl = "Progress_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_BtnGet = "BtnGet";
    /// <summary>
    /// Name of the finished marker inside each goal row.
    /// </summary>
    private const string n_Done = "yiwancheng";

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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The start and end strings are joined as stored, with no date formatting here.
        GetLabel(n_Time_Lbl).text = Global.Data.xinfuKuangHuanStartTime + " - " + Global.Data.xinfuKuangHuanEndTime;
        // The template stays hidden, and visible rows are clones of it made in
        // NotifyServerInitData.
        GetGameObject(n_GoalItem).SetActive(false);
        // The goal list stays empty until the server reply reaches NotifyServerInitData.
        GameInstance.Game.SpriteSevenDaysInfoCmd();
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
        // A null reply becomes an empty map, so the grid is cleared and left with no rows.
        ActivityData = data ?? new Dictionary<int, List<SevenDaysActivityData2Client>>();
        List<XinFuKuangHuanItemData> items = new List<XinFuKuangHuanItemData>();
        Dictionary<int, int> progress = new Dictionary<int, int>();
        foreach (KeyValuePair<int, List<SevenDaysActivityData2Client>> pair in ActivityData)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                XinFuKuangHuanItemData item = new XinFuKuangHuanItemData();
                item.tabId = pair.Key;
                item.itemId = pair.Value[i].ID;
                item.BtnState = pair.Value[i].State;
                // Progress is keyed by item ID alone, so if one ID appears under two activity
                // types the later value wins. The row loop below reads it back by the static
                // goal's ID, which must match an item ID here.
                progress[item.itemId] = pair.Value[i].Param;
                items.Add(item);
            }
        }
        // The order comes from XinFuKuangHuanItemData's own comparison.
        items.Sort();

        GameObject grid = GetGameObject(n_GoalGrid);
        GameObject template = GetGameObject(n_GoalItem);
        // Old rows are removed first, so each reply rebuilds the list instead of adding to it.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < items.Count; i++)
        {
            XinFuKuangHuanGoalVO vo = items[i].GetStaticData();
            // An item with no static goal data gets no row.
            if (vo == null)
            {
                continue;
            }
            // A local declared inside the loop, so each button's closure keeps its own goal ID
            // rather than the last one.
            int id = vo.ID;
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = id.ToString();
            go.SetActive(true);
            GetLabel(n_Name_Lbl, go).text = vo.Name;
            // For example, progress 3 with NeedNum 5 shows "3/5".
            GetLabel(n_Progress_Lbl, go).text = string.Format("{0}/{1}", progress[id], vo.NeedNum);
            GetLabel(n_Award_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(vo.Goods));
            TMButton btnGet = GetTMButton(n_BtnGet, go);
            // State 2 means claimed: the button hides and the done marker shows. State 1 enables
            // the button, and any other state shows it disabled.
            btnGet.gameObject.SetActive(items[i].BtnState != 2);
            btnGet.isEnabled = items[i].BtnState == 1;
            btnGet.MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SpriteSevenDaysAwardCmd(id);
            };
            GetGameObject(n_Done, go).SetActive(items[i].BtnState == 2);
        }
        // Repositioning once, after all rows are added, lays the grid out in sorted order.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 领奖或购买的结果
    /// </summary>
    public void NotifyServerResult(int taskIndex, int needCount, int discount, int result, int groupId, int isBuy, int index)
    {
        // A negative result shows the failure text followed by the raw code and skips the refresh.
        // The other parameters are not read.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        // Requests fresh info so the rows redraw with their new states.
        GameInstance.Game.SpriteSevenDaysInfoCmd();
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
        // The set ignores a repeated index.
        FetchedAwardItems.Add(index);
        // The red dot is found by name, so index 2 looks for AwardRedPoint2. A missing object is
        // skipped.
        GameObject red = GetGameObject("AwardRedPoint" + index);
        if (red != null)
        {
            red.SetActive(false);
        }
    }
}
