/*
 * Full-screen window that shows the role's LingLi and the LianLing records. Loading the prefab
 * hides the record template, shows LingLi and asks GodHeadLianLingManager for the records. The
 * manager's reply handlers find this window through Instance and call ShowLingLi and ShowRecords
 * while it is open. The exp button only sends the request; the window redraws when the manager
 * handles the reply.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 神格祭坛: 角色的灵力, 炼灵的记录 (15161), 用经验炼灵 (15156)
/// </summary>
public class GodHeadLianLingUILogic : TMUIBase
{
    /// <summary>
    /// Names of child objects looked up in the loaded prefab.
    /// </summary>
    private const string n_CloseBtn = "CloseBtn";
    private const string n_LingLi_Lbl = "LingLi_Lbl";
    private const string n_RecordGrid = "RecordGrid";
    private const string n_RecordItem = "RecordItem";
    private const string n_Record_Lbl = "Record_Lbl";
    private const string n_ExpLianLingBtn = "ExpLianLingBtn";

    private TMButton m_CloseBtn;

    public GodHeadLianLingUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GodHeadLianLing;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An already open window is closed first, so the prefab loads and initializes fresh.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_GODHEADLIANLING_PATH);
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
        GetTMButton(n_ExpLianLingBtn).MouseLeftButtonUp = delegate(GameObject go)
        {
            GodHeadLianLingManager.RequestExpLianLing();
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The template row stays hidden; ShowRecords clones it once per record and activates each
        // clone.
        GetGameObject(n_RecordItem).SetActive(false);
        ShowLingLi();
        // The records arrive later through GodHeadLianLingManager.RespondLianLingRecord, which
        // calls ShowRecords only while this window is open.
        GodHeadLianLingManager.RequestLianLingRecord();
    }

    /// <summary>
    /// 打开的祭坛界面
    /// </summary>
    public static GodHeadLianLingUILogic Instance
    {
        // Returns the registered window object, which may be closed. It is null when nothing of
        // this type is registered, so callers also check isOpen.
        get { return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodHeadLianLing) as GodHeadLianLingUILogic; }
    }

    /// <summary>
    /// 角色的灵力
    /// </summary>
    public void ShowLingLi()
    {
        // Shows roleData.LingLi as last written by the manager's result handling.
        GetLabel(n_LingLi_Lbl).text = Global.Data.roleData.LingLi.ToString();
    }

    /// <summary>
    /// 炼灵的记录, 每条一行
    /// </summary>
    public void ShowRecords()
    {
        GameObject grid = GetGameObject(n_RecordGrid);
        // Old rows are removed first, so repeated calls do not stack duplicate rows.
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < GodHeadLianLingManager.LianLingRecords.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_RecordItem));
            // Rows are named by their index in LianLingRecords.
            go.name = i.ToString();
            go.SetActive(true);
            GetLabel(n_Record_Lbl, go).text = GodHeadLianLingManager.LianLingRecords[i];
        }
        // Lays out the newly added rows.
        grid.GetComponent<UIGrid>().Reposition();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }
}
