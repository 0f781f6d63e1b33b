/*
 * Base for tabbed windows. A subclass fills BtnType (window types in display order) and
 * BtnRecommand in InitBtnType and gives tab names through GetUINameByIndex; this class then builds
 * one button per entry from a hidden template. Each tab's page is a window of its own, and only
 * one page is open at a time, tracked by curUIType. On load the steps run in order: build the tab
 * list, build the buttons, register the activity tips, then open DefaultEnum or the first tab.
 * Close unregisters the tips and closes the open page before the base close runs.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 福利类界面基类: a window with a column of tabs (BtnType, window types) whose pages are windows of
/// their own. The selected page opens beside it; DefaultEnum names the page to show first.
/// </summary>
public class FuLiBaseLogic : TMUIBase
{
    /// <summary>
    /// 默认打开的页签 (window type), read and reset when the window loads.
    /// </summary>
    public static int DefaultEnum = 0;

    /// <summary>
    /// 页签的窗口类型
    /// </summary>
    public static class E_INDEX_ENUM
    {
        /// <summary>
        /// Stored as an int so it can be compared directly with the BtnType entries and with
        /// DefaultEnum.
        /// </summary>
        public const int ZHUI_HUI = (int)E_UIWindows_Type.E_UIWindow_FuLiItemZiYuan;
    }

    protected const string n_BtnGrid = "BtnGrid";
    protected const string n_BtnItem = "BtnItem";
    protected const string n_BtnLabel = "BtnLabel";
    protected const string n_BtnSelect = "BtnSelect";
    protected const string n_BtnRecommand = "BtnRecommand";
    protected const string n_HuoDongTipIcon = "HuoDongTipIcon";
    protected const string n_CloseBtn = "CloseBtn";

    /// <summary>
    /// 页签 (window types, in display order)
    /// </summary>
    protected List<int> BtnType = new List<int>();

    /// <summary>
    /// 推荐页签
    /// </summary>
    protected List<int> BtnRecommand = new List<int>();

    /// <summary>
    /// 页签按钮, same index as BtnType
    /// </summary>
    protected List<GameObject> BtnDic = new List<GameObject>();

    /// <summary>
    /// 当前打开的页
    /// </summary>
    protected E_UIWindows_Type curUIType = E_UIWindows_Type.NONE;

    private UIGrid m_BtnGrid;
    private GameObject m_BtnItem;
    private TMButton m_CloseBtn;

    public FuLiBaseLogic()
    {
    }

    /// <summary>
    /// The template is hidden so that only its clones show as tabs. A missing grid or template
    /// leaves the window without tabs.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_BtnGrid = GetGrid(n_BtnGrid);
        m_BtnItem = GetGameObject(n_BtnItem);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_BtnItem != null)
        {
            m_BtnItem.SetActive(false);
        }
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitBtnType();
        InitBtns();
        RegistActivityTip();

        // DefaultEnum is static and shared by every subclass. It is read and reset before use, so
        // a value set before opening applies to this load only. A type not in BtnType falls back
        // to the first tab; with no tabs at all, open stays 0 and no page opens.
        int open = DefaultEnum;
        DefaultEnum = 0;
        if (!BtnType.Contains(open))
        {
            open = BtnType.Count > 0 ? BtnType[0] : 0;
        }
        if (open != 0)
        {
            ClickButtonByIndex((E_UIWindows_Type)open);
        }
    }

    /// <summary>
    /// 生成页签 (BtnType); subclasses fill BtnType and BtnRecommand.
    /// </summary>
    public virtual void InitBtnType()
    {
        // Clearing both lists makes each load start empty, so reopening the window does not
        // duplicate its tabs.
        BtnType.Clear();
        BtnRecommand.Clear();
    }

    /// <summary>
    /// 页签名
    /// </summary>
    public virtual string GetUINameByIndex(int index)
    {
        return string.Empty;
    }

    /// <summary>
    /// 页签组 of the tab table
    /// </summary>
    public virtual FuLiTabVO.TYPE_FULITAB ActivityGroup()
    {
        return FuLiTabVO.TYPE_FULITAB.FULI;
    }

    private void InitBtns()
    {
        BtnDic.Clear();
        if (m_BtnGrid == null || m_BtnItem == null)
        {
            return;
        }
        for (int i = 0; i < BtnType.Count; i++)
        {
            GameObject btn = NGUITools.AddChild(m_BtnGrid.gameObject, m_BtnItem);
            // Buttons are named BtnItem followed by the window type. Clicks are mapped back by
            // position in BtnDic, not by this name.
            btn.name = n_BtnItem + BtnType[i];
            btn.SetActive(true);
            UILabel label = GetLabel(n_BtnLabel, btn);
            if (label != null)
            {
                label.text = GetUINameByIndex(BtnType[i]);
            }
            GameObject recommand = GetGameObject(n_BtnRecommand, btn);
            if (recommand != null)
            {
                recommand.SetActive(BtnRecommand.Contains(BtnType[i]));
            }
            GameObject tip = GetGameObject(n_HuoDongTipIcon, btn);
            if (tip != null)
            {
                // Tips start hidden; OnTabTip shows one when its activity tip reports active.
                tip.SetActive(false);
            }
            UIEventListener.Get(btn).onClick = OnBtnClick;
            BtnDic.Add(btn);
        }
        m_BtnGrid.Reposition();
    }

    private void OnBtnClick(GameObject go)
    {
        // BtnDic and BtnType share indexes, so the clicked button's position gives its window
        // type.
        int index = BtnDic.IndexOf(go);
        if (index >= 0 && index < BtnType.Count)
        {
            ClickButtonByIndex((E_UIWindows_Type)BtnType[index]);
        }
    }

    /// <summary>
    /// 选中页签并打开它的页
    /// </summary>
    public void ClickButtonByIndex(E_UIWindows_Type type)
    {
        // A type that is not among the tabs is ignored: no page opens and the selection stays as
        // it was.
        int index = BtnType.IndexOf((int)type);
        if (index < 0)
        {
            return;
        }
        for (int i = 0; i < BtnDic.Count; i++)
        {
            // Only the chosen button shows its select mark; all others are hidden.
            GameObject select = GetGameObject(n_BtnSelect, BtnDic[i]);
            if (select != null)
            {
                select.SetActive(i == index);
            }
        }
        OpenPanel((int)type);
    }

    /// <summary>
    /// 打开一页 (window type)
    /// </summary>
    public virtual void OpenPanel(int type)
    {
        // Closing the current page first keeps at most one page window open.
        CloseCurUI();
        curUIType = (E_UIWindows_Type)type;
        DalbeNo.UI(curUIType, true, false);
    }

    /// <summary>
    /// 关闭当前页
    /// </summary>
    protected void CloseCurUI()
    {
        // NONE means no page is open. After closing, curUIType returns to NONE, so a second call
        // does nothing.
        if (curUIType == E_UIWindows_Type.NONE)
        {
            return;
        }
        TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(curUIType);
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
        curUIType = E_UIWindows_Type.NONE;
    }

    /// <summary>
    /// 页签红点: each tab listens to the activity tip of its FuLiTab row.
    /// </summary>
    public virtual void RegistActivityTip()
    {
        for (int i = 0; i < BtnType.Count; i++)
        {
            int tipIndex = FuLiTabVO.GetAvtivityTipIndex(BtnType[i]);
            // Tabs whose tip index is 0 or less get no red point.
            if (tipIndex > 0)
            {
                ActivityTipManager.RegActivityTipItem(tipIndex, OnTabTip);
            }
        }
    }

    /// <summary>
    /// Unregisters with the same OnTabTip delegate and the same tip indexes used in
    /// RegistActivityTip, so BtnType must still hold the tabs when this runs.
    /// </summary>
    public virtual void ClearActivityTip()
    {
        for (int i = 0; i < BtnType.Count; i++)
        {
            int tipIndex = FuLiTabVO.GetAvtivityTipIndex(BtnType[i]);
            if (tipIndex > 0)
            {
                ActivityTipManager.UnRegActivityTipItem(tipIndex, OnTabTip);
            }
        }
    }

    private void OnTabTip(int type, ActivityTipItem args)
    {
        // Bounded by both lists because BtnDic stays empty when the buttons could not be built.
        // Every tab with the matching tip index is updated, and a null args hides its point.
        for (int i = 0; i < BtnType.Count && i < BtnDic.Count; i++)
        {
            if (FuLiTabVO.GetAvtivityTipIndex(BtnType[i]) == type)
            {
                GameObject tip = GetGameObject(n_HuoDongTipIcon, BtnDic[i]);
                if (tip != null)
                {
                    tip.SetActive(args != null && args.IsActive);
                }
            }
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        IsOnClose = true;
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        // Order matters: the tips are unregistered while BtnType still lists the tabs, and the
        // open page closes together with its host.
        ClearActivityTip();
        CloseCurUI();
        BtnDic.Clear();
        base.Close();
    }
}
