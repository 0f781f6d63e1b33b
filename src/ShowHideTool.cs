/*
 * Small helpers that toggle a GameObject and set label text, and that ignore a null object or
 * label.
 */
using UnityEngine;

/// <summary>
/// 显示/隐藏界面对象的工具
/// </summary>
public static class ShowHideTool
{
    /// <summary>
    /// 显示或隐藏对象: 状态不同时才设置, force 时总是设置
    /// </summary>
    public static void SetObjEnable(GameObject go, bool enable, bool force = false)
    {
        if (null == go)
        {
            return;
        }
        if (force || go.activeSelf != enable)
        {
            go.SetActive(enable);
        }
    }

    /// <summary>
    /// 设置已翻译的文字
    /// </summary>
    public static void SetLocalizationText(UILabel label, string text)
    {
        if (null == label)
        {
            return;
        }
        // A null text becomes an empty string. The text is set as passed, with no lookup done
        // here.
        label.text = text ?? string.Empty;
    }
}
