// Stand-in for the NGUI UIEventListener: a component that turns the input messages sent to its
// object (OnClick, OnPress, OnDrag …, raised through SendMessage or UICamera.Notify) into delegates.
using UnityEngine;

/// <summary>
/// Forwards click, press, hover and drag messages to delegates; unlike the NGUI listener, this stub
/// has no handlers for select, scroll, key, drop, submit or double-click, so those messages reach
/// no delegate.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    [System.NonSerialized]
    public object parameter;

    public VoidDelegate onClick;
    public VoidDelegate onDragStart;
    public VoidDelegate onDragEnd;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public VectorDelegate onDrag;

    private bool isColliderEnabled
    {
        get
        {
            Collider[] colliders = GetComponents<Collider>();
            return colliders.Length == 0 || colliders[0].enabled;
        }
    }

    void OnClick()
    {
        if (isColliderEnabled && onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (isColliderEnabled && onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnHover(bool isOver)
    {
        if (isColliderEnabled && onHover != null)
        {
            onHover(gameObject, isOver);
        }
    }

    void OnDragStart()
    {
        if (onDragStart != null)
        {
            onDragStart(gameObject);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    void OnDragEnd()
    {
        if (onDragEnd != null)
        {
            onDragEnd(gameObject);
        }
    }

    /// <summary>
    /// The listener of the object, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}
