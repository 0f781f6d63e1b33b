// Stand-in for the NGUI UITable: lays its active children out in rows of `columns`, each cell as
// large as the widgets of that child (so children of different sizes line up without overlap).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public int columns;
    public Direction direction = Direction.Down;

    /// <summary>
    /// Custom: children are ordered by onCustomSort when one is given, and left in order otherwise.
    /// </summary>
    public Sorting sorting = Sorting.Custom;
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    /// <summary>
    /// This is never read, so the table is not kept inside its panel, as NGUI's table is when this
    /// is set.
    /// </summary>
    public bool keepWithinPanel;
    public Vector2 padding = Vector2.zero;
    public Comparison<Transform> onCustomSort;

    /// <summary>
    /// Lays the children out at the next Update.
    /// </summary>
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    /// <summary>
    /// This runs in Update and the component stays enabled, while NGUI's table lays out in
    /// LateUpdate and then disables itself until asked again.
    /// </summary>
    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; i++)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            // Names compare ordinally here, while NGUI's name sort uses the culture-aware
            // string.Compare, so some names can come out in a different order.
            list.Sort(delegate(Transform a, Transform b) { return string.Compare(a.name, b.name, StringComparison.Ordinal); });
        }
        else if (sorting == Sorting.Horizontal)
        {
            list.Sort(delegate(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); });
        }
        else if (sorting == Sorting.Vertical)
        {
            list.Sort(delegate(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });
        }
        else if (sorting == Sorting.Custom && onCustomSort != null)
        {
            list.Sort(onCustomSort);
        }
        return list;
    }

    /// <summary>
    /// Destroys every child.
    /// </summary>
    public void Clear()
    {
        NGUITools.DestroyGameObjectChild(gameObject);
    }

    public void Reposition()
    {
        repositionNow = false;
        RepositionVariableSize(GetChildList());
    }

    private void RepositionVariableSize(List<Transform> children)
    {
        float xOffset = 0f;
        float yOffset = 0f;
        int cols = columns > 0 ? children.Count / columns + 1 : 1;
        int rows = columns > 0 ? columns : children.Count;
        Bounds[,] bounds = new Bounds[cols, rows];
        Bounds[] boundsRows = new Bounds[rows];
        Bounds[] boundsCols = new Bounds[cols];
        int x = 0;
        int y = 0;
        for (int i = 0; i < children.Count; i++)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            bounds[y, x] = b;
            boundsRows[x].Encapsulate(b);
            boundsCols[y].Encapsulate(b);
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
            }
        }
        x = 0;
        y = 0;
        Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
        for (int i = 0; i < children.Count; i++)
        {
            Transform t = children[i];
            Bounds b = bounds[y, x];
            Bounds br = boundsRows[x];
            Bounds bc = boundsCols[y];
            Vector3 pos = t.localPosition;
            pos.x = xOffset + b.extents.x - b.center.x;
            pos.x -= Mathf.Lerp(0f, b.max.x - b.min.x - br.max.x + br.min.x, po.x) - padding.x;
            if (direction == Direction.Down)
            {
                pos.y = -yOffset - b.extents.y - b.center.y;
                pos.y += Mathf.Lerp(b.max.y - b.min.y - bc.max.y + bc.min.y, 0f, po.y) - padding.y;
            }
            else
            {
                pos.y = yOffset + b.extents.y - b.center.y;
                pos.y -= Mathf.Lerp(0f, b.max.y - b.min.y - bc.max.y + bc.min.y, po.y) - padding.y;
            }
            xOffset += br.size.x + padding.x * 2f;
            t.localPosition = pos;
            if (++x >= columns && columns > 0)
            {
                x = 0;
                ++y;
                xOffset = 0f;
                yOffset += bc.size.y + padding.y * 2f;
            }
        }
    }
}
