/*
 * Shared behaviour of the activity windows. Open loads the prefab named by GetPrefabPath, and
 * InitializeComponent finds the named children and wires the buttons. A subclass then fills the
 * window from an ActivityAll row, usually through ShowLevelRangeVO, which picks the row matching
 * the role's level and calls SetInfoData and SetBaseInfo. Info rows are stored in m_InfoStrDic,
 * keyed by row index. RefreshInfoRows clones the grid's first child as a template so every key up
 * to the largest has a row. AddRewardGoods parses reward text into goods icons. Close clears the
 * info rows so the next opening starts empty.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 活动展示界面基类: the common layout of an activity window (title, name, description, info rows,
/// reward goods, enter/close/help buttons). A screen names its prefab through GetPrefabPath and fills
/// the parts from its ActivityAll row.
/// </summary>
public class ActivityShowUIBaseLogic : TMUIBase
{
    /// <summary>
    /// 奖励物品的标记分隔符: an AwardGoods entry "flag#goods" carries a flag (GoodsFlagType).
    /// </summary>
    public const char SYMBLE_FLAG = '#';

    /// <summary>
    /// 奖励标记 -> 物品角标
    /// </summary>
    protected static readonly Dictionary<string, GoodsIcon.GoodsFlagType> RewardGoodsFlagDic = new Dictionary<string, GoodsIcon.GoodsFlagType>()
    {
        { ((int)GoodsIcon.GoodsFlagType.ShouTong).ToString(), GoodsIcon.GoodsFlagType.ShouTong },
        { ((int)GoodsIcon.GoodsFlagType.GaoE).ToString(), GoodsIcon.GoodsFlagType.GaoE },
        { ((int)GoodsIcon.GoodsFlagType.ShouSheng).ToString(), GoodsIcon.GoodsFlagType.ShouSheng },
    };

    /// <summary>
    /// Child object names looked up in the loaded prefab. A part missing from a prefab leaves its
    /// field null, and every later use checks for that.
    /// </summary>
    protected const string n_ActivityPanel = "ActivityPanel";
    protected const string n_BaseObj = "BaseObj";
    protected const string n_BtnClose = "BtnClose";
    protected const string n_BtnEnter = "BtnEnter";
    protected const string n_BtnHint = "BtnHint";
    protected const string n_Sweep = "Sweep";
    protected const string n_Collider = "Collider";
    protected const string n_HelpPanel = "HelpPanel";
    protected const string n_BlurBg = "BlurBg";
    protected const string n_InfoGrid = "InfoGrid";
    protected const string n_InfoLb = "InfoLb";
    protected const string n_RewardGrid = "RewardGrid";
    protected const string n_TitleLb = "TitleLb";
    protected const string n_NameLb = "NameLb";
    protected const string n_NameSubLb = "NameSubLb";
    protected const string n_DescLb = "DescLb";

    protected GameObject m_ActivityPanel;
    protected Transform m_BaseObj;
    protected TMButton m_BtnClose;
    protected TMButton m_BtnEnter;
    protected TMButton m_BtnHint;
    protected TMButton m_Sweep;
    protected GameObject m_Collider;
    protected GameObject m_HelpPanel;
    protected GameObject m_BlurBg;
    protected UIGrid m_InfoGrid;
    protected Transform m_InfoGridTrans;
    protected UIGrid m_RewardGrid;
    protected UILabel m_TitleLb;
    protected UILabel m_NameLb;
    protected UILabel m_NameSubLb;
    protected UILabel m_DescLb;

    /// <summary>
    /// 活动的大图(有的活动在 InitializeComponent 里取)
    /// </summary>
    protected ShowNetImage m_NetPic;

    /// <summary>
    /// 信息行: row index -> text
    /// </summary>
    protected Dictionary<int, string> m_InfoStrDic = new Dictionary<int, string>();

    public ActivityShowUIBaseLogic()
    {
    }

    /// <summary>
    /// 同一活动组的配置行 (ActivityAll.xml rows whose ActivityTeam is the type).
    /// </summary>
    public static ListView<ActivityAllVO> GetVoData(ActivityTeamType teamType)
    {
        // Walks the whole table and keeps rows of the given group in enumerator order; null rows
        // are skipped. The result is empty, never null, when nothing matches.
        ListView<ActivityAllVO> list = new ListView<ActivityAllVO>();
        DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
        while (enumerator.MoveNext())
        {
            ActivityAllVO vo = enumerator.Current.Value;
            if (vo != null && vo.ActivityTeam == (int)teamType)
            {
                list.Add(vo);
            }
        }
        return list;
    }

    /// <summary>
    /// 取角色等级所在的配置行 (the first whose level range holds it, else the first) 并显示等级/时间/人数
    /// </summary>
    protected ActivityAllVO ShowLevelRangeVO(ActivityTeamType teamType)
    {
        ActivityAllVO curVO = null;
        ListView<ActivityAllVO> vos = GetVoData(teamType);
        int level = Global.Data.roleData.Level;
        for (int i = 0; i < vos.Count; i++)
        {
            // A MaxLevel of 0 or less means no upper bound. Example: with rows 30–49 and 50–0,
            // level 60 picks the second row. Level 20 matches neither, so the code falls back to
            // the first row.
            if (level >= vos[i].MinLevel && (vos[i].MaxLevel <= 0 || level <= vos[i].MaxLevel))
            {
                curVO = vos[i];
                break;
            }
        }
        if (curVO == null && vos.Count > 0)
        {
            curVO = vos[0];
        }
        if (curVO == null)
        {
            return null;
        }
        Dictionary<int, string> infos = new Dictionary<int, string>();
        // Three info rows with keys 0, 1 and 2: the MinLevel–MaxLevel range, HuoDongTime and
        // HuoDongNum, each filled into a localized format string.
        infos.Add(0, string.Format(TMLocalization.Get("STR_JINRUDENGJI288"), Global.SetLevel(curVO.MinLevel), Global.SetLevel(curVO.MaxLevel)));
        infos.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), curVO.HuoDongTime));
        infos.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), curVO.HuoDongNum));
        SetInfoData(infos);
        // Passing true also rebuilds the reward icons from the row's AwardGoods.
        SetBaseInfo(curVO, true);
        return curVO;
    }

    /// <summary>
    /// 进入活动地图 (等级不足时提示)
    /// </summary>
    protected void EnterActivityMap(ActivityAllVO curVO)
    {
        if (curVO == null)
        {
            return;
        }
        // Only the lower level bound is checked before entering. When it fails, the hint is shown
        // and the window stays open.
        if (Global.Data.roleData.Level < curVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU5278"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // The window is closed only after the enter request has been made.
        GameInstance.Game.SpriteEnterFuBen(curVO.HuoDongMap);
        Close();
    }

    public override void Open()
    {
        // An open window is closed first, which also clears the stored info rows, and then the
        // prefab is loaded again.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(GetPrefabPath());
        OpenForm();
        // The blur is turned on after the form opens. Subclasses that override ShowBlur with
        // nothing skip it.
        ShowBlur();
    }

    /// <summary>
    /// Looks up every named part and wires only the buttons that were found. The help panel starts
    /// hidden, and the sweep button starts hidden until a subclass shows it. The info dictionary is
    /// cleared last so rows from a previous opening are not carried over.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_ActivityPanel = GetGameObject(n_ActivityPanel);
        GameObject baseObj = GetGameObject(n_BaseObj);
        m_BaseObj = baseObj != null ? baseObj.transform : null;
        m_BtnClose = GetTMButton(n_BtnClose);
        m_BtnEnter = GetTMButton(n_BtnEnter);
        m_BtnHint = GetTMButton(n_BtnHint);
        m_Sweep = GetTMButton(n_Sweep);
        m_Collider = GetGameObject(n_Collider);
        m_HelpPanel = GetGameObject(n_HelpPanel);
        m_BlurBg = GetGameObject(n_BlurBg);
        m_InfoGrid = GetGrid(n_InfoGrid);
        m_InfoGridTrans = m_InfoGrid != null ? m_InfoGrid.transform : null;
        m_RewardGrid = GetGrid(n_RewardGrid);
        m_TitleLb = GetLabel(n_TitleLb);
        m_NameLb = GetLabel(n_NameLb);
        m_NameSubLb = GetLabel(n_NameSubLb);
        m_DescLb = GetLabel(n_DescLb);

        if (m_BtnClose != null)
        {
            m_BtnClose.MouseLeftButtonUp = OnBtnCloseClick;
        }
        if (m_BtnEnter != null)
        {
            m_BtnEnter.MouseLeftButtonUp = OnBtnEnterClick;
        }
        if (m_BtnHint != null)
        {
            m_BtnHint.MouseLeftButtonUp = OnBtnHintClick;
        }
        if (m_Sweep != null)
        {
            // 扫荡只在有扫荡的活动显示 (JinBi/JingYan FuBen turn it on)
            m_Sweep.gameObject.SetActive(false);
        }
        if (m_Collider != null)
        {
            UIEventListener.Get(m_Collider).onClick = OnColliderClick;
        }
        if (m_HelpPanel != null)
        {
            m_HelpPanel.SetActive(false);
            UIEventListener.Get(m_HelpPanel).onClick = OnHelpPanelClick;
        }
        m_InfoStrDic.Clear();
    }

    /// <summary>
    /// Only forwards to the base class. Subclasses override it to fill the window once the prefab
    /// has loaded.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        base.OnUILoadFinish(bSuccess);
    }

    /// <summary>
    /// 背景模糊: shows the blurred backdrop behind the window; full screen activities override it
    /// with nothing.
    /// </summary>
    protected virtual void ShowBlur()
    {
        if (m_BlurBg != null)
        {
            m_BlurBg.SetActive(true);
        }
    }

    protected virtual void OnBtnCloseClick(GameObject go)
    {
        // Sets IsOnClose before calling Close. A background collider click is routed here too, so
        // both paths set the flag.
        IsOnClose = true;
        Close();
    }

    /// <summary>
    /// 点击背景关闭
    /// </summary>
    protected virtual void OnColliderClick(GameObject go)
    {
        OnBtnCloseClick(go);
    }

    /// <summary>
    /// 进入: activities without their own entry only close the window.
    /// </summary>
    protected virtual void OnBtnEnterClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    protected virtual void OnSweepClick(GameObject go)
    {
        Close();
    }

    protected virtual void OnBtnHintClick(GameObject go)
    {
        if (m_HelpPanel != null)
        {
            // Toggles the help panel. A click on the panel itself hides it again.
            m_HelpPanel.SetActive(!m_HelpPanel.activeSelf);
        }
    }

    private void OnHelpPanelClick(GameObject go)
    {
        // This handler is registered only when m_HelpPanel was found, so the field is non-null
        // here.
        m_HelpPanel.SetActive(false);
    }

    /// <summary>
    /// 标题, 名称, 描述, 以及(showReward)奖励
    /// </summary>
    protected void SetBaseInfo(ActivityAllVO vo, bool showReward = false)
    {
        // A null row changes nothing, and the labels keep what they showed before.
        if (vo == null)
        {
            return;
        }
        if (m_TitleLb != null)
        {
            m_TitleLb.text = vo.ActivityName;
        }
        if (m_NameLb != null)
        {
            m_NameLb.text = vo.HuoDongName;
        }
        if (m_DescLb != null)
        {
            m_DescLb.text = vo.HuoDongDes;
        }
        if (showReward)
        {
            SetRewardGoods(vo.AwardGoods);
        }
    }

    protected void SetDescWidth(int width)
    {
        if (m_DescLb != null)
        {
            m_DescLb.width = width;
        }
    }

    /// <summary>
    /// 信息行: one row under the info grid per entry, in key order.
    /// </summary>
    protected void SetInfoData(Dictionary<int, string> infoData)
    {
        // Passing m_InfoStrDic itself skips the copy, since copying would clear the source while
        // reading it. Any other dictionary replaces all rows, and null leaves no rows.
        if (infoData != m_InfoStrDic)
        {
            m_InfoStrDic.Clear();
            if (infoData != null)
            {
                foreach (KeyValuePair<int, string> kv in infoData)
                {
                    m_InfoStrDic[kv.Key] = kv.Value;
                }
            }
        }
        RefreshInfoRows();
    }

    /// <summary>
    /// 信息行: 按顺序, 第 i 行的键为 i
    /// </summary>
    protected void SetInfoData(List<string> infoData)
    {
        // Example: ["a", "b"] gives keys 0 and 1. Keys set earlier, such as 2, are dropped and
        // their rows will be hidden.
        m_InfoStrDic.Clear();
        if (infoData != null)
        {
            for (int i = 0; i < infoData.Count; i++)
            {
                m_InfoStrDic[i] = infoData[i];
            }
        }
        RefreshInfoRows();
    }

    protected void ModifyInfoData(int index, string text)
    {
        // Adds or replaces one row. An index beyond the existing rows makes RefreshInfoRows clone
        // new rows up to it.
        m_InfoStrDic[index] = text;
        RefreshInfoRows();
    }

    private void RefreshInfoRows()
    {
        if (m_InfoGridTrans == null)
        {
            return;
        }
        // maxIndex stays -1 for an empty dictionary, so no rows are added and every existing row
        // is hidden below.
        int maxIndex = -1;
        foreach (int key in m_InfoStrDic.Keys)
        {
            if (key > maxIndex)
            {
                maxIndex = key;
            }
        }
        // 第一行是行的模板(预制体里信息表的第一个子物体)
        GameObject template = m_InfoGridTrans.GetChild(0).gameObject;
        // Grows the grid until a row exists for maxIndex. Example: with 2 children and keys 0 to
        // 4, rows Info2, Info3 and Info4 are cloned from the template. Rows are never removed,
        // only hidden.
        for (int i = m_InfoGridTrans.childCount; i <= maxIndex; i++)
        {
            GameObject row = NGUITools.AddChild(m_InfoGrid.gameObject, template);
            row.name = "Info" + i;
        }
        // Rows are matched to keys by child position. A row whose index has no key is hidden, so a
        // gap in the keys leaves a hidden row instead of moving later text up.
        for (int i = 0; i < m_InfoGridTrans.childCount; i++)
        {
            Transform row = m_InfoGridTrans.GetChild(i);
            string text;
            bool has = m_InfoStrDic.TryGetValue(i, out text);
            row.gameObject.SetActive(has);
            // The text goes to a child label named InfoLb when the row has one; otherwise it goes
            // to a label on the row itself.
            UILabel label = GetLabel(n_InfoLb, row.gameObject);
            if (label == null)
            {
                label = row.GetComponent<UILabel>();
            }
            if (has && label != null)
            {
                label.text = text;
            }
        }
        // The grid is laid out again only after every row's visibility and text are set.
        m_InfoGrid.Reposition();
    }

    /// <summary>
    /// 奖励物品: "goods|goods|..." entries, each optionally "flag#goods"; greyed when btnEnable is false.
    /// </summary>
    protected void SetRewardGoods(string awardGoods, bool btnEnable = true)
    {
        if (m_RewardGrid == null)
        {
            return;
        }
        // Removes the old icons first. Calling AddRewardGoods on its own appends to what is
        // already shown.
        NGUITools.DestroyGridChild(m_RewardGrid);
        AddRewardGoods(awardGoods, btnEnable);
    }

    /// <summary>
    /// 追加奖励物品 (e.g. the first-clear goods of a dungeon floor).
    /// </summary>
    protected void AddRewardGoods(string awardGoods, bool btnEnable = true)
    {
        if (m_RewardGrid == null || string.IsNullOrEmpty(awardGoods))
        {
            return;
        }
        // Each '|' entry is one goods. An entry with exactly one '#' splits into a flag and a
        // goods string; an entry with more '#' is skipped. An unknown flag leaves flagType at the
        // enum's default, because TryGetValue writes the default on a miss.
        string[] goodsArr = awardGoods.Split('|');
        for (int i = 0; i < goodsArr.Length; i++)
        {
            GoodsIcon.GoodsFlagType flagType = GoodsIcon.GoodsFlagType.None;
            string goodsStr = goodsArr[i];
            if (goodsStr.Contains(SYMBLE_FLAG.ToString()))
            {
                string[] flagNGood = goodsStr.Split(SYMBLE_FLAG);
                if (flagNGood.Length != 2)
                {
                    continue;
                }
                RewardGoodsFlagDic.TryGetValue(flagNGood[0], out flagType);
                goodsStr = flagNGood[1];
            }
            // Entries that fail to parse, or that parse to a GoodsID of 0 or less, are skipped
            // instead of showing as empty icons.
            GoodsData gd = GoodsManager.Parse(goodsStr);
            if (gd == null || gd.GoodsID <= 0)
            {
                continue;
            }
            GoodsIcon icon = GetGoodsIcon(gd);
            if (icon == null)
            {
                continue;
            }
            icon.SetPartent(m_RewardGrid.transform);
            icon.flagType = flagType;
            // 不可领取的奖励去掉底框
            icon.SetBackgroundSprite(btnEnable);
            // Each handler captures the icon declared in its own loop pass, so releasing an icon
            // shows the tip for that icon's goods.
            icon.OnMouseButtonUp = (GameObject s) =>
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true, null, true, true);
            };
        }
        m_RewardGrid.Reposition();
    }

    public override void Close()
    {
        // Stored row texts are dropped on every close, including the close that Open performs on
        // an already open window.
        m_InfoStrDic.Clear();
        base.Close();
    }
}
