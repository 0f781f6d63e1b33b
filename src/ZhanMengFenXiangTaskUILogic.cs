/*
 * Lists the alliance daily tasks that members have shared, taken from
 * TaskManager.ZhanMengTaskList. The player can claim one share (command 1437) or clear the shares
 * (1438). Once loading finishes, the task template is hidden and InitPanelData clones it once for
 * each share into the grid. InitPanelData can be called again to rebuild the list after it
 * changes. The window only sends requests and never changes the shared list itself.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 战盟任务分享: 成员分享的战盟日常任务 (TaskManager.ZhanMengTaskList: 任务, 分享的人), 领取一个 (1437); 清除分享 (1438)
/// </summary>
public class ZhanMengFenXiangTaskUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_TaskGrid = "TaskGrid";
    private const string n_TaskItem = "TaskItem";
    private const string n_Title_Lbl = "Title_Lbl";
    private const string n_Role_Lbl = "Role_Lbl";
    private const string n_LingQuBtn = "LingQuBtn";
    private const string n_ClearBtn = "ClearBtn";

    /// <summary>
    /// A claim sends "roleID:shareID"; a clear sends only the role ID.
    /// </summary>
    private const int CMD_ZHANMENGTASK_LINGQU = 1437;
    private const int CMD_ZHANMENGTASK_CLEAR = 1438;

    private TMButton m_CloseBtn;

    public ZhanMengFenXiangTaskUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FenXiangZMTask;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ZHANMENGFENXIANGTASK_PATH);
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
        GetTMButton(n_ClearBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_ZHANMENGTASK_CLEAR);
        };
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 按战盟分享任务列表刷新
    /// </summary>
    public void InitPanelData()
    {
        int count = TaskManager.ZhanMengTaskList != null ? TaskManager.ZhanMengTaskList.Count : 0;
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
        GameObject grid = GetGameObject(n_TaskGrid);
        // Old rows are removed before cloning, so repeated refreshes do not duplicate entries.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < count; i++)
        {
            BangHuiDailyTaskShareData share = TaskManager.ZhanMengTaskList[i];
            // A share whose task has no TaskVO row still gets a row, with an empty title.
            TaskVO vo = ConfigVO<TaskVO>.Instance.GetData(share.TaskID);
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_TaskItem));
            go.name = share.ShareID.ToString();
            go.SetActive(true);
            GetLabel(n_Title_Lbl, go).text = null != vo ? vo.Title : string.Empty;
            GetLabel(n_Role_Lbl, go).text = share.RoleName;
            GetTMButton(n_LingQuBtn, go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                // share is declared inside the loop, so each button's delegate captures its own
                // share. With role 1001 and ShareID 42, the payload is "1001:42".
                GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, share.ShareID), CMD_ZHANMENGTASK_LINGQU);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The template is hidden before the first refresh so it does not show next to its clones;
        // each clone activates itself.
        GetGameObject(n_TaskItem).SetActive(false);
        InitPanelData();
    }
}
