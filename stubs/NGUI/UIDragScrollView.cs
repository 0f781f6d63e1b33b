// Stand-in for the NGUI UIDragScrollView: passes the presses and drags its object receives on to a
// scroll view, so dragging an item scrolls the list it is in.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private UIScrollView target
    {
        get
        {
            if (scrollView == null)
            {
                scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            }
            return scrollView;
        }
    }

    void OnPress(bool pressed)
    {
        UIScrollView sv = target;
        if (sv != null && enabled)
        {
            sv.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = target;
        if (sv != null && enabled)
        {
            sv.Drag(delta);
        }
    }
}
