// Stand-in for the NGUI UIButton: a click runs onClick (UIButton.current is the button) while the
// button is enabled; the target sprite shows the normal, pressed or disabled sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public GameObject tweenTarget;
    [System.NonSerialized]
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>
    /// This sprite is never shown, because the stub has no hover handling; NGUI's button switches
    /// to it on hover.
    /// </summary>
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public Color disabledColor = Color.grey;

    private Color m_DefaultColor;
    private bool m_DefaultColorSet;

    private string m_NormalSprite;
    private bool m_NormalSet;

    private UISprite targetSprite
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            UISprite[] sprites = go.GetComponents<UISprite>();
            return sprites.Length > 0 ? sprites[0] : null;
        }
    }

    public string normalSprite
    {
        get
        {
            if (!m_NormalSet)
            {
                UISprite sp = targetSprite;
                m_NormalSprite = sp != null ? sp.spriteName : null;
                m_NormalSet = true;
            }
            return m_NormalSprite;
        }
        set
        {
            m_NormalSprite = value;
            m_NormalSet = true;
            SetSprite(isEnabled ? value : disabledSprite);
        }
    }

    /// <summary>
    /// Whether the button can be clicked: the component and its collider are enabled.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider[] colliders = GetComponents<Collider>();
            // No collider counts as enabled here, while NGUI's button reports false unless a 3D or
            // 2D collider is enabled.
            return colliders.Length == 0 || colliders[0].enabled;
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            string normal = normalSprite;
            Collider[] colliders = GetComponents<Collider>();
            if (colliders.Length > 0)
            {
                colliders[0].enabled = value;
            }
            else
            {
                enabled = value;
            }
            SetSprite(value ? normal : disabledSprite);
            SetColor(value);
        }
    }

    /// <summary>
    /// Tints the target widget with disabledColor while the button is disabled.
    /// </summary>
    private void SetColor(bool on)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UIWidget[] widgets = go.GetComponents<UIWidget>();
        if (widgets.Length == 0)
        {
            return;
        }
        if (!m_DefaultColorSet)
        {
            m_DefaultColor = widgets[0].color;
            m_DefaultColorSet = true;
        }
        // The colour is set at once, where NGUI's button tweens it over its duration.
        widgets[0].color = on ? m_DefaultColor : disabledColor;
    }

    private void SetSprite(string sp)
    {
        UISprite sprite = targetSprite;
        if (sprite != null && !string.IsNullOrEmpty(sp))
        {
            sprite.spriteName = sp;
        }
    }

    void OnPress(bool isPressed)
    {
        if (!isEnabled)
        {
            return;
        }
        string normal = normalSprite;
        SetSprite(isPressed ? pressedSprite : normal);
    }

    void OnClick()
    {
        if (current != null || !isEnabled)
        {
            return;
        }
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}
