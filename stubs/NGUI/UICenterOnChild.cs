// Stand-in for the NGUI UICenterOnChild: springs the scroll view so that one child of this object
// (the one asked for, or after a drag the nearest) sits in the middle of the view.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    private const float SpringStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    [System.NonSerialized]
    private UIScrollView m_ScrollView;

    void Start()
    {
        Recenter();
    }

    private UIScrollView scrollView
    {
        get
        {
            if (m_ScrollView == null)
            {
                m_ScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
                if (m_ScrollView != null)
                {
                    m_ScrollView.centerOnChild = this;
                }
            }
            return m_ScrollView;
        }
    }

    /// <summary>
    /// Centres on the active child nearest to the middle of the view.
    /// </summary>
    internal void Recenter()
    {
        UIScrollView sv = scrollView;
        if (sv == null || sv.panel == null)
        {
            return;
        }
        Vector3 center = PanelCenter(sv.panel);
        Transform trans = transform;
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeInHierarchy)
            {
                continue;
            }
            float d = (t.position - center).sqrMagnitude;
            if (d < min)
            {
                min = d;
                closest = t;
            }
        }
        if (closest != null)
        {
            CenterOn(closest);
        }
    }

    /// <summary>
    /// Springs the view so target is in its middle and reports it through onCenter.
    /// </summary>
    public void CenterOn(Transform target)
    {
        UIScrollView sv = scrollView;
        if (target == null || sv == null || sv.panel == null)
        {
            return;
        }
        Transform panelTrans = sv.panel.transform;
        Vector3 cp = panelTrans.InverseTransformPoint(target.position);
        Vector3 cc = panelTrans.InverseTransformPoint(PanelCenter(sv.panel));
        Vector3 localOffset = cp - cc;
        if (!sv.shouldMoveHorizontally)
        {
            localOffset.x = 0f;
        }
        if (!sv.shouldMoveVertically)
        {
            localOffset.y = 0f;
        }
        localOffset.z = 0f;
        SpringPanel.Begin(sv.panel.gameObject, panelTrans.localPosition - localOffset, SpringStrength).onFinished = onFinished;
        if (onCenter != null)
        {
            onCenter(target.gameObject);
        }
    }

    private static Vector3 PanelCenter(UIPanel panel)
    {
        Vector4 clip = panel.finalClipRegion;
        return panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
    }
}
