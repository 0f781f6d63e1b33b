using UnityEngine;

/// <summary>
/// 全屏适配: keeps the widget on its object (a blurred background, a mask) as large as the
/// screen in UI units, so it covers the whole screen whatever the screen's shape.
/// </summary>
public class TMUIAdaption : MonoBehaviour
{
    private int m_nLastWidth = -1;
    private int m_nLastHeight = -1;

    void Start()
    {
        Adapt();
    }

    void Update()
    {
        if (Screen.width != m_nLastWidth || Screen.height != m_nLastHeight)
        {
            Adapt();
        }
    }

    public void Adapt()
    {
        m_nLastWidth = Screen.width;
        m_nLastHeight = Screen.height;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null || m_nLastHeight <= 0)
        {
            return;
        }
        int height = m_nLastHeight;
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null && root.manualHeight > 0)
        {
            height = root.manualHeight;
        }
        widget.height = height;
        widget.width = Mathf.CeilToInt((float)height * m_nLastWidth / m_nLastHeight);
    }
}
