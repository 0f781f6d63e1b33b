// Stand-in for the NGUI UIPanel: the container that draws its widgets, with depth, alpha and an
// optional clip rectangle (centre and size in baseClipRegion, moved by clipOffset when scrolled).
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    /// <summary>
    /// How the render queue of the panel's draw calls is chosen (kept; nothing is drawn).
    /// </summary>
    public enum RenderQueue
    {
        Automatic,
        StartAt,
        Explicit,
    }

    /// <summary>
    /// Called whenever the clip rectangle is moved (the panel was scrolled).
    /// </summary>
    public OnClippingMoved onClipMove;

    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;

    private float m_Alpha = 1f;
    private int m_Depth;
    private UIDrawCall.Clipping m_Clipping = UIDrawCall.Clipping.None;
    private Vector4 m_ClipRange = new Vector4(0f, 0f, 300f, 200f);
    private Vector2 m_ClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return m_Alpha; }
        set { m_Alpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return m_Depth; }
        set { m_Depth = value; }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return m_Clipping; }
        set { m_Clipping = value; }
    }

    /// <summary>
    /// Centre (x, y) and size (z, w) of the clip rectangle before scrolling.
    /// </summary>
    public Vector4 baseClipRegion
    {
        get { return m_ClipRange; }
        set
        {
            m_ClipRange = value;
            if (onClipMove != null)
            {
                onClipMove(this);
            }
        }
    }

    /// <summary>
    /// Old name of baseClipRegion.
    /// </summary>
    public Vector4 clipRange
    {
        get { return baseClipRegion; }
        set { baseClipRegion = value; }
    }

    public Vector2 clipOffset
    {
        get { return m_ClipOffset; }
        set
        {
            if (m_ClipOffset == value)
            {
                return;
            }
            m_ClipOffset = value;
            if (onClipMove != null)
            {
                onClipMove(this);
            }
        }
    }

    /// <summary>
    /// The clip rectangle where it is now: base region moved by the clip offset.
    /// </summary>
    internal Vector4 finalClipRegion
    {
        get
        {
            Vector4 cr = m_ClipRange;
            return new Vector4(cr.x + m_ClipOffset.x, cr.y + m_ClipOffset.y, cr.z, cr.w);
        }
    }

    /// <summary>
    /// Size of the visible area: the clip rectangle, or the screen when the panel does not clip.
    /// </summary>
    public Vector2 GetViewSize()
    {
        if (m_Clipping != UIDrawCall.Clipping.None)
        {
            return new Vector2(m_ClipRange.z, m_ClipRange.w);
        }
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null)
        {
            float h = root.activeHeight;
            float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
            return new Vector2(w, h);
        }
        return new Vector2(Screen.width, Screen.height);
    }

    /// <summary>
    /// Rebuilds the draw calls now; the stand-in draws nothing, so only the widgets' derived
    /// values are brought up to date.
    /// </summary>
    public void Refresh()
    {
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>(false);
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].Invalidate(false);
        }
    }
}
