/*
 * A top-level window that stacks short error messages. ShowErrorText opens the window if needed,
 * adds an item that lives for ShowSeconds, and keeps at most MaxCount items. Update counts each
 * item's time down and drops expired ones. RefreshText rebuilds one label from the remaining
 * items, colours each item's text from its colour and places the label at the newest item's
 * position. Text is written only after the layout load succeeds, so items added earlier appear
 * when OnUILoadFinish runs.
 */
using AldaRix.GameEngine.Logic;
using System.Text;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 系统错误提示
/// </summary>
public class SystemErrorTextUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public SystemErrorTextUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SystemErrorText;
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
        LoadUIByPath(UIConst.UI_SYSTEMERRORTEXT_PATH);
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
        Close();
    }

    /// <summary>
    /// 一条浮动错误文字
    /// </summary>
    public class ErrorTextItem
    {
        public int Index;
        public string Text;
        public uint Color;
        public int X;
        public int Y;
        public ShowGameInfoTypes InfoType;
        public float LeftTime;
    }

    /// <summary>
    /// 每条显示的秒数
    /// </summary>
    public const float ShowSeconds = 2.5f;

    /// <summary>
    /// 同时最多显示的条数
    /// </summary>
    public const int MaxCount = 3;

    public List<ErrorTextItem> Items = new List<ErrorTextItem>();

    private bool m_Loaded = false;

    /// <summary>
    /// 在 (x, y) 显示一条错误文字(x 或 y 为 -1 时在屏幕中间)，color 为 ARGB
    /// </summary>
    public void ShowErrorText(StageSL stage, int x, int y, uint color, string text, ShowGameInfoTypes infoType, int index)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // The window is opened only when closed, so messages already in Items are kept.
        if (!isOpen())
        {
            Open();
        }
        for (int i = Items.Count - 1; i >= 0; i--)
        {
            // A nonzero index replaces the earlier message with the same index; index 0 never
            // replaces anything, so those messages pile up.
            if (Items[i].Index == index && index != 0)
            {
                Items.RemoveAt(i);
            }
        }
        ErrorTextItem item = new ErrorTextItem();
        item.Index = index;
        item.Text = text;
        item.Color = color;
        item.X = x;
        item.Y = y;
        item.InfoType = infoType;
        item.LeftTime = ShowSeconds;
        Items.Add(item);
        // The oldest items are dropped first; with three shown, a fourth message removes the first
        // one added.
        while (Items.Count > MaxCount)
        {
            Items.RemoveAt(0);
        }
        RefreshText();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_Loaded = bSuccess;
        RefreshText();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (Items.Count == 0)
        {
            return;
        }
        bool changed = false;
        // The backward walk keeps RemoveAt from skipping the item after a removed one.
        for (int i = Items.Count - 1; i >= 0; i--)
        {
            Items[i].LeftTime -= deltaTime;
            if (Items[i].LeftTime <= 0)
            {
                Items.RemoveAt(i);
                changed = true;
            }
        }
        // The label is rebuilt only when something expired, not on every frame.
        if (changed)
        {
            RefreshText();
        }
    }

    private void RefreshText()
    {
        if (!m_Loaded)
        {
            return;
        }
        UILabel lbl = GetLabel("ErrorText_Lbl");
        if (lbl == null)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < Items.Count; i++)
        {
            if (i > 0)
            {
                sb.Append('\n');
            }
            // The mask keeps the low 24 bits, dropping the alpha from the ARGB value, and X6
            // writes them as six hex digits inside an NGUI colour tag; 0xFFFF0000 gives
            // [FF0000]text[-].
            sb.Append('[').Append((Items[i].Color & 0xFFFFFF).ToString("X6")).Append(']').Append(Items[i].Text).Append("[-]");
        }
        lbl.text = sb.ToString();
        ErrorTextItem last = Items.Count > 0 ? Items[Items.Count - 1] : null;
        // Only the newest item's position is used, and -1 in either coordinate leaves the label at
        // the centre.
        if (last != null && last.X != -1 && last.Y != -1)
        {
            // Y is negated when placed, so a larger y moves the label down.
            lbl.transform.localPosition = new Vector3(last.X, -last.Y, 0f);
        }
        else
        {
            lbl.transform.localPosition = Vector3.zero;
        }
    }
}
