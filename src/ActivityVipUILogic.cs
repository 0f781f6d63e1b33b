/*
 * The full-screen VIP altar window. Once its prefab loads, it fills one row per BossJiTan2
 * activity with the name, VIP level and cost, and asks the game to check each altar's map for
 * bosses. The answers arrive later through SetBossNumber, which writes the count into the matching
 * row. A row's go button stores that altar's ID in CurrentID and opens the boss altar window.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// VIP活动
/// </summary>
public class ActivityVipUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ActivityVipUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_VipActivityUIlogic;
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
        LoadUIByPath(UIConst.UI_ACTIVITYVIP_PATH);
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
        CloseByPublicUI(null, false);
    }

    private int m_CurrentID = 0;

    /// <summary>
    /// 当前选中的Boss (activity id)
    /// </summary>
    public int CurrentID
    {
        get { return m_CurrentID; }
        set { m_CurrentID = value; }
    }

    /// <summary>
    /// VIP的首领祭坛 (活动表 BossJiTan2 组的行)
    /// </summary>
    private ListView<ActivityAllVO> m_Altars;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowAltars();
    }

    /// <summary>
    /// 每个祭坛一行: 名字, 要求的VIP等级, 进入的花费; 问它地图上的首领数; 行的按钮选中它, 打开祭坛
    /// </summary>
    private void ShowAltars()
    {
        m_Altars = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.BossJiTan2);
        for (int i = 0; i < m_Altars.Count; i++)
        {
            ActivityAllVO vo = m_Altars[i];
            // Row paths are built from the row's ID. The prefab therefore needs a child
            // AltarGrid/Altar<ID> with Name, NeedVip, NeedGoods, BtnGo and BossNum under it.
            string row = "AltarGrid/Altar" + vo.ID + "/";
            GetLabel(row + "Name").text = vo.ActivityName;
            GetLabel(row + "NeedVip").text = vo.NeedVip.ToString();
            GetLabel(row + "NeedGoods").text = vo.NeedGoods;
            GetTMButton(row + "BtnGo").MouseLeftButtonUp = (GameObject go) =>
            {
                CurrentID = vo.ID;
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BossJiTan, true, false, true, true, null);
            };
            // The first altar becomes the selection only while CurrentID is still 0. A value
            // already set is kept.
            if (0 == CurrentID)
            {
                CurrentID = vo.ID;
            }
            // One boss check is sent per altar. Replies are matched by map code in SetBossNumber,
            // so m_Altars must be filled before they arrive.
            GameInstance.Game.SpriteCheckBoss(vo.HuoDongMap);
        }
    }

    /// <summary>
    /// Boss数量: index bosses alive on the altar's map mapCode.
    /// </summary>
    public void SetBossNumber(int index, int mapCode)
    {
        // Every altar on the given map gets the number. Before ShowAltars has run, m_Altars is
        // null and the call does nothing.
        for (int i = 0; null != m_Altars && i < m_Altars.Count; i++)
        {
            if (m_Altars[i].HuoDongMap == mapCode)
            {
                GetLabel("AltarGrid/Altar" + m_Altars[i].ID + "/BossNum").text = index.ToString();
            }
        }
    }
}
