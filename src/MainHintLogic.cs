/*
 * Shows short hint lines on the top-level hint window, at most HINT_MAX_SHOW at a time.
 * AddHintText puts new text in m_WaitQueue and opens the window if it is closed. ShowWaitingHints
 * moves queued items into m_ShowList by cloning the hidden template under the grid. Update counts
 * down each shown item's LeftTime and destroys the item at zero, which frees a slot for the next
 * queued one. Until the layout has loaded, the grid and template are null, so the queue waits and
 * OnUILoadFinish drains it.
 */
using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 主界面提示文字: texts float in the middle of the screen one after another (Super.HintMainText).
/// A goods hint may carry the goods and its count, a buff hint the buff id and level.
/// </summary>
public class MainHintLogic : TMUIBase
{
    public enum HintIconType
    {
        Goods,
        Buff,
    }

    /// <summary>
    /// Per-hint state; Obj is null while the hint waits and holds the clone once the hint is shown.
    /// </summary>
    private class HintItem
    {
        public string Text;
        public int HintType;
        public HintIconType IconType;
        public int GoodsID;
        public int GoodsCount;
        /// <summary>
        /// Counted down only while the item is in m_ShowList, so time spent in the queue is not
        /// deducted.
        /// </summary>
        public float LeftTime;
        public GameObject Obj;
    }

    protected const string n_HintGrid = "HintGrid";
    protected const string n_HintItem = "HintItem";
    protected const string n_HintText = "HintText";
    protected const string n_HintIcon = "HintIcon";

    /// <summary>
    /// 每条提示显示的秒数
    /// </summary>
    private const float HINT_SHOW_TIME = 2.0f;

    /// <summary>
    /// 同时显示的提示条数, the rest wait in order.
    /// </summary>
    private const int HINT_MAX_SHOW = 4;

    private UIGrid m_HintGrid;
    private GameObject m_HintItem;

    private List<HintItem> m_ShowList = new List<HintItem>();
    private Queue<HintItem> m_WaitQueue = new Queue<HintItem>();

    public MainHintLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MainHint;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MaxLevel;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_MAINHINT_PATH);
        OpenForm();
    }

    /// <summary>
    /// The template is deactivated once found so that only its clones show. If the grid or template
    /// is not found, ShowWaitingHints does nothing.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_HintGrid = GetGrid(n_HintGrid);
        m_HintItem = GetGameObject(n_HintItem);
        if (m_HintItem != null)
        {
            m_HintItem.SetActive(false);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowWaitingHints();
    }

    /// <summary>
    /// 添加一条提示. The same text already on screen only gets its time renewed.
    /// </summary>
    public void AddHintText(string text, int hintType, HintIconType iconType, int goodsID, int goodsCount)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // Only texts already shown are checked; the same text still waiting in the queue is queued
        // a second time.
        for (int i = 0; i < m_ShowList.Count; i++)
        {
            if (m_ShowList[i].Text == text)
            {
                // Renewing resets to the full HINT_SHOW_TIME, so a hint with 0.5 s left goes back
                // to 2 s and keeps its place in the grid.
                m_ShowList[i].LeftTime = HINT_SHOW_TIME;
                return;
            }
        }

        HintItem item = new HintItem();
        item.Text = text;
        item.HintType = hintType;
        item.IconType = iconType;
        item.GoodsID = goodsID;
        item.GoodsCount = goodsCount;
        item.LeftTime = HINT_SHOW_TIME;
        m_WaitQueue.Enqueue(item);

        if (!isOpen())
        {
            Open();
        }
        // If Open has only started loading, the grid is still missing and this returns at once;
        // OnUILoadFinish shows the queued items later.
        ShowWaitingHints();
    }

    public override void Update(float deltaTime)
    {
        bool bChanged = false;
        // Walks backwards so that RemoveAt does not skip the item after a removed one.
        for (int i = m_ShowList.Count - 1; i >= 0; i--)
        {
            HintItem item = m_ShowList[i];
            item.LeftTime -= deltaTime;
            if (item.LeftTime <= 0)
            {
                if (item.Obj != null)
                {
                    Destroy(item.Obj);
                }
                m_ShowList.RemoveAt(i);
                bChanged = true;
            }
        }
        if (bChanged)
        {
            ShowWaitingHints();
            if (m_HintGrid != null)
            {
                m_HintGrid.Reposition();
            }
        }
    }

    private void ShowWaitingHints()
    {
        if (m_HintGrid == null || m_HintItem == null)
        {
            return;
        }
        // With 4 shown and 3 waiting nothing moves. When one hint expires, Update calls this and
        // exactly one waiting hint takes the free slot.
        while (m_ShowList.Count < HINT_MAX_SHOW && m_WaitQueue.Count > 0)
        {
            HintItem item = m_WaitQueue.Dequeue();
            item.Obj = NGUITools.AddChild(m_HintGrid.gameObject, m_HintItem);
            // The suffix is the list count before the add, so names can repeat after earlier hints
            // expire.
            item.Obj.name = n_HintItem + m_ShowList.Count;
            item.Obj.SetActive(true);

            UILabel label = GetLabel(n_HintText, item.Obj);
            if (label != null)
            {
                label.text = item.Text;
            }
            // 物品提示带物品图标, buff 提示带 buff 图标; 没有时隐藏
            UISprite icon = GetSprite(n_HintIcon, item.Obj);
            if (icon != null)
            {
                // A buff hint takes its sprite name from HintType and a goods hint from GoodsID.
                // An ID of 0 or less, or any other combination, hides the icon.
                if (item.IconType == HintIconType.Buff && item.HintType > 0)
                {
                    icon.spriteName = "Buff_" + item.HintType;
                    icon.gameObject.SetActive(true);
                }
                else if (item.IconType == HintIconType.Goods && item.GoodsID > 0)
                {
                    icon.spriteName = item.GoodsID.ToString();
                    icon.gameObject.SetActive(true);
                }
                else
                {
                    icon.gameObject.SetActive(false);
                }
            }
            m_ShowList.Add(item);
        }
        m_HintGrid.Reposition();
    }

    public override void Close()
    {
        // 正在显示的提示随界面销毁, 等待中的提示保留到下次打开
        m_ShowList.Clear();
        base.Close();
    }
}
