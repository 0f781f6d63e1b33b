using UnityEngine;

/// <summary>
/// 特效渲染层次: keeps the render queue of the renderer on its object just behind or in front
/// of the widgets of its panel (backWidget's panel, else the panel above), or above all UI.
/// </summary>
public class TMUIRendererWidget : MonoBehaviour
{
    /// <summary>
    /// 界面的起始渲染队列 (NGUI's transparent queue).
    /// </summary>
    public const int UI_RENDER_QUEUE = 3000;
    public const int OVERLAY_RENDER_QUEUE = 4000;

    public TMUIRendererQueue queue = TMUIRendererQueue.InFrontOfWidget;
    public UIWidget backWidget;

    private int m_nRenderQueue = -1;

    /// <summary>
    /// 当前渲染队列
    /// </summary>
    public int renderQueue
    {
        get { return m_nRenderQueue; }
    }

    void Start()
    {
        Refresh();
    }

    void LateUpdate()
    {
        Refresh();
    }

    public void Refresh()
    {
        int baseQueue = UI_RENDER_QUEUE;
        UIPanel panel = backWidget != null ? NGUITools.FindInParents<UIPanel>(backWidget.gameObject) : NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel != null)
        {
            baseQueue = panel.startingRenderQueue;
        }
        int rq;
        switch (queue)
        {
            case TMUIRendererQueue.BehindWidget:
                rq = baseQueue - 1;
                break;
            case TMUIRendererQueue.Overlay:
                rq = OVERLAY_RENDER_QUEUE;
                break;
            default:
                rq = baseQueue + 1;
                break;
        }
        m_nRenderQueue = rq;
        Renderer r = GetComponent<Renderer>();
        if (r != null && r.sharedMaterial != null)
        {
            r.sharedMaterial.renderQueue = rq;
        }
    }
}
