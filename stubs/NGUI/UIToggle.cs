// Stand-in for the NGUI UIToggle: a check box or, with a group number, one of a set of radio buttons.
// A change shows or hides its active sprite and runs onChange (UIToggle.current is the toggle).
// On a placeholder its active sprite is a blank child named Checkmark.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    /// <summary>
    /// Every enabled toggle.
    /// </summary>
    private static List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    [System.NonSerialized]
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnStateChange onStateChange;

    [System.NonSerialized]
    private bool m_IsActive = true;
    [System.NonSerialized]
    private bool m_Started;

    public bool value
    {
        get { return m_Started ? m_IsActive : startsActive; }
        set
        {
            if (!m_Started)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    void Awake()
    {
        // On a placeholder (no prefab), the checkmark is a blank child named Checkmark.
        if (activeSprite == null && gameObject.m_Placeholder)
        {
            activeSprite = transform.Find("Checkmark").GetComponent<UISprite>();
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        if (m_Started)
        {
            return;
        }
        m_IsActive = !startsActive;
        m_Started = true;
        Set(startsActive);
    }

    void OnClick()
    {
        Collider[] colliders = GetComponents<Collider>();
        if (enabled && (colliders.Length == 0 || colliders[0].enabled))
        {
            value = !value;
        }
    }

    /// <summary>
    /// Switches the toggle; switching one of a group on switches the others off.
    /// </summary>
    public void Set(bool state)
    {
        if (!m_Started)
        {
            m_IsActive = state;
            startsActive = state;
            if (activeSprite != null)
            {
                activeSprite.alpha = state ? 1f : 0f;
            }
            return;
        }
        if (m_IsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            UIToggle[] all = list.ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                if (all[i] != this && all[i].group == group)
                {
                    all[i].Set(false);
                }
            }
        }
        m_IsActive = state;
        if (activeSprite != null)
        {
            activeSprite.alpha = state ? 1f : 0f;
        }
        if (onStateChange != null)
        {
            onStateChange(state);
        }
        if (current == null)
        {
            UIToggle before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    /// <summary>
    /// Switches every toggle of the group off, even where the group cannot be empty.
    /// </summary>
    public static void ClearAllState(int group)
    {
        for (int i = 0; i < list.Count; i++)
        {
            UIToggle t = list[i];
            if (t != null && t.group == group)
            {
                t.Set(false);
            }
        }
    }
}
