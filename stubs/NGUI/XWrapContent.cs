// Stand-in for the game's XWrapContent: a list that shows a long data list through the few item
// objects under it (its children), each bound to one data element by RefreshDataDel. Without a
// scrolling touch screen the items show the first elements; items without data are hidden. Inside a
// placeholder (no prefab, so no items) an item is created blank for each element.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XWrapContent : MonoBehaviour
{
    public delegate void RefreshData(GameObject item, object data);

    /// <summary>
    /// Height of one row.
    /// </summary>
    public int itemSize = 100;

    public RefreshData RefreshDataDel;

    [System.NonSerialized]
    private List<object> m_Data = new List<object>();

    /// <summary>
    /// Shows a new list from its start.
    /// </summary>
    public void InitItemData(IEnumerable data)
    {
        SetData(data);
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        Refresh();
        if (sv != null)
        {
            sv.ResetPosition();
        }
    }

    /// <summary>
    /// Shows new data in the items where they are.
    /// </summary>
    public void RefreshItemData(IEnumerable data)
    {
        SetData(data);
        Refresh();
    }

    private void SetData(IEnumerable data)
    {
        m_Data.Clear();
        if (data == null)
        {
            return;
        }
        foreach (object o in data)
        {
            m_Data.Add(o);
        }
    }

    private void Refresh()
    {
        Transform t = transform;
        int count = gameObject.m_Placeholder ? Mathf.Max(t.childCount, m_Data.Count) : t.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform item = t.GetChild(i);
            if (i >= m_Data.Count)
            {
                item.gameObject.SetActive(false);
                continue;
            }
            item.localPosition = new Vector3(0f, -i * itemSize, item.localPosition.z);
            item.gameObject.SetActive(true);
            if (RefreshDataDel != null)
            {
                RefreshDataDel(item.gameObject, m_Data[i]);
            }
        }
    }
}
