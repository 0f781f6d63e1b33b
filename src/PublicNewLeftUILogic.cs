/*
 * Builds one tab per allBtnData entry from a hidden template, highlights the tab of
 * CurOpenWindowType, and opens another window when its tab is clicked. Callers set allBtnData,
 * CurOpenWindowType and isUseTween before Open, because the tabs are only built in OnUILoadFinish;
 * a later change of CurOpenWindowType needs RefreshBtn. ScrollViewMoveToEnd scrolls at once when
 * the tabs are open, or sets a flag that the next load uses. Close empties the tab map, and
 * CloseByPublicUIDelegate, called with the public UI type, also closes the public frames.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 公共左侧页签: the tabs of one system (DalbeNo.OpenPublicLeftUISystemType). allBtnData holds the
/// system's visible windows (window type -> label); a tab opens its window, the tab of CurOpenWindowType
/// is highlighted.
/// </summary>
public class PublicNewLeftUILogic : TMUIBase
{
    /// <summary>
    /// 左侧栏飞入时间 (seconds); the windows' own buttons start moving after it.
    /// </summary>
    public const float LeftUITweenTime = 0.3f;

    /// <summary>
    /// 页签按钮飞入时间
    /// </summary>
    public const float ButtonTweenDuration = 0.2f;

    /// <summary>
    /// 相邻页签按钮飞入的间隔
    /// </summary>
    public const float ButtonTweenInterval = 0.05f;

    protected const string n_BtnGrid = "BtnGrid";
    protected const string n_BtnItem = "BtnItem";
    protected const string n_BtnLabel = "BtnLabel";
    protected const string n_BtnSelect = "BtnSelect";
    protected const string n_ScrollView = "ScrollView";

    public DalbeNo.E_System_Type systemType = DalbeNo.E_System_Type.NONE;

    /// <summary>
    /// 页签: window type -> label
    /// </summary>
    public Dictionary<int, string> allBtnData = null;

    public bool isUseTween = false;

    public E_UIWindows_Type CurOpenWindowType = E_UIWindows_Type.NONE;

    /// <summary>
    /// 通过公共界面关闭: closes the tabs together with the frame (E_UIWindows_PublicUI) around them.
    /// </summary>
    public Action<E_UIWindows_Type> CloseByPublicUIDelegate = null;

    private UIGrid m_BtnGrid;
    private GameObject m_BtnItem;
    private UIScrollView m_ScrollView;
    private Dictionary<int, GameObject> m_BtnObjs = new Dictionary<int, GameObject>();
    private float m_TweenDelay = LeftUITweenTime;
    private bool m_MoveToEnd = false;

    public PublicNewLeftUILogic()
    {
        CloseByPublicUIDelegate = OnCloseByPublicUI;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PublicNewLeftUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        // Set on every open, so a ResetDelay from an earlier open does not carry over; without
        // tween the delay is zero.
        m_TweenDelay = isUseTween ? LeftUITweenTime : 0f;
        base.Open();
        LoadUIByPath(UIConst.UI_PUBLICNEWLEFT_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_BtnGrid = GetGrid(n_BtnGrid);
        m_BtnItem = GetGameObject(n_BtnItem);
        m_ScrollView = GetUIScrollView(n_ScrollView);
        if (m_BtnItem != null)
        {
            m_BtnItem.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitBtns();
        RefreshBtn();
        if (m_MoveToEnd && m_ScrollView != null)
        {
            m_ScrollView.MoveToEnd();
        }
        // Cleared even when there is no scroll view, so one request applies to one load only.
        m_MoveToEnd = false;
    }

    private void InitBtns()
    {
        // Reset first so a reload maps only the current system's tabs; without the data, the grid
        // or the template, nothing is built.
        m_BtnObjs.Clear();
        if (m_BtnGrid == null || m_BtnItem == null || allBtnData == null)
        {
            return;
        }
        foreach (KeyValuePair<int, string> kv in allBtnData)
        {
            GameObject btn = NGUITools.AddChild(m_BtnGrid.gameObject, m_BtnItem);
            // Each tab is named by its window type (key 12 gives BtnItem12) and stored under the
            // same key in m_BtnObjs, so a click can be traced back to its window.
            btn.name = n_BtnItem + kv.Key;
            btn.SetActive(true);
            UILabel label = GetLabel(n_BtnLabel, btn);
            if (label != null)
            {
                label.text = kv.Value;
            }
            UIEventListener.Get(btn).onClick = OnBtnClick;
            m_BtnObjs[kv.Key] = btn;
        }
        m_BtnGrid.Reposition();
    }

    /// <summary>
    /// 刷新页签选中状态
    /// </summary>
    public void RefreshBtn()
    {
        foreach (KeyValuePair<int, GameObject> kv in m_BtnObjs)
        {
            GameObject select = GetGameObject(n_BtnSelect, kv.Value);
            if (select != null)
            {
                // Only the tab whose key equals the current window type is marked; if no key
                // matches, no tab is marked.
                select.SetActive(kv.Key == (int)CurOpenWindowType);
            }
        }
    }

    private void OnBtnClick(GameObject go)
    {
        // Finds the clicked tab by its object. A click on the current tab, or on one for which
        // PublicNewLeftFuctionIsOpen returns false, does nothing.
        foreach (KeyValuePair<int, GameObject> kv in m_BtnObjs)
        {
            if (kv.Value == go)
            {
                if (kv.Key != (int)CurOpenWindowType && DalbeNo.PublicNewLeftFuctionIsOpen((E_UIWindows_Type)kv.Key))
                {
                    DalbeNo.UI((E_UIWindows_Type)kv.Key, true, false, false, false);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 取消页签的飞入延时, so a close that follows happens at once.
    /// </summary>
    public void ResetDelay()
    {
        m_TweenDelay = 0f;
    }

    /// <summary>
    /// Called with the public UI type, it also closes the public frame and its top bar when they
    /// are open; any other type closes only the tabs.
    /// </summary>
    private void OnCloseByPublicUI(E_UIWindows_Type type)
    {
        if (type == E_UIWindows_Type.E_UIWindows_PublicUI)
        {
            GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
            if (frame.m_iPublicUILogic != null && frame.m_iPublicUILogic.isOpen())
            {
                frame.m_iPublicUILogic.Close();
            }
            if (frame.m_iPublicTopUILogic != null && frame.m_iPublicTopUILogic.isOpen())
            {
                frame.m_iPublicTopUILogic.Close();
            }
        }
        if (isOpen())
        {
            Close();
        }
    }

    /// <summary>
    /// 页签列表滚到最后 (the last tabs of a long system), on the open tabs or on their next load.
    /// </summary>
    public static void ScrollViewMoveToEnd()
    {
        // Goes through the frame's shared instance, so no reference is needed. When the tabs are
        // open the list moves now; otherwise m_MoveToEnd is honoured in the next OnUILoadFinish.
        PublicNewLeftUILogic left = GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic;
        if (left == null)
        {
            return;
        }
        if (left.isOpen() && left.m_ScrollView != null)
        {
            left.m_ScrollView.MoveToEnd();
        }
        else
        {
            left.m_MoveToEnd = true;
        }
    }

    public override void Close()
    {
        // Emptied so that RefreshBtn and clicks see no tabs from the closed view.
        m_BtnObjs.Clear();
        base.Close();
    }
}
