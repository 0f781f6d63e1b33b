// Stand-in for the game's TweenDrawRegion: tweens how much of the sprite on its object is drawn
// (0 none, 1 all), cut from the right, or from the left when oneToZero is set.
using UnityEngine;

public class TweenDrawRegion : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public bool oneToZero;

    private UIBasicSprite m_Sprite;
    private float m_Value = 1f;

    private UIBasicSprite cachedSprite
    {
        get
        {
            if (m_Sprite == null)
            {
                UIBasicSprite[] sprites = GetComponents<UIBasicSprite>();
                m_Sprite = sprites.Length > 0 ? sprites[0] : null;
            }
            return m_Sprite;
        }
    }

    public float value
    {
        get { return m_Value; }
        set
        {
            m_Value = Mathf.Clamp01(value);
            if (cachedSprite != null)
            {
                cachedSprite.drawRegion = oneToZero
                    ? new Vector4(1f - m_Value, 0f, 1f, 1f)
                    : new Vector4(0f, 0f, m_Value, 1f);
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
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
