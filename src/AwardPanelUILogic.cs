/*
 * Shows a message-box-level reward popup. Open loads the panel and InitializeComponent binds its
 * controls. ShowFenHongPanel then adds one goods icon to the grid and sets the action that the
 * claim button runs. Instance points at the panel only from a finished load until Close.
 */
using Server.Data;
using System;
using UnityEngine;

public class AwardPanelUILogic : AldaRix.UIEngine.TMUIBase
{
    /// <summary>
    /// Set in OnUILoadFinish and cleared in Close, so other code can reach the open panel through
    /// it and sees null otherwise.
    /// </summary>
    public static AwardPanelUILogic Instance;

    protected const string n_LingQu = "LingQu";//领取
    protected const string n_CanNotLabel = "CanNotLabel";//文字提示
    protected const string n_CanNot = "CanNot";//砖石直接领取

    protected const string n_CloseBak = "CloseBak";//砖石详情面板背景
    protected const string n_AwardGrid = "AwardGrid";//砖石详情面板

    protected TMButton m_LingQu;
    protected UILabel m_CanNotLabel;
    protected GameObject m_CanNot;
    protected GameObject m_CloseBak;
    protected UITable m_AwardGrid;//砖石详情面板

    public Action LingQuAction;

    /// <summary>
    /// Runs whatever action was last assigned, then closes the panel even when no action is set.
    /// </summary>
    void OnLingQuClick(GameObject go)
    {
        if (LingQuAction != null)
            LingQuAction();

        Close();
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // Reopening closes the live panel first, which also clears Instance before the new load.
        if (isOpen()) Close();
        base.Open();
        LoadUIByPath(UIConst.UI_AwardUIPanel_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_LingQu = GetTMButton(n_LingQu); ;
        m_CanNotLabel = GetLabel(n_CanNotLabel);
        m_CanNot = GetGameObject(n_CanNot);
        m_AwardGrid = GetTable(n_AwardGrid);
        m_CloseBak = GetGameObject(n_CloseBak);

        m_LingQu.MouseLeftButtonUp = OnLingQuClick;
        UIEventListener.Get(m_CloseBak).onClick = (obj) => { Close(); };
    }
    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_AwardPanelUI;
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {
        Instance = this;
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    public void ShowFenHongPanel(int num)
    {
        GoodsData data = new GoodsData();
        data.GoodsID = 7003;
        data.GCount = num;
        GoodsIcon icon = GetGoodsIcon(null);
        icon.goodsData = data;
        icon.SetPartent(m_AwardGrid.transform);
        m_AwardGrid.Reposition();

        // Replaces any earlier action rather than adding to it; the request sends the current role
        // ID as text.
        LingQuAction = new Action(() =>
        {
            SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_BANGHUI_JIJINFENHONG_TAKE, AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID.ToString());
        });
    }
}
