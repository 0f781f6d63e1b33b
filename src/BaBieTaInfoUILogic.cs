/*
 * Drives the info panel of a tower-style instance: it wires the page toggles, the collapse arrow
 * and the leave button, shows the current and next level's rewards from map config, a damage
 * ranking and a per-second countdown whose text depends on the battle state. InitFubenData sets
 * the waiting or fighting state and its timer, SetDamageData fills the ranking, SceneEnd switches
 * to the pass panel, and SceneInit shows the pass panel directly with a five-second timer.
 * UpdateOneSec counts CurrentTimes down and, once it is zero, runs m_TimeOverCallBack once.
 * SetData fills m_RewardGoods, which both pass-panel paths later read.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using System.Collections.Generic;
using Mellalia.Contract;
using Mellalia.Contract.Data;
using UnityEngine;

public class BaBieTaInfoUILogic : ClimbingTowerInfoBaseLogic
{
    /// <summary>
    /// Child names looked up in OnUILoadFinish to bind the widget fields below; they must match the
    /// prefab's object names.
    /// </summary>
    protected const string n_toggleAward = "toggleAward";
    protected const string n_toggleRank = "toggleRank";
    protected const string n_RankPageObj = "RankPageObj";
    protected const string n_InfoPageObj = "InfoPageObj";
    protected const string n_MyRankLb = "MyRankLb";
    protected const string n_MyDamageLb = "MyDamageLb";
    protected const string n_RankGrid = "RankGrid";
    protected const string n_RankItem = "RankItem";
    protected const string n_ContentObj = "ContentObj";
    protected const string n_WaitFightObj = "WaitFightObj";
    protected const string n_GoodsGrid = "GoodsGrid";
    protected const string n_GoodsGridNext = "GoodsGridNext";

    protected UIToggle m_toggleAward;
    protected UIToggle m_toggleRank;
    protected GameObject m_RankPageObj;
    protected GameObject m_InfoPageObj;
    protected UILabel m_MyRankLb;
    protected UILabel m_MyDamageLb;
    protected UIGrid m_RankGrid;
    /// <summary>
    /// Template row cloned into m_RankGrid by GetRankItem whenever the pool has no inactive row
    /// left.
    /// </summary>
    protected GameObject m_RankItem;
    protected GameObject m_ContentObj;
    protected GameObject m_WaitFightObj;
    protected UIGrid m_GoodsGrid;
    protected UIGrid m_GoodsGridNext; //下一关的奖励
    /// <summary>
    /// Pool of ranking rows. Rows are hidden rather than destroyed, so GetRankItem can hand them
    /// out again.
    /// </summary>
    ListView<BaBieTaInfoRankItem> m_ItemListView = new ListView<BaBieTaInfoRankItem>();
    /// <summary>
    /// Current level's rewards, rebuilt by SetData and read by SceneEnd and SceneInit to fill the
    /// pass panel's award grid.
    /// </summary>
    private List<GoodsData> m_RewardGoods = new List<GoodsData>();

    private enum ShowPageType
    {
        None = 0,
        InfoPage,
        RankPage,
    }

    /// <summary>
    /// Starts at None, so the first toggle that turns on always passes the equality check in
    /// CurPageType and shows its page.
    /// </summary>
    ShowPageType m_CurPageType = ShowPageType.None;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaBieTaInfo;
    }
    public override string GetUIPrefabName()
    {
        return UIConst.UI_BABIETA_INFO_PATH;
    }

    public override int CurrentTowerType()
    {
        // Tower type value reported to the base class for this window.
        return 61;
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        AldaRix.GameEngine.Network.GameInstance.Game.SpriteGetFuBenBeginInfo();
        base.InitializeComponent(bSuccess);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Runs the base first and only then binds the child widgets and adjusts m_TitleLb.
        base.OnUILoadFinish(bSuccess);
        if (m_TitleLb != null)
        {
            m_TitleLb.GetComponent<TextBlock>()._CharMargin = new Vector2(0, 0);
            m_TitleLb.spacingX = 0;
        }
        m_toggleAward = GetToggle(n_toggleAward);
        m_toggleRank = GetToggle(n_toggleRank);
        m_RankPageObj = GetGameObject(n_RankPageObj);
        m_InfoPageObj = GetGameObject(n_InfoPageObj);
        m_MyRankLb = GetLabel(n_MyRankLb);
        m_MyDamageLb = GetLabel(n_MyDamageLb);
        m_RankItem = GetGameObject(n_RankItem);
        m_RankGrid = GetGrid(n_RankGrid);
        m_ContentObj = GetGameObject(n_ContentObj);
        m_WaitFightObj = GetGameObject(n_WaitFightObj);
        m_GoodsGrid = GetGrid(n_GoodsGrid);
        m_GoodsGridNext = GetGrid(n_GoodsGridNext);
        // Each toggle handler acts only when its toggle turns on, so the paired toggle turning off
        // does not switch the page back.
        EventDelegate.Add(m_toggleAward.onChange, () =>
        {
            if (m_toggleAward.value)
            {
                CurPageType = ShowPageType.InfoPage;
            }
        });
        EventDelegate.Add(m_toggleRank.onChange, () =>
        {
            if (m_toggleRank.value)
            {
                CurPageType = ShowPageType.RankPage;
            }
        });
        // The arrow sprite is picked from IsShowInfo before it flips, and the panel and both
        // toggles get the inverse of the old value. BackSprite is set after the flip, so it
        // follows the new value.
        m_CloseButton.MouseLeftButtonUp = (go) =>
        {
            //点击切换按钮状态
            if (IsShowInfo)
            {
                m_CloseButton.SetButtonBackgroundSprite("RenWuJianTou", string.Empty, string.Empty, string.Empty);
            }
            else
            {
                m_CloseButton.SetButtonBackgroundSprite("RenWuXinXi_JianTou", string.Empty, string.Empty, string.Empty);
            }
      
            m_InfoPanel.SetActive(!IsShowInfo);
            m_toggleAward.gameObject.SetActive(!IsShowInfo);
            m_toggleRank.gameObject.SetActive(!IsShowInfo);
            IsShowInfo = !IsShowInfo;
            m_toggleAward.transform.parent.FindChild("BackSprite").gameObject.SetActive(IsShowInfo);
            //重新刷新位置
            m_CloseButton.target.MakePixelPerfect();
        };
        // In the waiting, fighting or ended states a localized confirmation is shown first, and
        // leaving happens only in its callback. In any other state the NPC script runs and the
        // window closes at once. Both paths make the same call.
        m_Btn_Leave.MouseLeftButtonUp = (go) =>
        {
            string text = string.Empty;
            switch (CurrentState)
            {
                case BattleStates.WaitingFight:
                case BattleStates.StartFight:
                    text = TMLocalization.Get("STR_HUODONGWEIJIESHUSHI348");
                    break;
                case BattleStates.EndFight:
                    text = TMLocalization.Get("STR_ZHANDOUWEIJIESHULI349");
                    break;
                default:
                    break;
            }
            if (string.IsNullOrEmpty(text))
            {
                AldaRix.GameEngine.Network.GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                Close();
                return;
            }
            else
            {
                DalbeNo.MessageBox(
                text, (sv) =>
                {
                    AldaRix.GameEngine.Network.GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                    Close();
                }, null, string.Empty, string.Empty, true);
            }
        };

        // Syncs the flag with the panel's state in the prefab, so the first arrow click flips from
        // the real visible state.
        IsShowInfo = m_InfoPanel.activeSelf;
        EnterFuBenHintBagIsFull = false;
    }

    private ShowPageType CurPageType
    {
        set
        {
            // Setting the same page again does nothing. This keeps repeated toggle events from
            // redoing the SetActive calls.
            if (m_CurPageType == value)
            {
                return;
            }

            m_CurPageType = value;
            switch (m_CurPageType)
            {
                case ShowPageType.None:
                    break;
                case ShowPageType.InfoPage:
                    break;
                case ShowPageType.RankPage:
                    break;
                default:
                    break;
            }
            // At most one page is shown: the matching page object goes active and the other goes
            // inactive. None hides both.
            m_RankPageObj.SetActive(m_CurPageType == ShowPageType.RankPage);
            m_InfoPageObj.SetActive(m_CurPageType == ShowPageType.InfoPage);
        }
    }

    public override int MinFuBenId
    {
        get { return BaBieTaDataManager.MinLevelFuBenID; }
    }

    public override int MaxFuBenId
    {
        get { return BaBieTaDataManager.MaxLevelFuBenID; }
    }

    /// <summary>
    /// Returns the first inactive pooled row, turned back on. Otherwise it clones m_RankItem under
    /// the grid and adds the clone to the pool. SetDamageData hides every row before asking for
    /// rows, so pooled rows are reused in order.
    /// </summary>
    private BaBieTaInfoRankItem GetRankItem()
    {
        GameObject item = null;
        int i = 0;
        for (; i < m_ItemListView.Count; i++)
        {
            if (!m_ItemListView[i].gameObject.activeSelf)
            {
                m_ItemListView[i].gameObject.SetActive(true);
                return m_ItemListView[i];
            }
        }

        item = NGUITools.AddChild(m_RankGrid.gameObject, m_RankItem);
        item.SetActive(true);

        BaBieTaInfoRankItem itemLogic = item.GetComponent<BaBieTaInfoRankItem>();
        m_ItemListView.Add(itemLogic);
        return itemLogic;
    }

    /// <summary>
    /// Shortens large values: when val is at least degree it is divided, printed with no decimals
    /// and given replaceStr. Example: 123456 with degree 10000 gives 12.3456, printed as "12" plus
    /// the suffix. 9999 stays "9999".
    /// </summary>
    private string ValueDegreeString(long val, int degree, string replaceStr)
    {
        if (val >= degree)
        {
            return (val / (float)degree).ToString("f0") + replaceStr;
        }
        else
        {
            return val.ToString();
        }
    }


    /// <summary>
    /// While CurrentTimes is positive, each tick takes one second off and redraws the timer. On the
    /// first tick that finds it at zero, the callback runs and is cleared, so it fires once.
    /// Example: SceneInit sets 5, five ticks bring it to 0, and the sixth tick calls
    /// OnEnterPataNext(-1).
    /// </summary>
    protected override void UpdateOneSec()
    {
        if (CurrentTimes > 0)
        {
            CurrentTimes--;
            RefreshTime();
            CheckShowCountDownTOFight(CurrentTimes);
        }
        else if (null != m_TimeOverCallBack)
        {
            m_TimeOverCallBack();
            m_TimeOverCallBack = null;
        }
    }

    private void RefreshTime()
    {
        // The label text depends on the state. Only the waiting state also updates m_ContentLb1.
        // The ended state also writes the next-level line, choosing between two localized texts
        // with _isLastLevel as set by SetData.
        switch (CurrentState)
        {
            case BattleStates.WaitingFight:
                m_LblTimeTic.text = m_LblState.text + "[7ae47a]" + UIHelper.FormatSecs1(CurrentTimes);
                m_ContentLb1.text = UIHelper.FormatSecs1(CurrentTimes);
                break;
            case BattleStates.StartFight:
                m_LblTimeTic.text = m_LblState.text + "[7ae47a]" + UIHelper.FormatSecs1(CurrentTimes);
                break;
            case BattleStates.EndFight:
                m_LableJinRuValue.text = "[8dacc8]" + (!_isLastLevel ? TMLocalization.Get("STR_JINRUXIACENGSHIJIAN115") : TMLocalization.Get("STR_YITONGGUANZIDONGTUI5509")) + "[-]" + UIHelper.FormatSecs(CurrentTimes);
                m_LblTimeTic.text = m_LblState.text + "[7ae47a]" + UIHelper.FormatSecs1(CurrentTimes);
                break;
            default:
                break;
        }
    }

    public override void SceneEnd(FuBenTongGuanData fuBenPassData)
    {
        // Awarded exp and contribution are shown as hints only when positive.
        m_FubenID = fuBenPassData.FuBenID;
        if (fuBenPassData.AwardExp > 0)
        {
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JINGYAN4432"), "+", fuBenPassData.AwardExp));
        }
        if (fuBenPassData.AwardBangGong > 0)
        {
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_ZHANMENGGONGXIAN307"), "+", fuBenPassData.AwardBangGong));
        }

        // CurrentTimes is left as it is, so the move to the next level fires when the running
        // countdown reaches zero.
        CurrentState = BattleStates.EndFight;
        m_TimeOverCallBack = () => { OnEnterPataNext(-1); };
        m_LableTimeValue.text = Global.GetTimeStrBySecEx(fuBenPassData.UsedSecs);

        m_InfoPanel.SetActive(false);
        m_PassPanel.SetActive(true);

        // Fills the pass panel's award grid at 0.7 scale from the rewards built by SetData,
        // skipping any entry whose goods id is the TongQian currency id.
        if (m_RewardGoods != null && m_RewardGoods.Count > 0)
        {
            m_GridAward.gameObject.SetActive(true);
            m_GridAward.Clear();
            int goldId = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.TongQian);
            for (int i = 0; i < m_RewardGoods.Count; i++)
            {
                if (m_RewardGoods[i].GoodsID == goldId)
                {
                    continue;
                }

                GoodsIcon icon = GetGoodsIcon();
                icon.goodsData = m_RewardGoods[i];
                icon.SetIconParent(m_GridAward.transform);

                icon.transform.localScale = 0.7f * Vector3.one;
            }
            m_GridAward.Reposition();
        }
        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN301");

        m_Lbl_AwardExp.gameObject.SetActive(false);
        m_Lbl_AwardMoney.gameObject.SetActive(false);
    }

    /// <summary>
    /// A null argument changes nothing. The two header labels are always rewritten. Rows are
    /// rebuilt only when DamageList is present; otherwise the existing rows stay as they were, and
    /// the grid is repositioned either way.
    /// </summary>
    public void SetDamageData(MyDamageData damageData)
    {
        if (damageData == null)
        {
            return;
        }

        m_MyRankLb.text = TMLocalization.Get("STR_WODEPAIXING350") + damageData.Rank.ToString();
        m_MyDamageLb.text = TMLocalization.Get("STR_SHUCHU351") + ValueDegreeString(damageData.DamageValue, 10000, TMLocalization.Get("STR_WAN2313"));

        if (damageData.DamageList != null)
        {
            // Hides every pooled row first, so rows left over from a longer previous list do not
            // stay visible.
            for (int index = 0; index < m_ItemListView.Count; index++)
            {
                m_ItemListView[index].gameObject.SetActive(false);
            }
            for (int i = 0; i < damageData.DamageList.Count; i++)
            {
                if (damageData.DamageList[i] == null)
                {
                    continue;
                }

                // The rank comes from the list position, and null entries still use up a position.
                // With a null at index 1, the entry at index 2 is shown as rank 3.
                int curentRank = i + 1;
                BaBieTaInfoRankItem item = GetRankItem();
                // Ranks 1 to 3 show a sprite whose name ends in the rank number. Later ranks hide
                // the sprite and show the number as text.
                if (curentRank < 4)
                {
                    item.rankLb.gameObject.SetActive(false);
                    item.rankSp.gameObject.SetActive(true);
                    item.rankSp.spriteName = "PaiMing_0" + curentRank;
                    item.rankSp.MakePixelPerfect();
                }
                else
                {
                    item.rankSp.gameObject.SetActive(false);
                    item.rankLb.gameObject.SetActive(true);
                    item.rankLb.text = curentRank.ToString() + string.Empty;
                }
                item.nameLb.text = damageData.DamageList[i].RoleName;
                item.damageLb.text = ValueDegreeString(damageData.DamageList[i].DamageValue, 10000, TMLocalization.Get("STR_WAN2313"));
            }
        }
        m_RankGrid.Reposition();
    }

    /// <summary>
    /// The title comes from fubenID, but the rewards and the next-level data come from the config
    /// of the player's current map code. m_RewardGoods and m_GoodsGrid are cleared first, so
    /// repeated calls do not add up.
    /// </summary>
    private void SetData(int fubenID)
    {
        m_FubenID = fubenID;
        SetInfoTitle(SettingMapVOLogic.GetMapNameByCode(fubenID));
        FubenMapVO fubenMapVO = ConfigVO<FubenMapVO>.Instance.GetData(Global.Data.roleData.MapCode);

        m_RewardGoods.Clear();
        m_GoodsGrid.Clear();

        // Each currency reward is added only when its configured amount is positive. Parsed goods
        // follow, so the order is currencies, then config goods.
        if (fubenMapVO.Moneyaward > 0)
        {
            GoodsData goldMoney = new GoodsData() {GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.TongQian), GCount = fubenMapVO.Moneyaward };
            m_RewardGoods.Add(goldMoney);
        }
        if (fubenMapVO.ZhanGongaward > 0)
        {
            GoodsData zhangong = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.ZhanGong), GCount = fubenMapVO.ZhanGongaward };
            m_RewardGoods.Add(zhangong);
        }
        if (fubenMapVO.Lingwen > 0)
        {
            GoodsData lingwen = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.PowderOfOrnament), GCount = fubenMapVO.Lingwen };
            m_RewardGoods.Add(lingwen);
        }
        if (!string.IsNullOrEmpty(fubenMapVO.GoodsIDs))
        {
            List<GoodsData> tempList = UIHelper.ParseRewardGoodsList(fubenMapVO.GoodsIDs, 0, int.MaxValue);
            if (tempList != null)
            {
                for (int i = 0; i < tempList.Count; i++)
                {
                    m_RewardGoods.Add(tempList[i]);
                }
            }
        }
        // First-clear gold and exp are clamped to zero so negative config values never reach the
        // base fields.
        AwardJinBi = Mathf.Max(0, fubenMapVO.FirstGold);
        AwardJingYan = Mathf.Max(0, fubenMapVO.FirstExp);

        for (int i = 0; i < m_RewardGoods.Count; i++)
        {
            GoodsIcon icon = GetGoodsIcon();
            icon.goodsData = m_RewardGoods[i];
            icon.SetIconParent(m_GoodsGrid.transform);
        }
        m_GoodsGrid.Reposition();


        int curFubenID = AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode;
        int curStep = BaBieTaDataManager.GetStepByFuBenID(curFubenID);
        int nextStep = curStep + 1;
        int minStep = BaBieTaDataManager.GetStepByFuBenID(BaBieTaDataManager.MinLevelFuBenID);
        int maxStep = BaBieTaDataManager.GetStepByFuBenID(BaBieTaDataManager.MaxLevelFuBenID);

        // True when the current map id is at or above the highest level's id. RefreshTime uses it
        // to choose the ended-state text.
        _isLastLevel = curFubenID >= BaBieTaDataManager.MaxLevelFuBenID;

        // The next-level block is shown only when the next step lies within the configured step
        // range. Example: with steps 1 to 10, step 3 previews step 4, while step 10 gives 11 and
        // takes the else branch.
        if (nextStep >= minStep && nextStep <= maxStep)
        {
            m_NextTarget.SetActive(true);
            m_Lbl_InfoNext.text = string.Format(TMLocalization.Get("STR_TONGGUANCENGKEHUODE5508"), nextStep);

            // The next level's config is read from the map id one above the current one, and its
            // rewards are built with the same rules as the current ones.
            FubenMapVO nextFubenMapVO = ConfigVO<FubenMapVO>.Instance.GetData(curFubenID + 1);
            List<GoodsData> nextFubenAward = new List<GoodsData>();
            m_GoodsGridNext.Clear();

            if (nextFubenMapVO.Moneyaward > 0)
            {
                GoodsData goldMoney = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.TongQian), GCount = nextFubenMapVO.Moneyaward };
                nextFubenAward.Add(goldMoney);
            }
            if (nextFubenMapVO.ZhanGongaward > 0)
            {
                GoodsData zhangong = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.ZhanGong), GCount = nextFubenMapVO.ZhanGongaward };
                nextFubenAward.Add(zhangong);
            }
            if (nextFubenMapVO.Lingwen > 0)
            {
                GoodsData lingwen = new GoodsData() { GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.PowderOfOrnament), GCount = nextFubenMapVO.Lingwen };
                nextFubenAward.Add(lingwen);
            }
            if (!string.IsNullOrEmpty(nextFubenMapVO.GoodsIDs))
            {
                List<GoodsData> nextFubenTempList = UIHelper.ParseRewardGoodsList(nextFubenMapVO.GoodsIDs, 0, int.MaxValue);
                if (nextFubenTempList != null)
                {
                    for (int i = 0; i < nextFubenTempList.Count; i++)
                    {
                        nextFubenAward.Add(nextFubenTempList[i]);
                    }
                }
            }

            for (int i = 0; i < nextFubenAward.Count; i++)
            {
                GoodsIcon iconFuben = GetGoodsIcon();
                iconFuben.goodsData = nextFubenAward[i];
                iconFuben.SetIconParent(m_GoodsGridNext.transform);
            }
            m_GoodsGridNext.Reposition();
        }
        else
        {
            // When no next step exists, m_NextTarget is hidden and a copy of m_Lbl_InfoNext is
            // placed beside it at a fixed offset, showing a localized text instead.
            m_NextTarget.SetActive(false);
            UILabel lbNoFuben = NGUITools.AddChild(m_NextTarget.transform.parent.gameObject, m_Lbl_InfoNext.gameObject).GetComponent<UILabel>();
            lbNoFuben.transform.parent = m_NextTarget.transform.parent;
            lbNoFuben.transform.localScale = Vector3.one;
            lbNoFuben.pivot = UIWidget.Pivot.TopLeft;
            lbNoFuben.transform.localPosition = new Vector3(-115f, -125f, 0);
            lbNoFuben.text = TMLocalization.Get("STR_ZANWEIKAIFANGJINGQING98");//暂未开放
        }
    }

    /// <summary>
    /// Starts the on-screen countdown once, when three or fewer seconds remain in the waiting
    /// state. Nothing in this class clears showCountdownToFight, so later calls do nothing.
    /// </summary>
    private void CheckShowCountDownTOFight( int leftSec )
    {
        if( leftSec <= 3 && showCountdownToFight==false && CurrentState == BattleStates.WaitingFight )
        {
            showCountdownToFight = true;
            SystemHelpPart.Countdown( leftSec, ( s0, e0 ) => { return; }, true );
        }
    }
    bool showCountdownToFight = false;

    public void InitFubenData(MyBabelTowerFuBenData fubenData)
    {
        SetData(Global.Data.roleData.MapCode);
        m_PassPanel.SetActive(false);
        m_NoPassPanel.SetActive(true);

        // ActivityState is cast to the enter-state enum. Only Ready and Fight set the state and
        // timer. Any other value hides both content objects and keeps the previous state and time.
        BaBieTaDataManager.BaBieTaEnterState cuttType = (BaBieTaDataManager.BaBieTaEnterState)fubenData.ActivityState;
        m_ContentObj.SetActive(cuttType == BaBieTaDataManager.BaBieTaEnterState.Fight);
        m_WaitFightObj.SetActive(cuttType == BaBieTaDataManager.BaBieTaEnterState.Ready);
        switch (cuttType)
        {
            case BaBieTaDataManager.BaBieTaEnterState.Ready:
                CurrentState = BattleStates.WaitingFight;
                m_LblState.text = TMLocalization.Get("STR_DENGDAIKAISHI352");
                // The waiting state counts down StartFightSecs, and the fight state counts down
                // EndSecs.
                CurrentTimes = fubenData.StartFightSecs;
                m_LblTimeTic.text = m_LblState.text + "[7ae47a]" + UIHelper.FormatSecs1(CurrentTimes);
                m_ContentLb1.text = UIHelper.FormatSecs1(CurrentTimes);
                break;
            case BaBieTaDataManager.BaBieTaEnterState.Fight:
                CurrentState = BattleStates.StartFight;
                m_LblState.text = TMLocalization.Get("STR_ZHANDOUSHIJIAN353");
                CurrentTimes = fubenData.EndSecs;
                m_LblTimeTic.text = m_LblState.text + "[7ae47a]" + UIHelper.FormatSecs1(CurrentTimes);
                break;
            default:
                break;
        }
        // Checked right away, so entering with three or fewer seconds left still shows the
        // countdown without waiting for a tick.
        CheckShowCountDownTOFight( CurrentTimes );
    }

    public void SceneInit( long startTime, long endTime )
    {
        // Does nothing when the map code is -1 or endTime is not positive, so the panel stays as
        // it was.
        int curuFubenID = AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode;
        if (curuFubenID == -1)
        {
            return;
        }

        if (endTime <= 0)
        {
            return;
        }

        SetData(curuFubenID);
        CurrentState = BattleStates.EndFight;
        m_InfoPanel.SetActive(false);
        m_NoPassPanel.SetActive(false);
        m_PassPanel.SetActive(true);

        // Unlike SceneEnd, this fills the award grid with every reward, the TongQian entry
        // included.
        if (m_RewardGoods != null && m_RewardGoods.Count > 0)
        {
            m_GridAward.gameObject.SetActive(true);
            m_GridAward.Clear();
            for (int i = 0; i < m_RewardGoods.Count; i++)
            {
                GoodsIcon icon = GetGoodsIcon();
                icon.goodsData = m_RewardGoods[i];
                icon.SetIconParent(m_GridAward.transform);

                icon.transform.localScale = 0.7f * Vector3.one;
            }
            m_GridAward.Reposition();
        }
        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN301");


        m_Lbl_AwardExp.gameObject.SetActive(false);
        m_Lbl_AwardMoney.gameObject.SetActive(false);

        m_LblState.text = TMLocalization.Get("STR_LIKAISHIJIAN301");
        // Gives a five-second timer. When UpdateOneSec finds it at zero, it moves on through
        // OnEnterPataNext(-1).
        CurrentTimes = 5;
        m_TimeOverCallBack = () => { OnEnterPataNext(-1); };

        RefreshTime();
    }
}
