using UnityEngine;

/// <summary>
/// 文本块: a text shown through the UILabel of its object (or of a child).
/// </summary>
public class TextBlock : MonoBehaviour
{
    private UILabel m_Label = null;

    public UILabel Label
    {
        get
        {
            if (m_Label == null)
            {
                m_Label = GetComponent<UILabel>();
                if (m_Label == null)
                {
                    m_Label = GetComponentInChildren<UILabel>();
                }
            }
            return m_Label;
        }
    }

    public string Text
    {
        get { return Label != null ? Label.text : string.Empty; }
        set
        {
            if (Label != null)
            {
                Label.text = value;
            }
        }
    }

    public string text
    {
        get { return Text; }
        set { Text = value; }
    }

    /// <summary>
    /// 文字颜色, 0xRRGGBB.
    /// </summary>
    public uint textColor
    {
        set
        {
            if (Label != null)
            {
                Label.color = new Color(((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f, 1f);
            }
        }
    }

    public int FontSize
    {
        get { return Label != null ? Label.fontSize : 0; }
        set
        {
            if (Label != null)
            {
                Label.fontSize = value;
            }
        }
    }

    /// <summary>
    /// 实际高度 of the text shown.
    /// </summary>
    public int ActualHeight
    {
        get { return Label != null ? Label.height : 0; }
    }

    private int m_nLineHeight = 0;

    /// <summary>
    /// 行高: above 0 the lines stand that far apart (the label's line spacing is set from it);
    /// 0 keeps the label's own spacing.
    /// </summary>
    public int LineHeight
    {
        get { return m_nLineHeight; }
        set
        {
            m_nLineHeight = value;
            if (value > 0 && Label != null)
            {
                Label.spacingY = value - Label.fontSize;
            }
        }
    }

    /// <summary>
    /// 字间距 (x between letters, y between lines), on the label.
    /// </summary>
    public Vector2 _CharMargin
    {
        get { return Label != null ? new Vector2(Label.spacingX, Label.spacingY) : Vector2.zero; }
        set
        {
            if (Label != null)
            {
                Label.spacingX = Mathf.RoundToInt(value.x);
                Label.spacingY = Mathf.RoundToInt(value.y);
            }
        }
    }

    public Transform Parent
    {
        get { return transform.parent; }
    }

    public bool Visibility
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
