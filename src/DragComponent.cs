using UnityEngine;

/// <summary>
/// 拖拽转动: dragging on its object (a background) turns target around its y axis while the
/// component is enabled.
/// </summary>
public class DragComponent : MonoBehaviour
{
    public Transform target;
    public float speed = 0.5f;

    void OnDrag(Vector2 delta)
    {
        if (!enabled || target == null)
        {
            return;
        }
        target.localEulerAngles = target.localEulerAngles + new Vector3(0f, -delta.x * speed, 0f);
    }
}
