using System;
using UnityEngine;

/// <summary>
/// 界面模块面板: sits on the root of a window or item prefab and lists its named controls, so
/// the look-ups (TMUIBase.GetLabel, GameObject.GetLabel …) find them by name. It also holds the
/// window's tab buttons and the child panels whose depth follows the window.
/// </summary>
public class TMUIModulePanel : MonoBehaviour
{
    /// <summary>
    /// 子面板: a panel whose depth is kept RelativeDepth above the window's depth.
    /// </summary>
    [Serializable]
    public class UIPanelaItem
    {
        public UIPanel m_aUIPanel;
        public int RelativeDepth;
    }

    /// <summary>
    /// 页签: a tab button and its label.
    /// </summary>
    [Serializable]
    public class TabButton
    {
        public TMButton imageBtn;
        public UILabel label;
        public GameObject activeObj;
    }

    public UILabel[] m_allUILabel;
    public UIButton[] m_allUIButton;
    public UIToggle[] m_allUIToggle;
    public UIProgressBar[] m_allUIProgressBar;
    public TMButton[] m_allTMButton;
    public UISprite[] m_allUISprite;
    // 引擎给新加的组件的序列化数组是空数组(不是null): 没有列出控件的条目模板没有子控件
    public GameObject[] m_allGameObject = new GameObject[0];
    public UIPanelaItem[] m_allChildUIPanel;

    public TabButton[] tabs;

    /// <summary>
    /// 显示回调: true when the panel becomes active, false when it is hidden.
    /// </summary>
    public Action<bool> Callback;

    private Func<int, bool> m_SelectedTab = null;
    private int m_nCurTab = -1;

    public int CurTab
    {
        get { return m_nCurTab; }
    }

    void OnEnable()
    {
        if (Callback != null)
        {
            Callback(true);
        }
    }

    void OnDisable()
    {
        if (Callback != null)
        {
            Callback(false);
        }
    }

    /// <summary>
    /// 初始化页签: a click on a tab asks selectedTab; when it agrees the tab becomes the
    /// active one. defaultTab is selected at once.
    /// </summary>
    public void InItTabStateControlForOpenUI(Func<int, bool> selectedTab, int defaultTab)
    {
        m_SelectedTab = selectedTab;
        m_nCurTab = -1;
        if (tabs != null)
        {
            for (int i = 0; i < tabs.Length; i++)
            {
                if (tabs[i] == null || tabs[i].imageBtn == null)
                {
                    continue;
                }
                int index = i;
                tabs[i].imageBtn.MouseLeftButtonUp = delegate(GameObject go)
                {
                    SelectTab(index);
                };
            }
        }
        SelectTab(defaultTab);
    }

    /// <summary>
    /// 选择页签, as a click on it.
    /// </summary>
    public void SelectTab(int index)
    {
        if (m_SelectedTab != null && !m_SelectedTab(index))
        {
            return;
        }
        ShowActiveTab(index);
    }

    /// <summary>
    /// 强制选中页签: the tab is shown active whatever the handler answers.
    /// </summary>
    public void ForceActiveTab(int index)
    {
        if (m_SelectedTab != null)
        {
            m_SelectedTab(index);
        }
        ShowActiveTab(index);
    }

    private void ShowActiveTab(int index)
    {
        m_nCurTab = index;
        if (tabs == null)
        {
            return;
        }
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i] == null)
            {
                continue;
            }
            if (tabs[i].activeObj != null)
            {
                tabs[i].activeObj.SetActive(i == index);
            }
            if (tabs[i].label != null)
            {
                tabs[i].label.applyGradient = (i != index);
            }
        }
    }
}
