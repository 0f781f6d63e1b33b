/*
 * A chapter completion window that points the static Instance at itself while it is open.
 * InitChapter must be called after Open to fill in the chapter name and the title of the chapter's
 * starting task.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 章节完成
/// </summary>
public class ChapterFinishUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static ChapterFinishUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ChapterFinishUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ChapterFinish;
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
        // Instance is set after base.Open and cleared in Close before base.Close, so outside code
        // sees null whenever the window is shut.
        Instance = this;
        LoadUIByPath(UIConst.UI_CHAPTERFINISH_PATH);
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 刚完成的章节
    /// </summary>
    public TaskZhangJieVO m_ZhangJieVO;

    /// <summary>
    /// 完成的章节和下一章的第一个任务
    /// </summary>
    public void InitChapter(TaskZhangJieVO vo)
    {
        m_ZhangJieVO = vo;
        GetLabel("Name_Lbl").text = vo.Name;
        // The label shows the title looked up for vo.BeginTaskID, not one of the finished
        // chapter's own tasks.
        GetLabel("Task_Lbl").text = TaskVOLogic.GetTaskTitleByID(vo.BeginTaskID);
    }
}
