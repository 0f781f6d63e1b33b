/*
 * A small top-level popup that loads its prefab on Open and closes from its close button. The
 * static RespondShareWXBox handles the server's share result, hinting success or failure and
 * closing the popup if it is open.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 道具福袋
/// </summary>
public class ShareBoxUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShareBoxUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShareBoxUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Closing an already open instance first makes a repeated Open reload the prefab instead
        // of keeping the old form.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SHAREBOX_PATH);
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
    /// 14997 分享福袋到微信的结果 "结果"：成功时提示并关掉福袋界面
    /// </summary>
    public static void RespondShareWXBox(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // Any negative result is a failure: the failure text is shown with the code appended, e.g.
        // a result of -3 shows the failure string followed by -3, and the popup stays open.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        ShareBoxUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShareBoxUI) as ShareBoxUILogic;
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
    }
}
