/*
 * Builds one row per entry in the personal boss table, cloned from a template object. Each row is
 * marked open or locked according to its dungeon's open check. The first open row is selected
 * automatically. Selecting a row highlights it and shows its remaining entries for today as
 * "left/total". The enter button reads the same count again and enters the selected boss's dungeon
 * only while entries remain.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 个人Boss: 首领表(GeRenBoss.xml)的每个首领一项(开启的可选, 未开启的灰), 选中的首领今天还能进的次数, 进入它的副本
/// </summary>
public class GeRenBossUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_BossGrid = "BossGrid";
    private const string n_BossItem = "BossItem";
    private const string n_EnterBtn = "EnterBtn";
    private const string n_EnterNum = "EnterNum";

    private TMButton m_CloseBtn;
    private UIGrid m_BossGrid;
    private GameObject m_BossItem;
    private UILabel m_EnterNum;

    /// <summary>
    /// 选中的首领
    /// </summary>
    private GeRenBossItemUI m_ChooseItem;

    public GeRenBossUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GeRenBoss;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An already open window is closed before opening again, so the UI is reloaded from
        // scratch.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_GERENBOSS_PATH);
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
        m_BossGrid = GetGrid(n_BossGrid);
        m_BossItem = GetGameObject(n_BossItem);
        m_EnterNum = GetLabel(n_EnterNum);
        GetTMButton(n_EnterBtn).MouseLeftButtonUp = OnEnterBtnClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The selection is cleared so that the loop below picks the first open boss of this load.
        m_ChooseItem = null;
        ListView<GeRenBossVO> bossList = ConfigVO<GeRenBossVO>.Instance.GetDataList();
        for (int i = 0; i < bossList.Count; i++)
        {
            // Each row is a clone of the m_BossItem template, activated and named after the boss
            // ID.
            GameObject go = NGUITools.AddChild(m_BossGrid.gameObject, m_BossItem);
            go.SetActive(true);
            go.name = bossList[i].ID.ToString();
            GeRenBossItemUI item = go.GetComponent<GeRenBossItemUI>();
            item.data = new GeRenBossData();
            item.data.data = bossList[i];
            item.data.isOpen = FuBenBaseUILogic.CheckGeRenBossOpen(FuBenVO.GetFuBenVOById(bossList[i].FuBenID));
            item.data.bossData = ConfigVO<MonsterVO>.Instance.GetData(bossList[i].BossID);
            item.InitBossData(OnChooseBoss);
            // Only the first open boss is auto-selected. If every boss is locked, m_ChooseItem
            // stays null and the enter button does nothing.
            if (null == m_ChooseItem && item.data.isOpen)
            {
                OnChooseBoss(item, true);
            }
        }
        m_BossGrid.Reposition();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 选一个首领: 未开启的提示等级不够
    /// </summary>
    private void OnChooseBoss(GeRenBossItemUI item, bool isOpen)
    {
        // A locked row only shows a hint, so the previous selection and its count stay as they
        // were.
        if (!isOpen)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA5268"));
            return;
        }
        // Every row is updated, so only the clicked one is in the chosen state and any earlier
        // highlight is cleared.
        for (int i = 0; i < m_BossGrid.transform.childCount; i++)
        {
            GeRenBossItemUI other = m_BossGrid.transform.GetChild(i).GetComponent<GeRenBossItemUI>();
            other.ChooseCopyState(other == item);
        }
        m_ChooseItem = item;
        FuBenVO fuben = FuBenVO.GetFuBenVOById(item.data.data.FuBenID);
        // The display is remaining/total: with EnterNumber 3 and one entry used, it reads "2/3".
        m_EnterNum.text = string.Format("{0}/{1}", fuben.EnterNumber - FuBenBaseUILogic.GetEnterTime(fuben.ID), fuben.EnterNumber);
    }

    /// <summary>
    /// 进入选中首领的副本; 今天的次数用完时提示
    /// </summary>
    private void OnEnterBtnClick(GameObject go)
    {
        if (null == m_ChooseItem)
        {
            return;
        }
        FuBenVO fuben = FuBenVO.GetFuBenVOById(m_ChooseItem.data.data.FuBenID);
        // Using <= 0 also blocks entry when the used count exceeds EnterNumber.
        if (fuben.EnterNumber - FuBenBaseUILogic.GetEnterTime(fuben.ID) <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG5443"));
            return;
        }
        GameInstance.Game.SpriteEnterFuBen(fuben.ID);
    }

    /// <summary>
    /// 购买挑战次数成功
    /// </summary>
    public void BuyBack()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
}
