// Stand-in for the NGUI UIProgressBar: a value from 0 to 1 shown by its foreground widget (a filled
// sprite's fill amount, or the share of the widget drawn); a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    [System.NonSerialized]
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected float m_Value = 1f;

    public float value
    {
        get { return m_Value; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (m_Value == val)
            {
                return;
            }
            m_Value = val;
            ForceUpdate();
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    /// <summary>
    /// Shows the value and reports it once to onChange.
    /// </summary>
    void Start()
    {
        ForceUpdate();
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    /// <summary>
    /// Shows the value on the foreground widget.
    /// </summary>
    private void ForceUpdate()
    {
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite == null)
        {
            return;
        }
        if (sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = m_Value;
        }
        else
        {
            sprite.drawRegion = new Vector4(0f, 0f, m_Value, 1f);
        }
    }
}
