using UnityEngine;

/// <summary>
/// 界面特效: the effect objects under it show only once ShowEffect is set, with their render
/// queue kept in front of the UI (TMUIRendererWidget).
/// </summary>
public class UIRenderQueue : MonoBehaviour
{
    private bool m_bShowEffect = false;

    public bool ShowEffect
    {
        get { return m_bShowEffect; }
        set
        {
            m_bShowEffect = value;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (value)
                {
                    NGUITools.AddMissingComponent<TMUIRendererWidget>(child).queue = TMUIRendererQueue.InFrontOfWidget;
                }
                child.SetActive(value);
            }
        }
    }
}
