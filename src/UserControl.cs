using System;
using UnityEngine;

/// <summary>
/// 用户控件: a part shown in a child window; it asks its owner to close the window through
/// ChildWindowClose.
/// </summary>
public class UserControl : MonoBehaviour
{
    public Func<object, EventArgs, bool> ChildWindowClose;

    protected virtual void Awake()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 初始化控件: the part sets up its controls (texts, look-ups) when it wakes.
    /// </summary>
    protected virtual void InitializeComponent()
    {
    }

    /// <summary>
    /// 所在窗口: the child window holding the part, else the object above it.
    /// </summary>
    public GameObject parent
    {
        get
        {
            GChildWindow win = NGUITools.FindInParents<GChildWindow>(gameObject);
            if (win != null)
            {
                return win.gameObject;
            }
            return transform.parent != null ? transform.parent.gameObject : null;
        }
    }

    /// <summary>
    /// 关闭所在的子窗口
    /// </summary>
    public bool CloseWindow()
    {
        if (ChildWindowClose != null)
        {
            return ChildWindowClose(this, EventArgs.Empty);
        }
        return false;
    }
}
