/*
 * Keeps a tip background's height in step with its label. Awake fills missing references from the
 * hierarchy, taking the first child UILabel and a UISprite on the same object. Resize sets the
 * background height to the label height plus padding above and below.
 */
using UnityEngine;

/// <summary>
/// 属性说明的浮动提示：文字(AttribTxt)和跟着文字高度伸缩的背景
/// </summary>
public class ShowTipsCtrl : MonoBehaviour
{
    public UILabel AttribTxt;

    /// <summary>
    /// 背景
    /// </summary>
    public UIWidget Background;

    /// <summary>
    /// 文字上下留的边
    /// </summary>
    public int Padding = 20;

    private void Awake()
    {
        if (AttribTxt == null)
        {
            AttribTxt = GetComponentInChildren<UILabel>();
        }
        if (Background == null)
        {
            Background = GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// 文字改了以后把背景调到文字的高度
    /// </summary>
    public void Resize()
    {
        if (AttribTxt == null || Background == null)
        {
            return;
        }
        // With a 60-pixel label and Padding 20, the background becomes 100 pixels. Nothing here
        // watches the label, so Resize must be called after each text change.
        Background.height = AttribTxt.height + Padding * 2;
    }
}
