/*
 * Full-screen goddess window. After its prefab loads, it wires the praise button and requests the
 * bless state. HandleBlessFlush and HandleGoddessParise receive the replies, store them, and fill
 * the score, times and rank labels. The praise reply reuses the daily limit kept from the last
 * bless refresh.
 */
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 女神
/// </summary>
public class NvShenUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NvShenUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NvShen;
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
        LoadUIByPath(UIConst.UI_NVSHEN_PATH);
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
        // PraiseBtn is used without a null check, so the prefab must contain it.
        GetTMButton("PraiseBtn").MouseLeftButtonUp = OnPraiseBtnClick;
        // 女神的祝福: 积分和今天的赞美次数 (回复 CMD_SPR_GODDESS_BLESS_FLUSH)
        GameInstance.Game.SpriteGoddessBlessFlush();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 赞美女神(回复 CMD_SPR_GODDESS_PRAISE)
    /// </summary>
    private void OnPraiseBtnClick(GameObject go)
    {
        GameInstance.Game.SpriteGoddessPraise();
    }

    /// <summary>
    /// 女神祝福的刷新 (服务器字段原样: 积分, 今天赞美了的次数, 一天能赞美的次数)
    /// </summary>
    public string[] m_BlessFields;

    /// <summary>
    /// 赞美女神的结果: 排名, 积分, 今天的次数, 排行是否为空, 赞美的时间
    /// </summary>
    public int m_PariseRank;
    public int m_PariseScore;
    public int m_PariseTimes;
    public bool m_IsRankEmpty;
    public long m_PariseTicks;

    public void HandleBlessFlush(string[] fields)
    {
        m_BlessFields = fields;
        // fields needs at least three entries. The score comes first; then times used and the
        // daily limit are shown together, for example "3/10".
        GetLabel("Score_Lbl").text = fields[0];
        GetLabel("Times_Lbl").text = fields[1] + "/" + fields[2];
    }

    public void HandleGoddessParise(int rank, int score, int times, bool isEmpty, long ticks)
    {
        m_PariseRank = rank;
        m_PariseScore = score;
        m_PariseTimes = times;
        m_IsRankEmpty = isEmpty;
        m_PariseTicks = ticks;
        // When the rank list is empty, the rank label is blanked instead of showing a number.
        GetLabel("Rank_Lbl").text = isEmpty ? string.Empty : rank.ToString();
        GetLabel("Score_Lbl").text = score.ToString();
        // The daily limit is known only from an earlier bless refresh. Until one has arrived, the
        // times label keeps its previous text.
        if (m_BlessFields != null)
        {
            GetLabel("Times_Lbl").text = times + "/" + m_BlessFields[2];
        }
    }
}
