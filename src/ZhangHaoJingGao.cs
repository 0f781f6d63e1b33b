/*
 * A component that fills in the hint text, binds the confirm button and can run a countdown on it.
 * ShowInfo must be called first because it sets the deadline; until then Update does nothing.
 * Update redraws the remaining seconds each frame and confirms on its own when time runs out.
 * Confirm acts at most once per ShowInfo, whether it comes from a click or from the timeout.
 */
using System;
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// 账号违规警告: 提示文字和确定按钮 (子对象 HintLabel、ComfirmBtn, 按钮文字在 ComfirmBtn/Label 上).
/// DaoJiShiBl 时按钮上倒数 T 秒, 数完等于按了确定. 确定时 MyMessageBoxPartReturn 为 1, 向拥有者报告
/// ID 为 Operate 的选中项, 再调 ButtonClick.
/// </summary>
public class ZhangHaoJingGao : MonoBehaviour
{
    public string HintText = string.Empty;
    public string HintComfirmIconText = string.Empty;
    public int T = 30;
    public bool DaoJiShiBl = true;
    public int Operate = 0;

    public DPSelectedItemEventHandler DPSelectedItem;
    public EventHandler ButtonClick;

    public int MyMessageBoxPartReturn = 0;

    /// <summary>
    /// An absolute realtimeSinceStartup deadline. The value -1 means there is no countdown, and
    /// Update then does nothing.
    /// </summary>
    private float m_EndTime = -1f;
    private bool m_Done = false;

    public void ShowInfo()
    {
        m_Done = false;
        MyMessageBoxPartReturn = 0;
        UILabel hint = GetLabel("HintLabel");
        if (null != hint)
        {
            hint.text = HintText;
        }
        Transform btn = transform.Find("ComfirmBtn");
        if (null != btn)
        {
            UIEventListener.Get(btn.gameObject).onClick = delegate(GameObject go) { Confirm(); };
        }
        // realtimeSinceStartup keeps running while timeScale is zero, so the countdown still ends
        // when the game is paused. With T set to 30 and ShowInfo called at 100.0 s, the deadline
        // is 130.0 s.
        m_EndTime = DaoJiShiBl && T > 0 ? Time.realtimeSinceStartup + T : -1f;
        RefreshButtonText();
    }

    void Update()
    {
        if (m_Done || m_EndTime < 0f)
        {
            return;
        }
        if (Time.realtimeSinceStartup >= m_EndTime)
        {
            Confirm();
            return;
        }
        RefreshButtonText();
    }

    private void RefreshButtonText()
    {
        UILabel label = GetLabel("ComfirmBtn/Label");
        if (null == label)
        {
            return;
        }
        if (m_EndTime >= 0f)
        {
            // Rounds up and clamps at zero, so 2.3 s left shows "(3)" and the label never goes
            // negative.
            int left = Mathf.CeilToInt(Mathf.Max(0f, m_EndTime - Time.realtimeSinceStartup));
            label.text = string.Format("{0}({1})", HintComfirmIconText, left);
        }
        else
        {
            label.text = HintComfirmIconText;
        }
    }

    private void Confirm()
    {
        // The click and the timeout can both reach this method, so the flag makes sure the owner
        // is notified only once.
        if (m_Done)
        {
            return;
        }
        m_Done = true;
        MyMessageBoxPartReturn = 1;
        if (null != DPSelectedItem)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            e.ID = Operate;
            DPSelectedItem(this, e);
        }
        if (null != ButtonClick)
        {
            ButtonClick(this, EventArgs.Empty);
        }
    }

    private UILabel GetLabel(string path)
    {
        Transform child = transform.Find(path);
        return null != child ? child.GetComponent<UILabel>() : null;
    }
}
