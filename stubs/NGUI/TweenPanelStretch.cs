// Stand-in for the game's TweenPanelStretch: tweens the size of the clip rectangle of the panel on
// its object (a panel opening out).
using UnityEngine;

/// <summary>
/// Tweens the first UIPanel's base clip size, keeping its x and y; without a panel the size is only
/// stored and read back.
/// </summary>
public class TweenPanelStretch : UITweener
{
    public Vector2 from;
    public Vector2 to;

    private UIPanel m_Panel;
    private Vector2 m_Size;

    private UIPanel cachedPanel
    {
        get
        {
            if (m_Panel == null)
            {
                UIPanel[] panels = GetComponents<UIPanel>();
                m_Panel = panels.Length > 0 ? panels[0] : null;
            }
            return m_Panel;
        }
    }

    public Vector2 value
    {
        get
        {
            if (cachedPanel == null)
            {
                return m_Size;
            }
            Vector4 cr = cachedPanel.baseClipRegion;
            return new Vector2(cr.z, cr.w);
        }
        set
        {
            m_Size = value;
            if (cachedPanel != null)
            {
                Vector4 cr = cachedPanel.baseClipRegion;
                cachedPanel.baseClipRegion = new Vector4(cr.x, cr.y, value.x, value.y);
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Vector2.Lerp(from, to, factor);
    }

    protected override void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value;
    }
}
