/*
 * Shows a shared message box and routes its buttons to caller callbacks. A caller sets Message,
 * the delegates and Style, then calls Open, and after load RefreshUI applies the style. From then
 * on every way out (OK, cancel, close, outside click, countdown end) closes the box first and only
 * then runs the chosen callback. Current is cleared only by the Close of that same box. For the
 * types HasNoTipChoice lists, a checked toggle on OK turns off the matching setting.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 通用消息框: a text, OK / cancel / close buttons with their callbacks, an optional cost, an
/// optional countdown that closes the box, and for some button types a "do not ask again" choice
/// kept in the player's settings. Several boxes may be open; Current is the last one opened.
/// </summary>
public class MsgBoxUILogic : TMUIBase
{
    /// <summary>
    /// 按钮类型: YesOnly shows only OK, None no button, All OK and cancel; the Is* types add a
    /// "do not ask again" choice for their setting.
    /// </summary>
    public enum MsgBoxBtnType
    {
        All = 0,
        YesOnly,
        None,
        IsBackpackFull,
        IsGetDouble,
        IsTen,
        IsChuanCheng,
        IsBuyGood,
        IsBuyGoodNum,
        IsSweep,
        SaoDangSpecial,
        IsJiaoYiHang,
        BuyMarryRing,
        IsRelife,
        IsDonate,
        IsZhuLing,
        IsLingYu,
        IsGodHead,
        IsThearchy,
        IsHolyShield,
        IsOneKeyTask,
        IsChuanDaoIgnoreAward,
        PKModeTip,
        ActivityTip,
        HeartOfElementsZJZH,
        Addiction,
    }

    /// <summary>
    /// 消息框样式
    /// </summary>
    public class MsgBoxStyle
    {
        public MsgBoxBtnType BtnType = MsgBoxBtnType.All;
        public NGUIText.Alignment ContentTxtAlign = NGUIText.Alignment.Center;
        public UIWidget.Pivot ContentPivot = UIWidget.Pivot.Center;
        public UILabel.Overflow Overflow = UILabel.Overflow.ShrinkContent;
        public bool IsShowCloseBtn = true;
        /// <summary>
        /// Both default to -1. SetCostPanel hides the cost for a type of 0 or less or for a
        /// negative number.
        /// </summary>
        public int showCostType = -1;
        public int showCostNumber = -1;
        /// <summary>
        /// When true, the close button, an outside click and the countdown's end run OkDel instead
        /// of the cancel path.
        /// </summary>
        public bool closeIsHandleOk = false;
        /// <summary>
        /// 只在这些场景类型中显示 (SceneUIClasses values); null for every scene.
        /// </summary>
        public List<int> showInThisScene = null;
        public int activity = 0;
        public object param = null;
    }

    private static MsgBoxUILogic m_Current = null;

    public static MsgBoxUILogic Current
    {
        get { return m_Current; }
    }

    public static MsgBoxUILogic CurrentInstance
    {
        get { return m_Current; }
    }

    public string Message = string.Empty;
    public UIEventListener.VoidDelegate OkDel;
    public UIEventListener.VoidDelegate CancelDel;
    public MsgBoxStyle Style = null;
    public bool CloseIsCancel = true;
    public bool ClickOutSideToClose = true;
    public string OKName = string.Empty;
    public string CancelName = string.Empty;
    public EventHandler ChildWindowClose;

    public GameObject m_Cost;
    public GameObject m_Cost1;

    // 装备传承确认框的数据
    public GoodsData gd;
    public GoodsData loadGd;
    public int category = -1;
    public int handType = -1;
    public bool isMountChuanCheng = false;
    public List<GoodsData> curUnloadDataList;
    public Inherit_Type chuanChenType = Inherit_Type.None;
    public int RadioIndex = 0;

    /// <summary>
    /// These are the goods shown in GoodsGrid, set by the constructor or SetGoodsData and drawn
    /// again on every RefreshUI.
    /// </summary>
    private ListView<GoodsData> m_GoodsDataList = null;
    /// <summary>
    /// The remaining countdown in seconds, where zero or less means no countdown. m_nLastShowSecond
    /// is the last whole second written to the label, -1 when none.
    /// </summary>
    private float m_BackTime = -1;
    private int m_nLastShowSecond = -1;

    private UILabel m_ContentLabel;
    private UILabel m_BackTimeLabel;
    private TMButton m_BtnOK;
    private TMButton m_BtnCancel;
    private UIButton m_BtnClose;
    private UIToggle m_NoTipToggle;
    private GameObject m_Bak;
    private UIGrid m_GoodsGrid;

    public MsgBoxUILogic()
    {
    }

    public MsgBoxUILogic(string strText, GoodsData goodsData = null)
    {
        Message = strText;
        if (goodsData != null)
        {
            // A one-item list is kept because the grid does not exist yet, and RefreshUI draws it
            // after load.
            m_GoodsDataList = new ListView<GoodsData>();
            m_GoodsDataList.Add(goodsData);
        }
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    public override void Open()
    {
        // Reopening a box that is already open closes it first, which also fires ChildWindowClose.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.GUI_COMMON_MESSAGEBOXTM);
        OpenForm();
        // Set after OpenForm, so the newest Open becomes Current even while earlier boxes stay
        // open.
        m_Current = this;
    }

    public override void Close()
    {
        // Current is cleared only when it is this box, so closing an older box leaves a newer
        // Current in place.
        if (m_Current == this)
        {
            m_Current = null;
        }
        // Read before base.Close so that ChildWindowClose fires only for a box that was really
        // open, not on repeated Close calls.
        bool wasOpen = isOpen();
        base.Close();
        if (wasOpen && ChildWindowClose != null)
        {
            ChildWindowClose(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// On a failed load the box closes at once. Otherwise the widgets are looked up and wired, with
    /// Bak taking clicks outside the dialog.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_ContentLabel = GetLabel("Content");
        m_BackTimeLabel = GetLabel("BackTime");
        m_BtnOK = GetTMButton("OK");
        m_BtnCancel = GetTMButton("Cancel");
        m_BtnClose = GetButton("Close");
        m_NoTipToggle = GetToggle("NoTip");
        m_Bak = GetGameObject("Bak");
        m_GoodsGrid = GetGrid("GoodsGrid");
        m_Cost = GetGameObject("Cost");
        m_Cost1 = GetGameObject("Cost1");

        m_BtnOK.MouseLeftButtonUp = OnOkClick;
        m_BtnCancel.MouseLeftButtonUp = OnCancelClick;
        UIEventListener.Get(m_BtnClose.gameObject).onClick = OnCloseClick;
        UIEventListener.Get(m_Bak).onClick = OnBakClick;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The box may have been closed while it was loading, in which case nothing is drawn.
        if (!bSuccess || !isOpen())
        {
            return;
        }
        RefreshUI();
    }

    /// <summary>
    /// 按样式刷新: text, buttons, the "do not ask again" choice and the goods shown.
    /// </summary>
    private void RefreshUI()
    {
        // A null Style behaves like a default MsgBoxStyle: both buttons, centered text, shrink
        // overflow and a close button.
        MsgBoxStyle style = Style != null ? Style : new MsgBoxStyle();
        m_ContentLabel.text = Message;
        m_ContentLabel.alignment = style.ContentTxtAlign;
        m_ContentLabel.pivot = style.ContentPivot;
        m_ContentLabel.overflowMethod = style.Overflow;

        m_BtnOK.Text = OKName;
        m_BtnCancel.Text = CancelName;
        m_BtnOK.gameObject.SetActive(style.BtnType != MsgBoxBtnType.None);
        // Cancel is hidden for None, YesOnly and Addiction, so Addiction shows only OK.
        m_BtnCancel.gameObject.SetActive(style.BtnType != MsgBoxBtnType.None && style.BtnType != MsgBoxBtnType.YesOnly && style.BtnType != MsgBoxBtnType.Addiction);
        m_BtnClose.gameObject.SetActive(style.IsShowCloseBtn);
        m_NoTipToggle.gameObject.SetActive(HasNoTipChoice(style.BtnType));
        // The toggle starts unchecked on every refresh, so an earlier choice is not carried into
        // this box.
        m_NoTipToggle.value = false;
        m_BackTimeLabel.gameObject.SetActive(m_BackTime > 0);

        if (m_GoodsDataList != null)
        {
            SetGoodsData(m_GoodsDataList);
        }
    }

    /// <summary>
    /// 显示物品
    /// </summary>
    public void SetGoodsData(ListView<GoodsData> list)
    {
        // The list is stored even when the grid is missing, so a call made before load is drawn
        // later by RefreshUI.
        m_GoodsDataList = list;
        if (m_GoodsGrid == null || list == null)
        {
            return;
        }
        // Old icons are released first, so repeated calls replace the goods instead of adding to
        // them.
        ReleaseGoodIcons();
        for (int i = 0; i < list.Count; i++)
        {
            GoodsIcon icon = GetGoodsIcon(list[i]);
            if (icon != null)
            {
                icon.transform.parent = m_GoodsGrid.transform;
                icon.transform.localScale = Vector3.one;
            }
        }
        m_GoodsGrid.Reposition();
    }

    /// <summary>
    /// 设置消耗: a type or number of -1 hides the cost.
    /// </summary>
    public void SetCostPanel(int costType, int costNumber)
    {
        if (m_Cost == null)
        {
            return;
        }
        // Cost1 is always hidden here, whatever the inputs.
        bool show = costType > 0 && costNumber >= 0;
        m_Cost.SetActive(show);
        if (m_Cost1 != null)
        {
            m_Cost1.SetActive(false);
        }
        if (!show)
        {
            return;
        }
        m_Cost.transform.FindChild("HuoBiIcon").gameObject.GetComponent<UISprite>().spriteName = UIHelper.GetCurrencyAtlasSpriteName(costType);
        m_Cost.transform.FindChild("HuoBiNum").gameObject.GetComponent<UILabel>().text = costNumber.ToString();
    }

    /// <summary>
    /// 额外参数 written out, as SetParam(-1, 0).
    /// </summary>
    public void SetParam(params int[] param)
    {
        SetParam((object)param);
    }

    /// <summary>
    /// 倒计时: the box closes itself after seconds (as the close button); -1 stops it.
    /// </summary>
    public void SetBackTime(int seconds)
    {
        // A value of zero or less stops any countdown, since Update ignores non-positive values.
        // Resetting the shown second forces the next label write.
        m_BackTime = seconds;
        m_nLastShowSecond = -1;
        if (m_BackTimeLabel != null)
        {
            m_BackTimeLabel.gameObject.SetActive(seconds > 0);
        }
        UpdateBackTimeText();
    }

    public void StartTimer(int seconds)
    {
        SetBackTime(seconds);
    }

    public override void Update(float deltaTime)
    {
        if (m_BackTime <= 0)
        {
            return;
        }
        // Counts down by frame time. On reaching zero it disarms itself before OnCloseClick, so
        // the close path runs only once. For example, 3 seconds with 0.5-second frames ends on the
        // sixth frame.
        m_BackTime -= deltaTime;
        if (m_BackTime <= 0)
        {
            m_BackTime = -1;
            OnCloseClick(null);
            return;
        }
        UpdateBackTimeText();
    }

    private void UpdateBackTimeText()
    {
        if (m_BackTimeLabel == null || m_BackTime <= 0)
        {
            return;
        }
        // Rounds up, so 2.3 seconds left shows "3", and the label is written only when the whole
        // second changes.
        int second = Mathf.CeilToInt(m_BackTime);
        if (second != m_nLastShowSecond)
        {
            m_nLastShowSecond = second;
            m_BackTimeLabel.text = second.ToString();
        }
    }

    /// <summary>
    /// 切换场景: a box limited to some scene classes closes when the new one is not among
    /// them.
    /// </summary>
    public void OnSceneChange(SceneUIClasses sc)
    {
        // A null Style or a null scene list keeps the box open in every scene.
        if (Style != null && Style.showInThisScene != null && !Style.showInThisScene.Contains((int)sc))
        {
            Close();
        }
    }

    private void OnOkClick(GameObject go)
    {
        // The setting is saved only when the toggle is shown and checked and a Style exists.
        if (m_NoTipToggle != null && m_NoTipToggle.gameObject.activeSelf && m_NoTipToggle.value && Style != null)
        {
            SaveNoTip(Style.BtnType);
        }
        // The delegate is read before Close and called after it. The box is therefore already
        // closed and off Current when the callback runs, and a box the callback opens stays
        // Current.
        UIEventListener.VoidDelegate okDel = OkDel;
        Close();
        if (okDel != null)
        {
            okDel(go);
        }
    }

    private void OnCancelClick(GameObject go)
    {
        UIEventListener.VoidDelegate cancelDel = CancelDel;
        Close();
        if (cancelDel != null)
        {
            cancelDel(go);
        }
    }

    /// <summary>
    /// 关闭按钮: counts as OK when the style says so, as cancel when CloseIsCancel.
    /// </summary>
    private void OnCloseClick(GameObject go)
    {
        // closeIsHandleOk takes precedence over CloseIsCancel. When both are off, the box just
        // closes without any callback.
        if (Style != null && Style.closeIsHandleOk)
        {
            UIEventListener.VoidDelegate okDel = OkDel;
            Close();
            if (okDel != null)
            {
                okDel(go);
            }
            return;
        }
        if (CloseIsCancel)
        {
            OnCancelClick(go);
            return;
        }
        Close();
    }

    /// <summary>
    /// 关闭按钮 as if pressed.
    /// </summary>
    public void OnButtonClose()
    {
        OnCloseClick(null);
    }

    private void OnBakClick(GameObject go)
    {
        // With ClickOutSideToClose off, clicks on the backdrop are ignored.
        if (ClickOutSideToClose)
        {
            OnCloseClick(go);
        }
    }

    private static bool HasNoTipChoice(MsgBoxBtnType type)
    {
        switch (type)
        {
            // The types not listed here (All, YesOnly, None, IsBuyGoodNum, ActivityTip, Addiction)
            // show no toggle.
            case MsgBoxBtnType.IsBackpackFull:
            case MsgBoxBtnType.IsGetDouble:
            case MsgBoxBtnType.IsTen:
            case MsgBoxBtnType.IsChuanCheng:
            case MsgBoxBtnType.IsBuyGood:
            case MsgBoxBtnType.IsSweep:
            case MsgBoxBtnType.SaoDangSpecial:
            case MsgBoxBtnType.IsJiaoYiHang:
            case MsgBoxBtnType.BuyMarryRing:
            case MsgBoxBtnType.IsRelife:
            case MsgBoxBtnType.IsDonate:
            case MsgBoxBtnType.IsZhuLing:
            case MsgBoxBtnType.IsLingYu:
            case MsgBoxBtnType.IsGodHead:
            case MsgBoxBtnType.IsThearchy:
            case MsgBoxBtnType.IsHolyShield:
            case MsgBoxBtnType.IsOneKeyTask:
            case MsgBoxBtnType.IsChuanDaoIgnoreAward:
            case MsgBoxBtnType.PKModeTip:
            case MsgBoxBtnType.HeartOfElementsZJZH:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 不再提示: turns off the setting that DalbeNo.MessageBox checks for this type.
    /// </summary>
    private void SaveNoTip(MsgBoxBtnType type)
    {
        // Without Global.Data nothing is saved, even when the toggle was checked.
        if (Global.Data == null)
        {
            return;
        }
        switch (type)
        {
            case MsgBoxBtnType.IsBackpackFull: Global.Data.AutoAlertBackpackIsFull = false; break;
            case MsgBoxBtnType.IsGetDouble: Global.Data.AutoAlertDouble = false; break;
            case MsgBoxBtnType.IsTen: Global.Data.AutoTen = false; break;
            case MsgBoxBtnType.IsChuanCheng: Global.Data.AutoChuanCheng = false; break;
            case MsgBoxBtnType.IsBuyGood: Global.Data.AutoBuyGood = false; break;
            // IsSweep and SaoDangSpecial share one setting, so checking the toggle in either turns
            // it off for both.
            case MsgBoxBtnType.IsSweep:
            case MsgBoxBtnType.SaoDangSpecial: Global.Data.AutoSweep = false; break;
            case MsgBoxBtnType.IsJiaoYiHang: Global.Data.AutoJiaoYiHang = false; break;
            case MsgBoxBtnType.BuyMarryRing: Global.Data.ShowBuyMarryRing = false; break;
            case MsgBoxBtnType.IsRelife: Global.Data.AutoRelife = false; break;
            case MsgBoxBtnType.IsDonate: Global.Data.AutoDonate = false; break;
            case MsgBoxBtnType.IsZhuLing: Global.Data.AutoZhuLing = false; break;
            case MsgBoxBtnType.IsLingYu: Global.Data.AutoLingYu = false; break;
            case MsgBoxBtnType.IsGodHead: Global.Data.AutoGodHead = false; break;
            case MsgBoxBtnType.IsThearchy: Global.Data.AutoThearchy = false; break;
            case MsgBoxBtnType.IsHolyShield: Global.Data.AutoHolyShield = false; break;
            case MsgBoxBtnType.IsOneKeyTask: Global.Data.AutoOneKeyTask = false; break;
            case MsgBoxBtnType.IsChuanDaoIgnoreAward: Global.Data.isChuanDaoIgnoreAward = false; break;
            case MsgBoxBtnType.PKModeTip: Global.Data.ShowPKModeMsg = false; break;
            case MsgBoxBtnType.HeartOfElementsZJZH:
                // Stored in PlayerPrefs under a key built from the role ID, so the choice is kept
                // per role on this device, apart from Global.Data.
                PlayerPrefs.SetInt(Global.Data.RoleID.ToString() + "HeartofElementsZJZH", 1);
                break;
        }
    }
}
