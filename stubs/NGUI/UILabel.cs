// Stand-in for the NGUI UILabel: a text widget. It keeps its text and styling, works out the size
// the text prints at (NGUIText) and resizes itself by its overflow rule.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    /// <summary>
    /// The game's own outline modes of the label shader.
    /// </summary>
    public enum RenderStyle
    {
        Normal,
        Outline,
        OUTLINE_COL,
    }

    private string m_Text = "";
    private int m_FontSize = 16;
    private Overflow m_Overflow = Overflow.ShrinkContent;
    private NGUIText.Alignment m_Alignment = NGUIText.Alignment.Automatic;
    private int m_SpacingX;
    private int m_SpacingY;
    private int m_MaxLineCount;
    private Vector2 m_PrintedSize = Vector2.zero;
    [System.NonSerialized]
    private bool m_Resizing;

    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public RenderStyle renderStyle = RenderStyle.Normal;

    /// <summary>
    /// Localization key the prefab fills the text from; cleared where the code sets the text itself.
    /// </summary>
    public string LabelPath;

    public string text
    {
        get { return m_Text; }
        set
        {
            string v = value == null ? "" : value;
            if (m_Text == v)
            {
                return;
            }
            m_Text = v;
            ProcessText();
        }
    }

    public int fontSize
    {
        get { return m_FontSize; }
        set
        {
            m_FontSize = Mathf.Clamp(value, 0, 256);
            ProcessText();
        }
    }

    public Overflow overflowMethod
    {
        get { return m_Overflow; }
        set
        {
            m_Overflow = value;
            ProcessText();
        }
    }

    public NGUIText.Alignment alignment
    {
        get { return m_Alignment; }
        set { m_Alignment = value; }
    }

    public int spacingX
    {
        get { return m_SpacingX; }
        set
        {
            m_SpacingX = value;
            ProcessText();
        }
    }

    public int spacingY
    {
        get { return m_SpacingY; }
        set
        {
            m_SpacingY = value;
            ProcessText();
        }
    }

    /// <summary>
    /// Most lines the label prints; 0 is no limit.
    /// </summary>
    public int maxLineCount
    {
        get { return m_MaxLineCount; }
        set
        {
            m_MaxLineCount = value < 0 ? 0 : value;
            ProcessText();
        }
    }

    /// <summary>
    /// Old name of the width a line wraps at.
    /// </summary>
    public int lineWidth
    {
        get { return width; }
        set { width = value; }
    }

    /// <summary>
    /// Size of the text as printed, in pixels.
    /// </summary>
    public Vector2 printedSize
    {
        get { return m_PrintedSize; }
    }

    protected override void OnSizeChanged()
    {
        ProcessText();
    }

    public override void Invalidate(bool includeChildren)
    {
        ProcessText();
        base.Invalidate(includeChildren);
    }

    /// <summary>
    /// Works out the printed size; a freely resizing label takes that size, a height-resizing
    /// label takes its height.
    /// </summary>
    private void ProcessText()
    {
        if (m_Resizing)
        {
            return;
        }
        m_Resizing = true;
        m_PrintedSize = NGUIText.CalculatePrintedSize(this, m_Text);
        if (m_Overflow == Overflow.ResizeFreely)
        {
            width = Mathf.CeilToInt(m_PrintedSize.x);
            height = Mathf.CeilToInt(m_PrintedSize.y);
        }
        else if (m_Overflow == Overflow.ResizeHeight)
        {
            height = Mathf.CeilToInt(m_PrintedSize.y);
        }
        m_Resizing = false;
    }
}
