/*
 * A full-screen side-quest window whose rows already exist in the prefab, named TaskGrid/Task
 * followed by the task ID. ShowZhiXianTaskUI hides every row and shows only the rows for tasks
 * still in TaskManager.ZhiXianTaskDataList. It runs when loading finishes and can be called again
 * after the list changes. Each row's button sends GetZhiXianTaskAward with that task's ID.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 支线任务
/// </summary>
public class ZhiXianTaskUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ZhiXianTaskUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ZhiXianTaskUI;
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
        LoadUIByPath(UIConst.UI_ZHIXIANTASK_PATH);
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
    /// 按支线任务列表刷新(领奖后任务已从列表去掉)
    /// </summary>
    public void ShowZhiXianTaskUI()
    {
        int count = TaskManager.ZhiXianTaskDataList != null ? TaskManager.ZhiXianTaskDataList.Count : 0;
        UILabel lbl = GetLabel("TaskCount_Lbl");
        if (lbl != null)
        {
            lbl.text = count.ToString();
        }
        GameObject empty = GetGameObject("EmptyObj");
        if (empty != null)
        {
            empty.SetActive(count == 0);
        }
        // 每个支线任务一行: 名字, 进度; 完成的可以领奖 (领过的已从列表去掉, 它的行藏起来)
        Transform grid = GetGameObject("TaskGrid").transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < count; i++)
        {
            ZhiXianTaskData data = TaskManager.ZhiXianTaskDataList[i];
            ZhiXianVO vo = ZhiXianVO.GetData(data.TaskId);
            if (null == vo)
            {
                // A task with no ZhiXianVO row is skipped, because there is no row name to show it
                // under.
                continue;
            }
            // The prefab needs a row for every configured task ID; for example, ID 12 uses
            // TaskGrid/Task12.
            string row = "TaskGrid/Task" + vo.ID;
            GetGameObject(row).SetActive(true);
            GetLabel(row + "/Name").text = vo.TaskName;
            // Shows the current value against the target, for example "3/5".
            GetLabel(row + "/Progress").text = string.Format("{0}/{1}", data.Value, vo.NeedValue);
            // The ID is copied into a local so the button's lambda holds only this row's int.
            int taskID = vo.ID;
            GetTMButton(row + "/BtnGet").MouseLeftButtonUp = (GameObject go) => GameInstance.Game.GetZhiXianTaskAward(taskID);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowZhiXianTaskUI();
    }
}
