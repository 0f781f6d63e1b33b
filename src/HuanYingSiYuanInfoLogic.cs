/*
 * Info panel for the HuanYingSiYuan battle. Open loads the prefab and asks HuanYingSiYuanManager
 * for battle info. The setters below store each reply and write it into labels found by name, and
 * the close button just closes the window.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 幻影寺院信息
/// </summary>
public class HuanYingSiYuanInfoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HuanYingSiYuanInfoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Closing first means a second Open reloads the prefab and sends the battle-info request
        // again.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_HUANYINGSIYUANINFO_PATH);
        OpenForm();
        HuanYingSiYuanManager.RequestBattleInfo();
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

    public BattleStates m_State;
    public int m_StateParam;
    public HYSYCopyBattleInfo m_BattleInfo;
    public HYSYSelfBattleInfo m_SelfInfo;

    public void SceneInit(BattleStates state, int param)
    {
        m_State = state;
        m_StateParam = param;
        // The label shows the state's numeric enum value, not a name; param is only stored.
        GetLabel("StateLb").text = ((int)state).ToString();
    }

    /// <summary>
    /// 双方的积分
    /// </summary>
    public void SetData(HYSYCopyBattleInfo info)
    {
        m_BattleInfo = info;
        GetLabel("BlueScoreLb").text = info.nBlueScore.ToString();
        GetLabel("RedScoreLb").text = info.nRedScore.ToString();
    }

    /// <summary>
    /// 自己的积分和杀敌数
    /// </summary>
    public void SetSelfData(HYSYSelfBattleInfo info)
    {
        m_SelfInfo = info;
        GetLabel("MyScoreLb").text = info.nScore.ToString();
        GetLabel("KillLb").text = info.nKillNum.ToString();
    }

    /// <summary>
    /// 信息面板 (点任务栏时收起)
    /// </summary>
    public void SetInfoPanelVisible(bool visible)
    {
        // aTmUIPanel is null until the prefab has loaded, so a call before then does nothing;
        // after that, the whole panel object is shown or hidden.
        if (aTmUIPanel != null)
        {
            aTmUIPanel.gameObject.SetActive(visible);
        }
    }
}
