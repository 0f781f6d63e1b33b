// Stand-in for the NGUI UIBasicSprite: the common part of sprites and textures (draw type, flip,
// fill amount, border, draw region and the game's grey-scale switch).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    protected Type m_Type = Type.Simple;
    protected Flip m_Flip = Flip.Nothing;
    protected float m_FillAmount = 1f;
    protected Vector4 m_Border = Vector4.zero;
    protected Vector4 m_DrawRegion = new Vector4(0f, 0f, 1f, 1f);
    protected bool m_GrayScale;

    public virtual Type type
    {
        get { return m_Type; }
        set { m_Type = value; }
    }

    public Flip flip
    {
        get { return m_Flip; }
        set { m_Flip = value; }
    }

    /// <summary>
    /// How much of a filled sprite shows, 0 to 1.
    /// </summary>
    public float fillAmount
    {
        get { return m_FillAmount; }
        set { m_FillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// Left, bottom, right and top border of a sliced image, in pixels.
    /// </summary>
    public virtual Vector4 border
    {
        get { return m_Border; }
        set { m_Border = value; }
    }

    /// <summary>
    /// The part of the rectangle that is drawn: x0, y0, x1, y1 from 0 to 1.
    /// </summary>
    internal Vector4 drawRegion
    {
        get { return m_DrawRegion; }
        set
        {
            m_DrawRegion = new Vector4(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y), Mathf.Clamp01(value.z), Mathf.Clamp01(value.w));
        }
    }

    /// <summary>
    /// Draws the image in shades of grey (a locked or unavailable look).
    /// </summary>
    public bool GrayScale
    {
        get { return m_GrayScale; }
        set { m_GrayScale = value; }
    }

    protected override int minWidth
    {
        get
        {
            if (m_Type == Type.Sliced || m_Type == Type.Advanced)
            {
                int min = Mathf.RoundToInt(m_Border.x + m_Border.z);
                return min > 2 ? min : 2;
            }
            return 2;
        }
    }

    protected override int minHeight
    {
        get
        {
            if (m_Type == Type.Sliced || m_Type == Type.Advanced)
            {
                int min = Mathf.RoundToInt(m_Border.y + m_Border.w);
                return min > 2 ? min : 2;
            }
            return 2;
        }
    }

    /// <summary>
    /// Rebuilds the geometry now instead of at the end of the frame.
    /// </summary>
    public void ManualUpdate()
    {
        Invalidate(false);
    }
}
