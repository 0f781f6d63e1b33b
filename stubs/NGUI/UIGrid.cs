// Stand-in for the NGUI UIGrid: lays its active children out in cells of cellWidth x cellHeight,
// maxPerLine to a line, in child order or sorted. Also holds the game's list-box helpers (a list of
// item objects kept under the grid).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
        CellSnap,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public Arrangement arrangement = Arrangement.Horizontal;

    /// <summary>
    /// Custom: children are ordered by onCustomSort when one is given (the prefabs whose code sets
    /// onCustomSort are set up so), and left in their order otherwise.
    /// </summary>
    public Sorting sorting = Sorting.Custom;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public Comparison<Transform> onCustomSort;

    /// <summary>
    /// Lays the children out at the next Update.
    /// </summary>
    public bool repositionNow;

    /// <summary>
    /// Item objects added through AddChildToListBox, in the order added.
    /// </summary>
    public List<GameObject> ListBox = new List<GameObject>();

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    /// <summary>
    /// The children that take part in the layout, in layout order.
    /// </summary>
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
        if (arrangement == Arrangement.CellSnap)
        {
            return list;
        }
        if (sorting == Sorting.Alphabetic)
        {
            list.Sort(SortByName);
        }
        else if (sorting == Sorting.Horizontal)
        {
            list.Sort(SortHorizontal);
        }
        else if (sorting == Sorting.Vertical)
        {
            list.Sort(SortVertical);
        }
        else if (sorting == Sorting.Custom && onCustomSort != null)
        {
            list.Sort(onCustomSort);
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void AddChild(Transform trans)
    {
        if (trans != null)
        {
            trans.parent = transform;
            ResetPosition(GetChildList());
        }
    }

    /// <summary>
    /// Destroys every child (and forgets the list-box items).
    /// </summary>
    public void Clear()
    {
        ListBox.Clear();
        NGUITools.DestroyGameObjectChild(gameObject);
    }

    public void AddChildToListBox(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        Transform t = go.transform;
        t.parent = transform;
        t.localScale = Vector3.one;
        ListBox.Add(go);
        Reposition();
    }

    public void AddChildToListBox(Component comp)
    {
        if (comp != null)
        {
            AddChildToListBox(comp.gameObject);
        }
    }

    public GameObject GetListboxAt(int index)
    {
        return index >= 0 && index < ListBox.Count ? ListBox[index] : null;
    }

    public void RemoveListboxAt(int index)
    {
        if (index < 0 || index >= ListBox.Count)
        {
            return;
        }
        GameObject go = ListBox[index];
        ListBox.RemoveAt(index);
        NGUITools.Destroy(go);
        Reposition();
    }

    /// <summary>
    /// Destroys the list's items: every child, whether added through AddChildToListBox or as a child.
    /// </summary>
    public void ClearListBox()
    {
        ListBox.Clear();
        NGUITools.DestroyGameObjectChild(gameObject);
        Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        ResetPosition(GetChildList());
    }

    private void ResetPosition(List<Transform> list)
    {
        int x = 0;
        int y = 0;
        int maxX = 0;
        int maxY = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            Vector3 pos = t.localPosition;
            if (arrangement == Arrangement.CellSnap)
            {
                // Each child keeps its place, snapped to the nearest cell.
                if (cellWidth > 0f)
                {
                    pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
                }
                if (cellHeight > 0f)
                {
                    pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
                }
                t.localPosition = pos;
                continue;
            }
            pos = (arrangement == Arrangement.Horizontal)
                ? new Vector3(cellWidth * x, -cellHeight * y, pos.z)
                : new Vector3(cellWidth * y, -cellHeight * x, pos.z);
            t.localPosition = pos;
            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (pivot == UIWidget.Pivot.TopLeft || arrangement == Arrangement.CellSnap)
        {
            return;
        }
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx;
        float fy;
        if (arrangement == Arrangement.Horizontal)
        {
            fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
            fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
        }
        else
        {
            fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
            fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
        }
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            Vector3 pos = t.localPosition;
            pos.x -= fx;
            pos.y -= fy;
            t.localPosition = pos;
        }
    }

    private static int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name, StringComparison.Ordinal);
    }

    private static int SortHorizontal(Transform a, Transform b)
    {
        return a.localPosition.x.CompareTo(b.localPosition.x);
    }

    private static int SortVertical(Transform a, Transform b)
    {
        return b.localPosition.y.CompareTo(a.localPosition.y);
    }
}
