/*
 * Keeps one attribute's name, value, maximum and change, and writes each to its child label as
 * soon as it is set. Value and MaxValue share one refresh, so setting either redraws the combined
 * text. A missing child label is skipped, while the field still updates.
 */
using UnityEngine;

/// <summary>
/// 属性行: 名字, 当前值(有上限时显示为"当前-上限"), 变化量(大于0时显示"+变化量").
/// 文字在子对象 NameLabel、ValueLabel、DeltaLabel 上.
/// </summary>
public class CAttribute : MonoBehaviour
{
    private string m_Name = string.Empty;
    private long m_Value;
    private long m_MaxValue;
    private long m_DeltaValue;

    public string Name
    {
        get { return m_Name; }
        set
        {
            // Null becomes empty, so the getter never returns null.
            m_Name = value ?? string.Empty;
            UILabel label = GetLabel("NameLabel");
            if (null != label)
            {
                label.text = m_Name;
            }
        }
    }

    public long Value
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            RefreshValue();
        }
    }

    public long MaxValue
    {
        get { return m_MaxValue; }
        set
        {
            m_MaxValue = value;
            RefreshValue();
        }
    }

    public long DeltaValue
    {
        get { return m_DeltaValue; }
        set
        {
            m_DeltaValue = value;
            UILabel label = GetLabel("DeltaLabel");
            if (null != label)
            {
                // Only positive changes show; for example, 5 gives "+5", while zero or a negative
                // value clears and hides the label.
                label.text = m_DeltaValue > 0 ? "+" + m_DeltaValue : string.Empty;
                label.gameObject.SetActive(m_DeltaValue > 0);
            }
        }
    }

    private void RefreshValue()
    {
        UILabel label = GetLabel("ValueLabel");
        if (null != label)
        {
            // For example, value 80 with maximum 100 shows "80-100", and a maximum of 0 shows just
            // "80".
            label.text = m_MaxValue > 0 ? m_Value + "-" + m_MaxValue : m_Value.ToString();
        }
    }

    private UILabel GetLabel(string childName)
    {
        // Find looks only at this object's direct children, by name.
        Transform child = transform.Find(childName);
        return null != child ? child.GetComponent<UILabel>() : null;
    }
}
