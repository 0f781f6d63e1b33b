using UnityEngine;

/// <summary>
/// 列表框: the item parts of ItemsSource laid out one under another (by the UIGrid on the list
/// when it has one, else every ItemHeight). With ItemAutoCollider each item gets a box collider
/// of its size so it can be clicked.
/// </summary>
public class ListBox : MonoBehaviour
{
    public bool ItemAutoCollider = true;
    public float ItemHeight = 100f;

    private ObservableCollection m_ItemsSource = null;
    private bool m_bDelayReposition = false;

    public ObservableCollection ItemsSource
    {
        get
        {
            if (m_ItemsSource == null)
            {
                m_ItemsSource = new ObservableCollection(this);
            }
            return m_ItemsSource;
        }
    }

    public void Attach(MonoBehaviour item)
    {
        Transform t = item.transform;
        t.parent = transform;
        t.localScale = Vector3.one;
        item.gameObject.SetActive(true);
        if (ItemAutoCollider)
        {
            NGUITools.AddMissingComponent<BoxCollider>(item.gameObject);
        }
    }

    public void Clear()
    {
        ItemsSource.Clear();
    }

    public void DelayReposition()
    {
        m_bDelayReposition = true;
    }

    void LateUpdate()
    {
        if (m_bDelayReposition)
        {
            m_bDelayReposition = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
            return;
        }
        int index = 0;
        for (int i = 0; i < ItemsSource.Count; i++)
        {
            MonoBehaviour item = ItemsSource[i];
            if (item == null || !item.gameObject.activeSelf)
            {
                continue;
            }
            item.transform.localPosition = new Vector3(0f, -ItemHeight * index, 0f);
            index++;
        }
    }
}
