using System;
using UnityEngine;

/// <summary>
/// 子窗口: a window built in code around a content part (SetContent). Left/Top place it, the
/// Head*/Body* values size its title and body; a modal cover behind it catches clicks outside
/// (ChildWindowModalBakClick). Close hides it and raises ChildWindowClose.
/// </summary>
public class GChildWindow : MonoBehaviour
{
    /// <summary>
    /// 窗口层次计数: raised each time a child window is brought to the front.
    /// </summary>
    public static int ZZ = 0;

    public ChildWindowModalType ModalType = ChildWindowModalType.Translucent;
    public bool Modal = true;
    /// <summary>
    /// 对话框结果: the button the player closed a dialog with.
    /// </summary>
    public int DialogBoxReturn = 0;
    public object Tag;
    public Func<object, EventArgs, bool> ChildWindowClose;
    public Func<object, EventArgs, bool> ChildWindowModalBakClick;

    public double Left = 0;
    public double Top = 0;
    public double HeadLeft = 0;
    public double HeadTop = 0;
    public double HeadWidth = 0;
    public double HeadHeight = 0;
    public double BodyLeft = 0;
    public double BodyTop = 0;
    public double BodyWidth = 0;
    public double BodyHeight = 0;

    private GameObject m_BodyPresenter = null;
    private GameObject m_ModalBak = null;
    private UILabel m_TitleLabel = null;
    private string m_TitleText = string.Empty;
    private string m_ImgTitle = string.Empty;

    /// <summary>
    /// 内容容器: the object the content part is put under.
    /// </summary>
    public GameObject BodyPresenter
    {
        get
        {
            if (m_BodyPresenter == null)
            {
                m_BodyPresenter = new GameObject("BodyPresenter");
                m_BodyPresenter.layer = gameObject.layer;
                m_BodyPresenter.transform.parent = transform;
                m_BodyPresenter.transform.localPosition = Vector3.zero;
                m_BodyPresenter.transform.localScale = Vector3.one;
            }
            return m_BodyPresenter;
        }
    }

    /// <summary>
    /// 标题图片
    /// </summary>
    public string ImgTitle
    {
        get { return m_ImgTitle; }
        set
        {
            m_ImgTitle = value;
            ShowNetImage image = GetComponentInChildren<ShowNetImage>();
            if (image != null)
            {
                image.URL = value;
            }
        }
    }

    public float X
    {
        get { return transform.localPosition.x; }
        set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
    }

    public float Y
    {
        get { return transform.localPosition.y; }
        set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
    }

    public string TitleText
    {
        get { return m_TitleText; }
        set
        {
            m_TitleText = value;
            if (m_TitleLabel == null)
            {
                m_TitleLabel = GetComponentInChildren<UILabel>();
            }
            if (m_TitleLabel != null)
            {
                m_TitleLabel.text = value;
            }
        }
    }

    public bool Visibility
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public bool isOpen()
    {
        return this != null && gameObject.activeSelf;
    }

    void Start()
    {
        transform.localPosition = new Vector3((float)Left, -(float)Top, transform.localPosition.z);
        if (Modal && ModalType != ChildWindowModalType.None && m_ModalBak == null)
        {
            m_ModalBak = new GameObject("ModalBak");
            m_ModalBak.layer = gameObject.layer;
            m_ModalBak.transform.parent = transform;
            m_ModalBak.transform.localPosition = Vector3.zero;
            m_ModalBak.transform.localScale = Vector3.one;
            m_ModalBak.AddComponent<BoxCollider>();
            UIEventListener.Get(m_ModalBak).onClick = OnModalBakClick;
        }
    }

    private void OnModalBakClick(GameObject go)
    {
        if (ChildWindowModalBakClick != null)
        {
            ChildWindowModalBakClick(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 设置内容: puts part under presenter at (x, y) (y downwards).
    /// </summary>
    public void SetContent(GameObject presenter, Component part, double x = 0, double y = 0, bool keepScale = false)
    {
        if (presenter == null || part == null)
        {
            return;
        }
        Transform t = part.transform;
        t.parent = presenter.transform;
        t.localPosition = new Vector3((float)x, -(float)y, 0f);
        if (!keepScale)
        {
            t.localScale = Vector3.one;
        }
        part.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置层: the object and all below it go to the named layer.
    /// </summary>
    public void ResetLayer(Transform root, string layerName)
    {
        if (root == null)
        {
            return;
        }
        int layer = LayerMask.NameToLayer(layerName);
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; i++)
        {
            ResetLayer(root.GetChild(i), layerName);
        }
    }

    /// <summary>
    /// 通知关闭: hands the content's return value to the close callback (as DialogBoxReturn)
    /// without hiding the window; the owner closes it afterwards.
    /// </summary>
    public void NotifyClose(int dialogBoxReturn)
    {
        DialogBoxReturn = dialogBoxReturn;
        if (ChildWindowClose != null)
        {
            ChildWindowClose(this, EventArgs.Empty);
        }
    }

    public void Close()
    {
        Visibility = false;
        if (ChildWindowClose != null)
        {
            ChildWindowClose(this, EventArgs.Empty);
        }
    }
}

/// <summary>
/// 无标题子窗口
/// </summary>
public class NoTitleWindow : GChildWindow
{
}

/// <summary>
/// 无边框子窗口 (menus)
/// </summary>
public class NoBorderWindow : GChildWindow
{
}
