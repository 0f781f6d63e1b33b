/*
 * Moves its GameObject sideways. A drag shifts the local x directly, SetTarget jumps at once, and
 * MoveToTarget starts a timed linear move that Update advances each frame. A drag or a SetTarget
 * cancels any running move. When the press is released, the current local position goes to
 * dragEndBack, so the caller can choose a target and move there.
 */
using System;
using UnityEngine;

/// <summary>
/// 横向拖动面板 (a strip of pages): dragging moves it sideways; when the drag ends dragEndBack
/// gets its position. SetTarget puts it at a position at once, MoveToTarget moves it there.
/// </summary>
public class HorizontalDragPanel : MonoBehaviour
{
    public Action<Vector3> dragEndBack;

    private bool m_bMoving = false;
    private Vector3 m_From;
    private Vector3 m_To;
    private float m_fDuration = 0f;
    private float m_fTime = 0f;
    private Action m_OnMoved = null;

    public void SetTarget(Vector3 target)
    {
        m_bMoving = false;
        m_OnMoved = null;
        transform.localPosition = target;
    }

    public void MoveToTarget(Vector3 target, float duration, Action onFinished = null)
    {
        // A duration of zero or less snaps at once and calls onFinished synchronously, which also
        // keeps Update from dividing by zero.
        if (duration <= 0f)
        {
            SetTarget(target);
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }
        m_From = transform.localPosition;
        m_To = target;
        m_fDuration = duration;
        m_fTime = 0f;
        m_OnMoved = onFinished;
        m_bMoving = true;
    }

    void Update()
    {
        if (!m_bMoving)
        {
            return;
        }
        m_fTime += Time.deltaTime;
        // Example: with a duration of 0.5 s, after 0.25 s t is 0.5 and the panel is halfway from
        // m_From to m_To; the clamp stops a long frame from overshooting.
        float t = Mathf.Clamp01(m_fTime / m_fDuration);
        transform.localPosition = Vector3.Lerp(m_From, m_To, t);
        if (t >= 1f)
        {
            m_bMoving = false;
            Action act = m_OnMoved;
            // The callback is cleared before it runs, so it can start another MoveToTarget without
            // its new callback being wiped.
            m_OnMoved = null;
            if (act != null)
            {
                act();
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Stops a running move without calling its onFinished; only x follows the drag.
        m_bMoving = false;
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x + delta.x, pos.y, pos.z);
    }

    void OnPress(bool pressed)
    {
        if (!pressed && dragEndBack != null)
        {
            dragEndBack(transform.localPosition);
        }
    }
}
