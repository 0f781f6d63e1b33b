/*
 * Drives a sprite button from Unity/NGUI input events. Awake subscribes to the object's
 * UIEventListener and fills in the target sprite and its normal sprite and color. Hover, press and
 * enable changes update private flags and then call Refresh. Refresh picks a sprite with the
 * priority disabled, pressed, hover, normal, and it applies the press tint. A click plays a button
 * sound and then raises MouseLeftButtonUp, but only while isEnabled holds.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 游戏按钮: an image button whose sprite follows its state (normal, hover, pressed,
/// disabled) and that raises MouseLeftButtonUp when clicked while enabled.
/// </summary>
public class TMButton : MonoBehaviour
{
    /// <summary>
    /// If left unset, Awake uses the first UISprite found in the children.
    /// </summary>
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    /// <summary>
    /// When true, every sprite change also calls MakePixelPerfect on the target, resizing it to the
    /// new image.
    /// </summary>
    public bool pixelSnap = true;

    /// <summary>
    /// 按下时变色
    /// </summary>
    public bool UsePressedColor = true;
    /// <summary>
    /// Applied by Refresh only while the button is both pressed and enabled. Otherwise the color
    /// captured in Awake is restored.
    /// </summary>
    public Color pressedColor = new Color(0.8f, 0.8f, 0.8f, 1f);

    /// <summary>
    /// 按钮标记, a value the screen keeps on the button.
    /// </summary>
    public string BtnTag = string.Empty;

    public UIAudioName AudioName = UIAudioName.NormalAudio;

    /// <summary>
    /// 普通样式的按钮 (MU2 style art)
    /// </summary>
    public bool isMU2Normal = false;

    public ButtonUpEventHandler MouseLeftButtonUp;

    /// <summary>
    /// 按下/抬起 (true when pressed)
    /// </summary>
    public UIEventListener.BoolDelegate OnPress;

    private bool m_bIsEnabled = true;
    private bool m_bPressed = false;
    private bool m_bHover = false;
    private UILabel m_Label = null;
    /// <summary>
    /// Captured once in Awake. Any color set on target later is overwritten by the next Refresh.
    /// </summary>
    private Color m_NormalColor = Color.white;

    /// <summary>
    /// Awake runs once per component, so the three handlers are subscribed only once. A blank
    /// normalSprite falls back to the sprite the target already shows.
    /// </summary>
    void Awake()
    {
        UIEventListener listener = UIEventListener.Get(gameObject);
        listener.onClick += HandleClick;
        listener.onPress += HandlePress;
        listener.onHover += HandleHover;
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
        if (target != null)
        {
            m_NormalColor = target.color;
            if (string.IsNullOrEmpty(normalSprite))
            {
                normalSprite = target.spriteName;
            }
        }
    }

    /// <summary>
    /// Unity calls Awake before OnEnable, so target is resolved here. This re-applies the state
    /// that was changed while the object was inactive.
    /// </summary>
    void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// 按钮文字的标签
    /// </summary>
    public UILabel Label
    {
        get
        {
            // The label is found on first use and cached. If none exists, the search repeats on
            // every access.
            if (m_Label == null)
            {
                m_Label = GetComponentInChildren<UILabel>();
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

    public bool isEnabled
    {
        get
        {
            // Turning off the collider elsewhere also makes this false, and that blocks hover,
            // press and click handling.
            Collider col = GetComponent<Collider>();
            return m_bIsEnabled && (col == null || col.enabled);
        }
        set
        {
            m_bIsEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
            // Press and hover are cleared on disable, so re-enabling shows the normal sprite
            // rather than a stale pressed one.
            if (!value)
            {
                m_bPressed = false;
                m_bHover = false;
            }
            Refresh();
        }
    }

    /// <summary>
    /// 按下状态; tab buttons set it to show the selected tab.
    /// </summary>
    public bool Pressed
    {
        get { return m_bPressed; }
        set
        {
            m_bPressed = value;
            Refresh();
        }
    }

    public string spriteName
    {
        // Returns what the target currently shows, which may be the hover or pressed image. The
        // setter, by contrast, changes only normalSprite.
        get { return target != null ? target.spriteName : string.Empty; }
        set
        {
            normalSprite = value;
            Refresh();
        }
    }

    /// <summary>
    /// 设置各状态的图片; an empty name keeps the normal one for that state.
    /// </summary>
    public void SetButtonBackgroundSprite(string normal, string hover = "", string pressed = "", string disabled = "")
    {
        normalSprite = normal;
        hoverSprite = hover;
        pressedSprite = pressed;
        disabledSprite = disabled;
        Refresh();
    }

    /// <summary>
    /// 刷新按钮图片 for the current state.
    /// </summary>
    public void Refresh()
    {
        if (target == null)
        {
            return;
        }
        // Example: the button is pressed, pressedSprite is empty and UsePressedColor is true. The
        // normal sprite is shown, tinted with pressedColor.
        string sprite = normalSprite;
        if (!m_bIsEnabled)
        {
            sprite = string.IsNullOrEmpty(disabledSprite) ? normalSprite : disabledSprite;
        }
        else if (m_bPressed)
        {
            sprite = string.IsNullOrEmpty(pressedSprite) ? normalSprite : pressedSprite;
        }
        else if (m_bHover)
        {
            sprite = string.IsNullOrEmpty(hoverSprite) ? normalSprite : hoverSprite;
        }
        // If the chosen sprite is still empty, because normalSprite is also empty, the target
        // keeps its current image, but the tint is still applied.
        if (!string.IsNullOrEmpty(sprite))
        {
            target.spriteName = sprite;
            if (pixelSnap)
            {
                target.MakePixelPerfect();
            }
        }
        target.color = (m_bPressed && UsePressedColor && m_bIsEnabled) ? pressedColor : m_NormalColor;
    }

    public void MakePixelPerfect()
    {
        if (target != null)
        {
            target.MakePixelPerfect();
        }
    }

    private void HandleHover(GameObject go, bool isOver)
    {
        if (!isEnabled)
        {
            return;
        }
        m_bHover = isOver;
        Refresh();
    }

    private void HandlePress(GameObject go, bool pressed)
    {
        if (!isEnabled)
        {
            return;
        }
        // OnPress is forwarded only while enabled, after the sprite has been updated.
        m_bPressed = pressed;
        Refresh();
        if (OnPress != null)
        {
            OnPress(gameObject, pressed);
        }
    }

    private void HandleClick(GameObject go)
    {
        if (!isEnabled)
        {
            return;
        }
        // Any AudioName other than these two plays no sound. The sound is recorded before
        // MouseLeftButtonUp runs.
        switch (AudioName)
        {
            case UIAudioName.NormalAudio:
                TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Button_Clickcommon");
                break;
            case UIAudioName.CloseWin:
                TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Button_Closecommon");
                break;
        }
        if (MouseLeftButtonUp != null)
        {
            MouseLeftButtonUp(gameObject);
        }
    }
}
