using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 列表数据: the item parts of a ListBox. AddNoUpdate puts an item under the list without laying
/// it out; DelayUpdate lays the list out on the next frame.
/// </summary>
public class ObservableCollection
{
    private List<MonoBehaviour> m_Items = new List<MonoBehaviour>();
    private ListBox m_Owner;

    public ObservableCollection(ListBox owner)
    {
        m_Owner = owner;
    }

    public int Count
    {
        get { return m_Items.Count; }
    }

    public MonoBehaviour this[int index]
    {
        get { return m_Items[index]; }
    }

    public void Add(MonoBehaviour item)
    {
        AddNoUpdate(item);
        m_Owner.Reposition();
    }

    public void AddNoUpdate(MonoBehaviour item)
    {
        if (item == null)
        {
            return;
        }
        m_Items.Add(item);
        m_Owner.Attach(item);
    }

    public void DelayUpdate()
    {
        m_Owner.DelayReposition();
    }

    public void Clear()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i] != null)
            {
                Object.Destroy(m_Items[i].gameObject);
            }
        }
        m_Items.Clear();
        m_Owner.Reposition();
    }
}
