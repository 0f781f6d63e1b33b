/*
 * Shows the meditation reward bar. Open registers the bar as the static Instance, loads its
 * prefab, and once loaded fills the reward from the two second counts cached in Global.Data, then
 * asks the server for fresh ones. The claim button sends a request with argument 0. CloseMingXiang
 * lets scene code close whichever bar is open through Instance, which Close clears.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 冥想奖励条
/// </summary>
public class MingXiangAwardBarUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static MingXiangAwardBarUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MingXiangAwardBarUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MingXiangAwardBar;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        // Instance is set before the prefab loads, so CloseMingXiang can reach the bar even while
        // it is still loading.
        Instance = this;
        LoadUIByPath(UIConst.UI_MINGXIANGAWARDBAR_PATH);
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
        GetTMButton("LingQuBtn").MouseLeftButtonUp = OnLingQuBtnClick;
        // The cached times are shown at once, and the server reply is expected to refresh them
        // later.
        SetAwardInfo(Global.Data.MeditateSecs1, Global.Data.MeditateSecs2);
        // 冥想的时间 (回复 GETMEDITATETIMEINFO)
        GameInstance.Game.SpriteGetMeditateTimeInfoCmd();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 领取冥想的收益(一倍)
    /// </summary>
    private void OnLingQuBtnClick(GameObject go)
    {
        GameInstance.Game.SpriteGetMeditateExpCmd(0);
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 离开场景时关闭冥想收益条
    /// </summary>
    public static void CloseMingXiang()
    {
        if (Instance != null && Instance.isOpen())
        {
            Instance.Close();
        }
    }

    /// <summary>
    /// 冥想已得的经验和时间(秒)
    /// </summary>
    public int m_AwardExp;
    public int m_AwardTime;

    /// <summary>
    /// 两段冥想的秒数: 时间为两者之和, 经验按整分钟算 (同离线收益)
    /// </summary>
    public void SetAwardInfo(int secs1, int secs2)
    {
        int bindJinBi;
        long expPerMinute = Global.GetMingXiangExpr(out bindJinBi);
        // Each segment is floored to whole minutes on its own. With secs1 150, secs2 90 and 10 per
        // minute, this gives 2*10 + 1*10 = 30, not the 40 that the combined 240 seconds would
        // give. The long result is cast to int.
        m_AwardExp = (int)((secs1 / 60) * expPerMinute + (secs2 / 60) * expPerMinute);
        m_AwardTime = secs1 + secs2;
        GetLabel("AwardLabel").text = m_AwardExp.ToString();
        GetLabel("TimeLabel").text = Global.GetTimeStrBySecEx(m_AwardTime);
    }
}
