/*
 * Sets up the anti-addiction window's body. Assigning BodyBackgroundURL shows the image on a child
 * ShowNetImage, and InitPartSize resizes the body widget. Both look up their component on first
 * use if it was not assigned.
 */
using UnityEngine;

/// <summary>
/// 防沉迷窗口的内容: 背景图和大小
/// </summary>
public class FangChenMiPart : MonoBehaviour
{
    public ShowNetImage bodyBackground;

    public UIWidget bodyWidget;

    private ImageURL m_BodyBackgroundURL;

    /// <summary>
    /// 背景图, 设置时立即显示
    /// </summary>
    public ImageURL BodyBackgroundURL
    {
        get { return m_BodyBackgroundURL; }
        set
        {
            m_BodyBackgroundURL = value;
            if (bodyBackground == null)
            {
                bodyBackground = GetComponentInChildren<ShowNetImage>();
            }
            // A null URL is still stored, but no call is made to show it.
            if (value != null && bodyBackground != null)
            {
                value.ShowOn(bodyBackground);
            }
        }
    }

    /// <summary>
    /// 内容区的宽和高
    /// </summary>
    public void InitPartSize(int width, int height)
    {
        if (bodyWidget == null)
        {
            bodyWidget = GetComponent<UIWidget>();
        }
        if (bodyWidget != null)
        {
            bodyWidget.width = width;
            bodyWidget.height = height;
        }
    }
}
