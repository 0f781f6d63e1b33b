// Stand-in for the NGUI UIInput: an editable text field. The text is set by code or by the host's
// typed commands; it is cut to characterLimit, checked by onValidateLineCount, shown on its label
// (defaultText while empty) and reported through onChange; OnSubmit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate bool OnValidateLineCount(string text);

    public static UIInput current;

    private static UIInput s_Selection;

    public UILabel label;
    public int characterLimit;
    public OnValidateLineCount onValidateLineCount;
    [System.NonSerialized]
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [System.NonSerialized]
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    private string m_Value = "";
    private string m_DefaultText = "";

    public string value
    {
        get { return m_Value; }
        set
        {
            string v = value == null ? "" : value;
            if (characterLimit > 0 && v.Length > characterLimit)
            {
                v = v.Substring(0, characterLimit);
            }
            if (m_Value == v)
            {
                return;
            }
            if (onValidateLineCount != null && !onValidateLineCount(v))
            {
                return;
            }
            m_Value = v;
            UpdateLabel();
            ExecuteOnChange();
        }
    }

    /// <summary>
    /// Whether the field has the keyboard focus (typed text goes to the selected field).
    /// </summary>
    public bool isSelected
    {
        get { return s_Selection == this; }
        set
        {
            if (value)
            {
                s_Selection = this;
            }
            else if (s_Selection == this)
            {
                s_Selection = null;
            }
        }
    }

    /// <summary>
    /// Text shown while the field is empty.
    /// </summary>
    public string defaultText
    {
        get { return m_DefaultText; }
        set
        {
            m_DefaultText = value == null ? "" : value;
            UpdateLabel();
        }
    }

    void Awake()
    {
        // On a placeholder (no prefab), the label is a blank child named Label.
        if (label == null && gameObject.m_Placeholder)
        {
            label = transform.Find("Label").GetComponent<UILabel>();
        }
    }

    void Start()
    {
        // as the kit's own Init: the label's text at the start is the text shown while the field is empty
        if (label != null && m_DefaultText.Length == 0)
        {
            m_DefaultText = label.text ?? "";
        }
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(m_Value) ? m_DefaultText : m_Value;
        }
    }

    private void ExecuteOnChange()
    {
        if (current != null)
        {
            return;
        }
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }

    void OnSubmit()
    {
        if (current != null)
        {
            return;
        }
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }
}
