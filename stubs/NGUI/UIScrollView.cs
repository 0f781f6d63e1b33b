// Stand-in for the NGUI UIScrollView: a clipped panel whose content is moved by moving the panel
// (its position) and, the other way, its clip offset, so the children keep their own coordinates.
// Scrolls only along an axis on which the content is larger than the view.
using UnityEngine;

public class UIScrollView : MonoBehaviour, IRecoverable
{
    public delegate void OnDragNotification();

    /// <summary>
    /// Saved scroll position: the panel's position and clip offset.
    /// </summary>
    private class ScrollContextData : ContextDataBase
    {
        public Vector3 position;
        public Vector2 clipOffset;
    }

    public bool disableDragIfFits;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;
    internal UICenterOnChild centerOnChild;

    private UIPanel m_Panel;

    public UIPanel panel
    {
        get
        {
            if (m_Panel == null)
            {
                // A scroll view always comes with its panel.
                m_Panel = GetComponent<UIPanel>();
                if (m_Panel == null)
                {
                    m_Panel = gameObject.AddComponent<UIPanel>();
                }
            }
            return m_Panel;
        }
    }

    /// <summary>
    /// The box around the content, in the scroll view's space.
    /// </summary>
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
    }

    private Vector2 viewSize
    {
        get { return panel != null ? panel.GetViewSize() : Vector2.zero; }
    }

    public bool shouldMoveVertically
    {
        get { return bounds.size.y > viewSize.y; }
    }

    internal bool shouldMoveHorizontally
    {
        get { return bounds.size.x > viewSize.x; }
    }

    /// <summary>
    /// True when the content does not fit in the view, so it can be scrolled.
    /// </summary>
    public bool IsFullToScroll()
    {
        return shouldMoveVertically || shouldMoveHorizontally;
    }

    /// <summary>
    /// Whether the view shows the bottom and the top end of the content.
    /// </summary>
    public void IsOnTopOrBottom(ref bool isBottom, ref bool isTop)
    {
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        Vector2 size = viewSize;
        float top = clip.y + size.y * 0.5f;
        float bottom = clip.y - size.y * 0.5f;
        isTop = top >= b.max.y - 1f;
        isBottom = bottom <= b.min.y + 1f;
    }

    /// <summary>
    /// Moves the content by relative; the clip rectangle moves the other way.
    /// </summary>
    internal void MoveRelative(Vector3 relative)
    {
        Transform t = transform;
        t.localPosition = t.localPosition + relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
        UpdateScrollbars();
    }

    /// <summary>
    /// Scrolls so the top left of the content is at the top left of the view.
    /// </summary>
    public void ResetPosition()
    {
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        Vector2 size = viewSize;
        Vector3 move = Vector3.zero;
        if (b.size.y > size.y)
        {
            move.y = (clip.y + size.y * 0.5f) - b.max.y;
        }
        if (b.size.x > size.x)
        {
            move.x = (clip.x - size.x * 0.5f) - b.min.x;
        }
        MoveRelative(move);
    }

    /// <summary>
    /// Scrolls so the bottom of the content is at the bottom of the view.
    /// </summary>
    public void MoveToEnd()
    {
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        Vector2 size = viewSize;
        if (b.size.y <= size.y)
        {
            return;
        }
        float move = (clip.y - size.y * 0.5f) - b.min.y;
        MoveRelative(new Vector3(0f, move, 0f));
    }

    /// <summary>
    /// Keeps the view inside the content after a drag (move is how far the view has to go; the
    /// content goes the other way).
    /// </summary>
    private void RestrictWithinBounds()
    {
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        Vector2 size = viewSize;
        Vector3 move = Vector3.zero;
        if (b.size.y > size.y)
        {
            float top = clip.y + size.y * 0.5f;
            float bottom = clip.y - size.y * 0.5f;
            if (top > b.max.y)
            {
                move.y = b.max.y - top;
            }
            else if (bottom < b.min.y)
            {
                move.y = b.min.y - bottom;
            }
        }
        if (b.size.x > size.x)
        {
            float left = clip.x - size.x * 0.5f;
            float right = clip.x + size.x * 0.5f;
            if (left < b.min.x)
            {
                move.x = b.min.x - left;
            }
            else if (right > b.max.x)
            {
                move.x = b.max.x - right;
            }
        }
        if (move != Vector3.zero)
        {
            MoveRelative(-move);
        }
    }

    /// <summary>
    /// A touch on the content was pressed or released; a release ends the drag.
    /// </summary>
    internal void Press(bool pressed)
    {
        if (pressed)
        {
            return;
        }
        RestrictWithinBounds();
        if (centerOnChild != null)
        {
            centerOnChild.Recenter();
        }
        if (onDragFinished != null)
        {
            onDragFinished();
        }
    }

    /// <summary>
    /// The content was dragged by delta (UI units).
    /// </summary>
    internal void Drag(Vector2 delta)
    {
        if (disableDragIfFits && !IsFullToScroll())
        {
            return;
        }
        Vector3 move = Vector3.zero;
        if (shouldMoveHorizontally)
        {
            move.x = delta.x;
        }
        if (shouldMoveVertically)
        {
            move.y = delta.y;
        }
        if (move != Vector3.zero)
        {
            MoveRelative(move);
        }
    }

    private void UpdateScrollbars()
    {
        if (verticalScrollBar == null)
        {
            return;
        }
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        Vector2 size = viewSize;
        float range = b.size.y - size.y;
        if (range <= 0f)
        {
            return;
        }
        float top = clip.y + size.y * 0.5f;
        verticalScrollBar.value = (b.max.y - top) / range;
    }

    public ContextDataBase SaveContext()
    {
        ScrollContextData data = new ScrollContextData();
        data.position = transform.localPosition;
        data.clipOffset = panel.clipOffset;
        return data;
    }

    public void LoadContext(ContextDataBase context)
    {
        ScrollContextData data = context as ScrollContextData;
        if (data == null)
        {
            return;
        }
        transform.localPosition = data.position;
        panel.clipOffset = data.clipOffset;
        UpdateScrollbars();
    }
}
