/*
 * Sets up one floating tip: it clamps the style, colours the label from StyleColors, and shows
 * only the matching style icon. It also attaches an unparented tip under the given root.
 */
using UnityEngine;

/// <summary>
/// 婚戒培养时飘出的提示字：tipsLabel 飘字；InitData 按样式(0 普通，1..3 幸运/暴击等)选颜色，
/// 样式 1..3 另在 root 下放一个样式图标(子节点 Style1..Style3)
/// </summary>
public class TipsUI : MonoBehaviour
{
    public UILabel tipsLabel;

    /// <summary>
    /// 样式
    /// </summary>
    public int Style;

    public string Text = string.Empty;

    /// <summary>
    /// Indexed by style, so valid styles are 0 to 3, one per entry.
    /// </summary>
    private static readonly Color[] StyleColors = new Color[]
    {
        new Color(1f, 1f, 1f),
        new Color(0.48f, 0.89f, 0.48f),
        new Color(0.31f, 0.67f, 1f),
        new Color(1f, 0.6f, 0.1f),
    };

    private void Awake()
    {
        if (tipsLabel == null)
        {
            tipsLabel = GetComponentInChildren<UILabel>();
        }
    }

    /// <summary>
    /// 设置样式和文字；root 为飘字所在的界面根
    /// </summary>
    public void InitData(int style, string text, GameObject root)
    {
        // InitData can run before Awake on a fresh instance, so the label is looked up here too.
        if (tipsLabel == null)
        {
            tipsLabel = GetComponentInChildren<UILabel>();
        }
        // Out-of-range styles fall back to 0; for example, style 5 or -1 gives white with no icon.
        Style = style < 0 || style >= StyleColors.Length ? 0 : style;
        Text = text ?? string.Empty;
        if (tipsLabel != null)
        {
            tipsLabel.color = StyleColors[Style];
        }
        // Starts at 1 because style 0 has no icon, so for style 0 every icon is hidden.
        for (int i = 1; i < StyleColors.Length; i++)
        {
            Transform icon = transform.Find("Style" + i);
            if (icon != null)
            {
                icon.gameObject.SetActive(i == Style);
            }
        }
        // A tip that already has a parent keeps it; only an unparented tip is attached to root.
        if (root != null && transform.parent == null)
        {
            transform.parent = root.transform;
            // Setting the parent keeps the world scale, so the local scale is reset to match the
            // new root.
            transform.localScale = Vector3.one;
        }
    }
}
