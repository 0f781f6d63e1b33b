using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟任务分享
/// </summary>
public class ZhanMengFenXiangTaskUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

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
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitPanelData();
    }
}
