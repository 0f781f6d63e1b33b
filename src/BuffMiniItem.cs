using Server.Data;
using UnityEngine;

/// <summary>
/// Buff小图标项 of the buff list: the buff, its icon (under BuffObj) and the remaining time label.
/// </summary>
public class BuffMiniItem : MonoBehaviour
{
    /// <summary>
    /// 图标的父节点
    /// </summary>
    public GameObject BuffObj;

    /// <summary>
    /// 剩余时间 (the icon's tooltip time text)
    /// </summary>
    public UILabel LeftTime;

    private BuffData m_BuffData;
    private GStillIcon m_Icon;

    public BuffData GetBuffData()
    {
        return m_BuffData;
    }

    public void SetBuffData(BuffData buffData)
    {
        m_BuffData = buffData;
        RefreshLeftTime();
    }

    public void SetBuffIcon(GStillIcon icon)
    {
        if (m_Icon != null && m_Icon != icon)
        {
            Destroy(m_Icon.gameObject);
        }
        m_Icon = icon;
    }

    private void Update()
    {
        RefreshLeftTime();
    }

    private void RefreshLeftTime()
    {
        if (LeftTime == null || m_BuffData == null)
        {
            return;
        }
        int left = m_BuffData.EndRealTime > 0 ? Mathf.Max(0, (int)(m_BuffData.EndRealTime - Time.realtimeSinceStartup)) : m_BuffData.RemainTime;
        LeftTime.text = left > 0 ? UIHelper.FormatSecs(left) : string.Empty;
    }
}
