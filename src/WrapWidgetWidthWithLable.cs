/*
 * Sets containerWidget's width to contentWidget's width plus padding, rounded up, when UpdateWidth
 * or the Execute context menu runs.
 */
using UnityEngine;
#pragma warning disable 0618
public class WrapWidgetWidthWithLable : MonoBehaviour
{

    public UIWidget containerWidget;

    public UIWidget contentWidget;

    public float padding;

    void Start()
    {

    }

    [ContextMenu("Execute")]
    public void UpdateWidth()
    {
        if (!containerWidget || !contentWidget)
            return;
        containerWidget.width = Mathf.CeilToInt(contentWidget.width + padding);
    }
}
