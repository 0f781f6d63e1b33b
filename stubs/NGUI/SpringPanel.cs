// Stand-in for the NGUI SpringPanel: springs a scroll view's panel to a target position over the
// following frames (moving its clip offset along), then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    internal float strength = 10f;
    public OnFinished onFinished;

    private Vector3 m_Target = Vector3.zero;
    private bool m_HasTarget;
    [System.NonSerialized]
    private UIScrollView m_ScrollView;

    public Vector3 target
    {
        get { return m_Target; }
        set
        {
            m_Target = value;
            m_HasTarget = true;
        }
    }

    void Update()
    {
        // A spring that was never given a target has nowhere to go.
        if (!m_HasTarget)
        {
            enabled = false;
            return;
        }
        if (m_ScrollView == null)
        {
            m_ScrollView = GetComponent<UIScrollView>();
        }
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, m_Target, strength, Time.deltaTime);
        bool done = (after - m_Target).sqrMagnitude < 0.01f;
        if (done)
        {
            after = m_Target;
        }
        Vector3 offset = after - before;
        if (m_ScrollView != null)
        {
            m_ScrollView.MoveRelative(offset);
        }
        else
        {
            t.localPosition = after;
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                Vector2 co = panel.clipOffset;
                co.x -= offset.x;
                co.y -= offset.y;
                panel.clipOffset = co;
            }
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }

    /// <summary>
    /// Starts springing go's panel to pos.
    /// </summary>
    internal static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
