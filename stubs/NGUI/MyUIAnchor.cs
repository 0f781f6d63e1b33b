// Stand-in for the game's MyUIAnchor: pins its object to a side or corner of the screen, moved by a
// pixel offset (UI units, in the UIRoot's design height).
using UnityEngine;

public class MyUIAnchor : MonoBehaviour
{
    public enum Anchor
    {
        TopLeft,
        Upper,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Anchor anchor = Anchor.Center;
    public Vector2 offset = Vector2.zero;

    void Update()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root == null)
        {
            return;
        }
        float h = root.activeHeight;
        float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
        Vector2 side = Vector2.zero;
        if (anchor == Anchor.TopLeft || anchor == Anchor.Left || anchor == Anchor.BottomLeft)
        {
            side.x = -0.5f;
        }
        else if (anchor == Anchor.TopRight || anchor == Anchor.Right || anchor == Anchor.BottomRight)
        {
            side.x = 0.5f;
        }
        if (anchor == Anchor.TopLeft || anchor == Anchor.Upper || anchor == Anchor.TopRight)
        {
            side.y = 0.5f;
        }
        else if (anchor == Anchor.BottomLeft || anchor == Anchor.Bottom || anchor == Anchor.BottomRight)
        {
            side.y = -0.5f;
        }
        Vector3 pos = root.transform.TransformPoint(new Vector3(side.x * w + offset.x, side.y * h + offset.y, 0f));
        Transform t = transform;
        Vector3 local = t.parent != null ? t.parent.InverseTransformPoint(pos) : pos;
        t.localPosition = new Vector3(local.x, local.y, t.localPosition.z);
    }
}
