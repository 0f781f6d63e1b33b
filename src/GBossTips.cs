/*
 * Shows a text and counts down time seconds; when the countdown ends, or on a click, it raises
 * DPSelectedItem with ID 0.
 */
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// 首领提示: 显示一段文字, time 秒后 (或点确定) 通过 DPSelectedItem 通知关闭
/// </summary>
public class GBossTips : MonoBehaviour
{
    public UILabel textLabel;

    public UILabel timeLabel;

    /// <summary>
    /// 关闭提示 (到时或点击)
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    private float m_LeftTime = 0f;

    public void Init(string text, float time)
    {
        if (textLabel == null)
        {
            // Without an assigned textLabel, the first UILabel found on this object or its
            // children is used.
            textLabel = GetComponentInChildren<UILabel>();
        }
        if (textLabel != null)
        {
            textLabel.text = text;
        }
        m_LeftTime = time;
    }

    void Update()
    {
        // A time of 0 or less never counts down or fires on its own.
        if (m_LeftTime <= 0f)
        {
            return;
        }
        m_LeftTime -= Time.deltaTime;
        if (timeLabel != null)
        {
            // The label shows whole seconds rounded up: 2.3 seconds left shows "3", and a negative
            // remainder shows "0".
            timeLabel.text = Mathf.CeilToInt(Mathf.Max(0f, m_LeftTime)).ToString();
        }
        if (m_LeftTime <= 0f)
        {
            Select();
        }
    }

    void OnClick()
    {
        Select();
    }

    private void Select()
    {
        // Zeroing the time stops Update, so the countdown fires at most once; a click raises the
        // event again each time.
        m_LeftTime = 0f;
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs() { ID = 0 });
        }
    }
}
