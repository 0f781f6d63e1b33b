/*
 * Shows reward tables for the tower activity on two tabs. One tab lists stage-pass rewards and the
 * other lists rank rewards. Selecting a tab through the CurPageType setter sends a request to the
 * server, fills the left list from the local reward table of that type, and sets the headings.
 * When the server's reply comes back, BaBieTaDataManager calls SetData. SetData ignores replies
 * meant for the other tab, looks up the player's own layer or rank in m_RewardListView, shows that
 * row's goods, and updates the claim button. Rows in the scrolling list are filled on demand by
 * InitItem, which SetContent passes to the grid's wrap content as its refresh callback.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System.Collections.Generic;
using UnityEngine;

public class BaBieTaAwardUILogic : TMUIBase
{
    #region 控件名字
    protected const string n_BtnClose = "BtnClose";
    protected const string n_BtnGet = "BtnGet";
    protected const string n_ShowLabel = "ShowLabel";
    protected const string n_TitleLb = "TitleLb";
    protected const string n_NoneLabel = "NoneLabel";
    protected const string n_ContentLb = "ContentLb";
    protected const string n_RightTitleLb = "RightTitleLb";
    protected const string n_RankLb = "RankLb";
    protected const string n_BtnStage = "BtnStage";
    protected const string n_BtnRank = "BtnRank";
    protected const string n_PersonBtn = "PersonBtn";
    protected const string n_Collider = "Collider";
    protected const string n_Item = "Item";
    protected const string n_WorldTiShi = "WorldTiShi";
    protected const string n_FactionTiShi = "FactionTiShi";
    protected const string n_PersonTiShi = "PersonTiShi";
    protected const string n_NoAward = "NoAward";
    protected const string n_HaveAward = "HaveAward";
    protected const string n_BtnGrid = "BtnGrid";
    protected const string n_Grid = "Grid";
    protected const string n_AwardGrid = "AwardGrid";
    protected const string n_rankSp = "rankSp";
    protected const string n_ItemLb = "ItemLb";
    protected const string n_titleSp = "titleSp";
    protected const string n_rankObj = "rankObj";
    protected const string n_ItemGrid = "ItemGrid";
    #endregion

    #region 控件变量
    protected TMButton m_BtnClose;
    protected TMButton m_BtnGet;
    protected UILabel m_ShowLabel;
    protected UILabel m_TitleLb;
    protected UILabel m_NoneLabel;
    protected UILabel m_ContentLb;
    protected UILabel m_RightTitleLb;
    protected UILabel m_RankLb;
    protected UIToggle m_BtnStage;
    protected UIToggle m_BtnRank;
    protected UIToggle m_PersonBtn;
    protected GameObject m_Collider;
    protected GameObject m_Item;
    protected GameObject m_WorldTiShi;
    protected GameObject m_FactionTiShi;
    protected GameObject m_PersonTiShi;
    protected GameObject m_NoAward;
    protected GameObject m_HaveAward;
    protected UIGrid m_BtnGrid;
    protected UIGrid m_Grid;
    protected UIGrid m_AwardGrid;
    protected UISprite m_rankSp;
    protected UILabel m_ItemLb;
    protected GameObject m_titleSp;
    protected GameObject m_rankObj;
    protected UIGrid m_ItemGrid;
    #endregion

    /// <summary>
    /// Pool used by GetItem; rows handed out by GetItem stay in this list and are reused once
    /// deactivated.
    /// </summary>
    private List<GameObject> m_ItemList = new List<GameObject>();
    /// <summary>
    /// Starts as None and goes back to None in Close, so the first tab change after each reopen
    /// always passes the setter's equality check.
    /// </summary>
    private ShowPageType m_CurPageType = ShowPageType.None;
    /// <summary>
    /// Table rows for the current tab; SetData searches this list, so it must hold the rows of the
    /// page a reply belongs to.
    /// </summary>
    ListView<BabietaRewardVO> m_RewardListView = new ListView<BabietaRewardVO>();
    /// <summary>
    /// None means no tab has been picked yet; in that state SetData runs neither lookup branch and
    /// shows the no-award panel.
    /// </summary>
    enum ShowPageType
    {
        None = 0,
        InfoPage = 1,
        RankPage = 2,
    }

    private void OnBtnCloseClick(GameObject go)
    {
        Close();
    }

    private void OnBtnGetClick(GameObject go)
    {
        // Operate GetAward asks the server to grant the reward; the result comes back through
        // RespondAwardUIData and then SetData, which refreshes the button.
        BaBieTaDataManager.RequestAwardData(Global.Data.RoleID, BaBieTaDataManager.BabelTowerAwardOperates.GetAward);
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaBieTaReward;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // An open window is closed first, which also resets the page type so the tab setup runs
        // again.
        if (isOpen())
        {
            Close();
        }

        base.Open();
        LoadUIByPath(UIConst.UI_BABIETA_AWARD_PATH);
        OpenForm();
    }

    public override void Close()
    {
        // Stops coroutines started on the panel before the window closes; the check skips this
        // when the panel does not exist.
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        // Resets the page type before the base close, so the next tab selection after reopening
        // passes the setter's equality check and sends a new request.
        m_CurPageType = ShowPageType.None;
        base.Close();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        #region 获取控件
        m_BtnClose = GetTMButton(n_BtnClose);
        m_BtnGet = GetTMButton(n_BtnGet);
        m_ShowLabel = GetLabel(n_ShowLabel);
        m_TitleLb = GetLabel(n_TitleLb);
        m_NoneLabel = GetLabel(n_NoneLabel);
        m_ContentLb = GetLabel(n_ContentLb);
        m_RightTitleLb = GetLabel(n_RightTitleLb);
        m_RankLb = GetLabel(n_RankLb);
        m_BtnStage = GetToggle(n_BtnStage);
        m_BtnRank = GetToggle(n_BtnRank);
        m_PersonBtn = GetToggle(n_PersonBtn);
        m_Collider = GetGameObject(n_Collider);
        m_Item = GetGameObject(n_Item);
        m_WorldTiShi = GetGameObject(n_WorldTiShi);
        m_FactionTiShi = GetGameObject(n_FactionTiShi);
        m_PersonTiShi = GetGameObject(n_PersonTiShi);
        m_NoAward = GetGameObject(n_NoAward);
        m_HaveAward = GetGameObject(n_HaveAward);
        m_BtnGrid = GetGrid(n_BtnGrid);
        m_Grid = GetGrid(n_Grid);
        m_AwardGrid = GetGrid(n_AwardGrid);
        #endregion
        #region 按钮事件
        m_BtnClose.MouseLeftButtonUp = OnBtnCloseClick;
        m_BtnGet.MouseLeftButtonUp = OnBtnGetClick;
        // The claim button stays hidden until the info tab is chosen; the page setter's last line
        // decides whether it is shown.
        m_BtnGet.gameObject.SetActive(false);
        // onChange fires when the toggle turns on and when it turns off; only the turn-on case
        // switches the page, so the tab being left does not reset it.
        EventDelegate.Add(m_BtnStage.onChange,()=>
        {
            if (m_BtnStage.value)
            {
                CurPageType = ShowPageType.InfoPage;
            }
        });
        EventDelegate.Add(m_BtnRank.onChange,()=> 
        {
            if (m_BtnRank.value)
            {
                CurPageType = ShowPageType.RankPage;
            }
        });
        #endregion
    }

    private ShowPageType CurPageType
    {
        set
        {
            // Picking the page that is already shown does nothing, so a second onChange for the
            // same tab sends no duplicate request.
            if (m_CurPageType == value)
                return;
            m_CurPageType = value;

            switch (m_CurPageType)
            {
                case ShowPageType.InfoPage:
                    {
                        // The request goes out before the local table is read, but the table rows
                        // come from the client's own data and do not depend on the reply; the
                        // reply is matched against m_RewardListView later, in SetData.
                        BaBieTaDataManager.RequestAwardData(Global.Data.RoleID, BaBieTaDataManager.BabelTowerAwardOperates.LookUp);
                        m_RewardListView=BaBieTaDataManager.GetDataListByType(BaBieTaDataManager.BaBieTaAwardVOType.PassStageAward);
                        SetContent(m_RewardListView);
                        m_ContentLb.text = TMLocalization.Get("STR_QUANMENGCHENGYUANDUKE335");
                        m_RightTitleLb.text = TMLocalization.Get("STR_BENCITIAOZHANJILU336");
                        break;
                    }
                case ShowPageType.RankPage:
                    {
                        BaBieTaDataManager.RequestAwardData(Global.Data.RoleID, BaBieTaDataManager.BabelTowerAwardOperates.RankAward);
                        m_RewardListView = BaBieTaDataManager.GetDataListByType(BaBieTaDataManager.BaBieTaAwardVOType.RankAward);
                        SetContent(m_RewardListView);
                        m_ContentLb.text = TMLocalization.Get("STR_ZHANMENGPATAQIANSHI337");
                        m_RightTitleLb.text = TMLocalization.Get("STR_WOFANGZHANMENGPAIMING338");
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Runs for every page change, so the claim button shows only on the info page and is
            // hidden on the rank page.
            m_BtnGet.gameObject.SetActive(m_CurPageType == ShowPageType.InfoPage);
        }
    }

    /// <summary>
    /// Items are pooled: an inactive item is reused before a new copy of the template is made under
    /// the grid, so the list only grows.
    /// </summary>
    private GameObject GetItem()
    {
        // Returns the first deactivated pooled row and turns it back on; only when every row is
        // active is a new copy of m_Item added under m_Grid.
        GameObject go = null;
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (!m_ItemList[i].gameObject.activeSelf)
            {
                m_ItemList[i].gameObject.SetActive(true);
                return m_ItemList[i];
            }
        }
        go = NGUITools.AddChild(m_Grid.gameObject, m_Item);
        m_ItemList.Add(go);
        return go;
    }

    private void InitItem(GameObject go, BabietaRewardVO vo)
    {
        // These member fields are reassigned for each row passed in, so after the call they point
        // at the controls of that row only.
        m_ItemLb = GetLabel(n_ItemLb,go);
        m_ItemGrid = GetGrid(n_ItemGrid, go);
        m_rankObj = GetGameObject(n_rankObj, go);
        m_titleSp = GetGameObject(n_titleSp, go);
        m_rankSp = GetSprite(n_rankSp, go);
        // vo.Type is cast to the manager's enum; a row of any other type, such as PerStageAward,
        // keeps whatever title, rank sprite and label visibility its reused row object last had.
        var type = (BaBieTaDataManager.BaBieTaAwardVOType)vo.Type;
        switch (type)
        {
            case BaBieTaDataManager.BaBieTaAwardVOType.RankAward:
                {
                    // A row covers one place when both bounds are equal or the upper bound is
                    // negative. For one of the top three places, such as param1 = 2, the sprite
                    // "PaiMing2" is shown instead of text.
                    if (vo.param1==vo.param2 || vo.param2<0)
                    {
                        if (vo.param1<=3)
                        {
                            m_titleSp.SetActive(false);
                            m_rankObj.SetActive(true);
                            m_rankSp.spriteName = "PaiMing" + vo.param1;
                        }
                        else
                        {
                            m_rankObj.SetActive(false);
                            m_titleSp.SetActive(true);
                            m_ItemLb.text = string.Format(TMLocalization.Get("STR_DIMING339"), vo.param1);
                        }
                    }
                    else
                    {
                        m_rankObj.SetActive(false);
                        m_titleSp.SetActive(true);
                        // A range row, such as param1 = 4 and param2 = 10, formats both bounds
                        // into the label.
                        m_ItemLb.text = string.Format(TMLocalization.Get("STR_DIMING340"), vo.param1,vo.param2);
                    }
                    break;
                }

            case BaBieTaDataManager.BaBieTaAwardVOType.PassStageAward:
                {
                    // Stage rows always use the text title; only rank rows can show the place
                    // sprite.
                    m_titleSp.SetActive(true);
                    m_rankObj.SetActive(false);
                    if (vo.param1 == vo.param2 || vo.param2 < 0)
                    {
                        m_ItemLb.text = string.Format(TMLocalization.Get("STR_DICENG5456"), vo.param1);
                    }
                    else
                    {
                        m_ItemLb.text = string.Format(TMLocalization.Get("STR_DICENG341"), vo.param1, vo.param2);
                    }
                    break;
                }
        }
        // The goods grid is cleared before it is refilled, because the row object may be reused
        // and still hold icons from an earlier row.
        m_ItemGrid.Clear();
        var itemList = BaBieTaDataManager.GetBaBieTaRewardList(vo);
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GoodsIcon icon = GetGoodsIcon(itemList[i]);
                icon.SetPartent(m_ItemGrid.transform);
                // icon is declared inside the loop body, so each click handler captures its own
                // icon and shows the tip for that icon's goods.
                icon.OnMouseButtonUp = (s) =>
                 {
                     TMTools.ShowTip(icon, AldaRix.GameFramework.Logic.TipTypes.GoodsText,AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts, icon.goodsData);
                 };
            }
            m_ItemGrid.Reposition();
        }
    }

    private void SetContent(ListView<BabietaRewardVO> contentDataList)
    {
        // Expects an XWrapContent component on m_Grid. Rows are filled through RefreshDataDel, so
        // that delegate is set before the data is handed over.
        XWrapContent content = m_Grid.GetComponent<XWrapContent>();
        content.RefreshDataDel = (go, data) => { InitItem(go, data as BabietaRewardVO); };
        content.InitItemData(contentDataList);
    }

    /// <summary>
    /// A null reward shows the no-award panel and leaves the award grid empty. Otherwise the grid
    /// is refilled with the goods from GetBaBieTaRewardList.
    /// </summary>
    private void SetMyAwardInfo(BabietaRewardVO rewardVO)
    {
        // Cleared before either branch, so a missing reward never leaves icons from the previous
        // reply on screen.
        m_AwardGrid.Clear();
        if (rewardVO==null)
        {
            m_NoAward.SetActive(true);
            m_HaveAward.SetActive(false);
            return;
        }
        m_NoAward.SetActive(false);
        m_HaveAward.SetActive(true);
        var itemList = BaBieTaDataManager.GetBaBieTaRewardList(rewardVO);
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GoodsIcon icon = GetGoodsIcon(itemList[i]);
                icon.SetPartent(m_AwardGrid.transform);
                icon.OnMouseButtonUp = (s) =>
                {
                    TMTools.ShowTip(icon, AldaRix.GameFramework.Logic.TipTypes.GoodsText, AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts, icon.goodsData);
                };
            }
            m_AwardGrid.Reposition();
        }
    }

    /// <summary>
    /// Called by BaBieTaDataManager.RespondAwardUIData after a successful award reply. layer is
    /// used on the info page and rank on the rank page. A value of 0 or less shows the common none
    /// text and no reward.
    /// </summary>
    public void SetData(BaBieTaDataManager.BabelTowerAwardOperates operate,int layer, BaBieTaDataManager.BabelTowerAwardState state,int rank)
    {
        // The world hint reflects claimability from every LookUp or GetAward reply, even when the
        // rank tab is showing, and is set before the page filters below.
        if (operate==BaBieTaDataManager.BabelTowerAwardOperates.LookUp || operate==BaBieTaDataManager.BabelTowerAwardOperates.GetAward)
        {
            m_WorldTiShi.SetActive(state== BaBieTaDataManager.BabelTowerAwardState.GetAward);
        }

        // Replies that belong to the other tab are dropped here, so a late reply cannot overwrite
        // the list or panel of the page now shown.
        if (m_CurPageType == ShowPageType.InfoPage && (operate != BaBieTaDataManager.BabelTowerAwardOperates.LookUp && operate != BaBieTaDataManager.BabelTowerAwardOperates.GetAward))
        {
            return;
        }

        if (m_CurPageType == ShowPageType.RankPage && (operate != BaBieTaDataManager.BabelTowerAwardOperates.RankAward))
        {
            return;
        }

        BabietaRewardVO vo = null;

        if (m_CurPageType == ShowPageType.InfoPage)
        {
            if (layer>0)
            {
                // Example with rows (1,1), (2,5) and (6,-1): layer 3 matches (2,5); layer 6
                // matches (6,-1) because its upper bound is negative; layer 7 matches nothing, so
                // the error is logged and vo stays null.
                for (int i = 0; i < m_RewardListView.Count; i++)
                {
                    // The first row whose inclusive range param1..param2 holds the value wins. A
                    // single-place row with a negative param2 matches only param1.
                    if (layer>=m_RewardListView[i].param1 && (layer<=m_RewardListView[i].param2 || (m_RewardListView[i].param2<0 && layer==m_RewardListView[i].param1)))
                    {
                        vo = m_RewardListView[i];
                        break;
                    }
                }
                if (vo == null)
                    MUDebug.LogError("不存在对应层数的奖励信息，层数=" + layer);
                m_RankLb.text = string.Format(TMLocalization.Get("STR_DICENG5456"), layer);
            }
            else
            {
                m_RankLb.text = TMLocalization.Get("STR_Common_None"); ;
            }
        }
        else if (m_CurPageType == ShowPageType.RankPage)
        {
            if (rank>0)
            {
                for (int i = 0; i < m_RewardListView.Count; i++)
                {
                    // Same inclusive-range lookup as on the info page, applied to the rank against
                    // the rank reward rows.
                    if (rank >= m_RewardListView[i].param1 && (rank <= m_RewardListView[i].param2 || (m_RewardListView[i].param2 < 0 && rank == m_RewardListView[i].param1)))
                    {
                        vo = m_RewardListView[i];
                        break;
                    }
                }
                if (vo == null)
                    MUDebug.LogError("不存在对应排名的奖励信息，排名=" + rank);
                m_RankLb.text = string.Format(TMLocalization.Get("STR_DIMING339"),rank);
            }
            else
            {
                m_RankLb.text = TMLocalization.Get("STR_Common_None"); ;
            }
        }
        // Runs for every reply that passes the page filters, including a lookup miss or a value of
        // 0 or less, which both leave vo null and show the no-award panel.
        SetMyAwardInfo(vo);

        // NotAward leaves the button's text and enabled state as the last reply left them; only
        // the other two states change it.
        switch (state)
        {
            case BaBieTaDataManager.BabelTowerAwardState.NotAward:
                {
                    break;
                }
            case BaBieTaDataManager.BabelTowerAwardState.GetAward:
                {
                    m_BtnGet.Label.text = TMLocalization.Get("STR_ONEKEYLINGQU");
                    m_BtnGet.isEnabled = true;
                    break;
                }
            case BaBieTaDataManager.BabelTowerAwardState.HasAward:
                {
                    m_BtnGet.Label.text = TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");
                    m_BtnGet.isEnabled = false;
                    break;
                }
        }
    }
}
