// Stand-in for the NGUI UIButtonScale: scales its target while the button is pressed (a short
// TweenScale to the pressed scale and back).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    private Vector3 m_Scale;
    private bool m_Started;

    void Start()
    {
        if (m_Started)
        {
            return;
        }
        m_Started = true;
        if (tweenTarget == null)
        {
            tweenTarget = transform;
        }
        m_Scale = tweenTarget.localScale;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            return;
        }
        Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(m_Scale, pressed) : m_Scale);
    }
}
