/*
 * Full-screen fight team arena window with a sign-up button that toggles matchmaking. The matching
 * state lives in static fields, so SignMatch and UnSignMatch work without the window.
 * StartMatchTime also stays set after the window closes.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 战盟竞技场
/// </summary>
public class FightTeamArenaUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FightTeamArenaUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamArenaUI;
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
        // Instance is set on every Open and cleared on every Close, whichever instance is closing.
        Instance = this;
        LoadUIByPath(UIConst.UI_FIGHTTEAMARENA_PATH);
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
        TMButton signBtn = GetTMButton("SignBtn");
        if (signBtn != null)
        {
            signBtn.MouseLeftButtonUp = (go) =>
            {
                if (StartMatchTime > 0)
                {
                    UnSignMatch();
                }
                else
                {
                    SignMatch();
                }
            };
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 打开中的战队竞技场界面
    /// </summary>
    public static FightTeamArenaUILogic Instance;

    /// <summary>
    /// 开始匹配的时间 (毫秒), 没有匹配时为 0
    /// </summary>
    public static long StartMatchTime = 0;

    // 战盟竞技场报名与取消报名 (LEAGUEARENA_SINGUP / UNSINGUP)
    private const int CMD_LEAGUEARENA_SINGUP = 1990;
    private const int CMD_LEAGUEARENA_UNSINGUP = 2004;

    /// <summary>
    /// 报名匹配
    /// </summary>
    public static void SignMatch()
    {
        // The start time is recorded locally before sending, not taken from a server reply, so the
        // button treats matching as started at once.
        StartMatchTime = Global.GetCorrectLocalTime();
        // The only payload is the role id, for example "1001".
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_LEAGUEARENA_SINGUP);
    }

    /// <summary>
    /// 取消匹配
    /// </summary>
    public static void UnSignMatch()
    {
        // Resetting to 0 is what makes the next button press sign up again.
        StartMatchTime = 0;
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_LEAGUEARENA_UNSINGUP);
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }
}
