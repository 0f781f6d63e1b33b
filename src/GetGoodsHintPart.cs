/*
 * Shows stacked text lines, newest at the given position and older ones above it, with no more
 * than MAX_ITEM_COUNT at once. Update counts each line's time down every frame and destroys the
 * line when its time runs out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获得物品的提示: 一行行文字向上飘, 每行显示 ITEM_SHOW_TIME 秒后消失
/// </summary>
public class GetGoodsHintPart : MonoBehaviour
{
    private const float ITEM_SHOW_TIME = 2f;
    private const int MAX_ITEM_COUNT = 5;
    private const int ITEM_HEIGHT = 30;

    private class TextItem
    {
        public int EntryID;
        public UILabel Label;
        public float LeftTime;
    }

    private List<TextItem> m_Items = new List<TextItem>();

    /// <summary>
    /// 加一行提示 (entryID 为提示的来源, x/y 为相对最新一行的偏移)
    /// </summary>
    public void AddTextItem(int entryID, string text, int x, int y)
    {
        // When full, the oldest line is removed before the new one is added, so there are never
        // more than five.
        if (m_Items.Count >= MAX_ITEM_COUNT)
        {
            RemoveItem(0);
        }
        GameObject go = new GameObject("GoodsHint" + entryID);
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(x, y, 0);
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        TextItem item = new TextItem();
        item.EntryID = entryID;
        item.Label = label;
        item.LeftTime = ITEM_SHOW_TIME;
        m_Items.Add(item);
        // The stack is rebuilt from the new y: with three lines and y = 0, the oldest sits at 60,
        // the middle at 30 and the newest at 0. Each line keeps its own x.
        for (int i = 0; i < m_Items.Count; i++)
        {
            Vector3 pos = m_Items[i].Label.transform.localPosition;
            m_Items[i].Label.transform.localPosition = new Vector3(pos.x, y + (m_Items.Count - 1 - i) * ITEM_HEIGHT, pos.z);
        }
    }

    private void RemoveItem(int index)
    {
        if (m_Items[index].Label != null)
        {
            Destroy(m_Items[index].Label.gameObject);
        }
        m_Items.RemoveAt(index);
    }

    void Update()
    {
        // The loop runs backwards so that RemoveAt does not shift an unvisited line into the index
        // just checked.
        for (int i = m_Items.Count - 1; i >= 0; i--)
        {
            m_Items[i].LeftTime -= Time.deltaTime;
            if (m_Items[i].LeftTime <= 0f)
            {
                RemoveItem(i);
            }
        }
    }
}
