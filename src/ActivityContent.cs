/*
 * Shows a panel and writes a title into its Title label, then hides the panel again. Open
 * remembers the panel so a later Close can hide it, and Close forgets it, so a second Close does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 副本项展开后的活动内容: Open 显示内容面板并写上标题 (面板下的子对象 Title), Close 收起.
/// </summary>
public class ActivityContent : MonoBehaviour
{
    private TMUIModulePanel m_Panel;

    public void Open(TMUIModulePanel panel, string title)
    {
        m_Panel = panel;
        if (null == m_Panel)
        {
            return;
        }
        m_Panel.gameObject.SetActive(true);
        Transform t = m_Panel.transform.Find("Title");
        UILabel label = null != t ? t.GetComponent<UILabel>() : null;
        if (null != label)
        {
            label.text = title ?? string.Empty;
        }
    }

    public void Close()
    {
        if (null != m_Panel)
        {
            m_Panel.gameObject.SetActive(false);
        }
        m_Panel = null;
    }
}
