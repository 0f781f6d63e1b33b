// Stand-in for the NGUI UIWidget: a rectangle of width x height around its pivot, with colour,
// alpha and depth. Nothing is drawn; the values are kept and used for layout (bounds, grids).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color m_Color = Color.white;
    protected Pivot m_Pivot = Pivot.Center;
    protected int m_Width = 100;
    protected int m_Height = 100;
    protected int m_Depth;

    [System.NonSerialized]
    private UIPanel m_Panel;

    public virtual Color color
    {
        get { return m_Color; }
        set { m_Color = value; }
    }

    public override float alpha
    {
        get { return m_Color.a; }
        set
        {
            Color c = m_Color;
            c.a = value;
            color = c;
        }
    }

    public virtual Pivot pivot
    {
        get { return m_Pivot; }
        set
        {
            if (m_Pivot == value)
            {
                return;
            }
            // The corners stay where they are: the position moves with the pivot.
            Vector2 before = NGUIMath.GetPivotOffset(m_Pivot);
            m_Pivot = value;
            Vector2 after = NGUIMath.GetPivotOffset(m_Pivot);
            Vector3 shift = new Vector3((after.x - before.x) * m_Width, (after.y - before.y) * m_Height, 0f);
            Transform t = transform;
            t.localPosition = t.localPosition + Vector3.Scale(shift, t.localScale);
        }
    }

    /// <summary>
    /// Where the pivot lies in the rectangle: (0,0) bottom left, (1,1) top right.
    /// </summary>
    internal Vector2 pivotOffset
    {
        get { return NGUIMath.GetPivotOffset(m_Pivot); }
    }

    protected virtual int minWidth
    {
        get { return 2; }
    }

    protected virtual int minHeight
    {
        get { return 2; }
    }

    public int width
    {
        get { return m_Width; }
        set
        {
            int min = minWidth;
            m_Width = value < min ? min : value;
            OnSizeChanged();
        }
    }

    public int height
    {
        get { return m_Height; }
        set
        {
            int min = minHeight;
            m_Height = value < min ? min : value;
            OnSizeChanged();
        }
    }

    public int depth
    {
        get { return m_Depth; }
        set { m_Depth = value; }
    }

    /// <summary>
    /// The panel that draws this widget: the nearest one above it until removed from it.
    /// </summary>
    public UIPanel panel
    {
        get
        {
            if (m_Panel == null)
            {
                m_Panel = NGUITools.FindInParents<UIPanel>(gameObject);
            }
            return m_Panel;
        }
    }

    /// <summary>
    /// The four corners in the widget's own space: bottom left, top left, top right, bottom right.
    /// </summary>
    internal Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * m_Width;
            float y0 = -po.y * m_Height;
            float x1 = x0 + m_Width;
            float y1 = y0 + m_Height;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    public void SetDimensions(int w, int h)
    {
        m_Width = w < minWidth ? minWidth : w;
        m_Height = h < minHeight ? minHeight : h;
        OnSizeChanged();
    }

    protected virtual void OnSizeChanged()
    {
    }

    /// <summary>
    /// Asks for the geometry to be rebuilt; the stand-in draws nothing, so only derived values
    /// (such as a label's printed size) are refreshed.
    /// </summary>
    public virtual void Invalidate(bool includeChildren)
    {
        if (includeChildren)
        {
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
            for (int i = 0; i < widgets.Length; i++)
            {
                if (widgets[i] != this)
                {
                    widgets[i].Invalidate(false);
                }
            }
        }
    }

    public void RemoveFromPanel()
    {
        m_Panel = null;
    }

    /// <summary>
    /// Snaps the position to whole pixels and the scale to 1 (sprites and textures also take the
    /// size of their image).
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        t.localPosition = pos;
        Vector3 ls = t.localScale;
        t.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
    }
}
