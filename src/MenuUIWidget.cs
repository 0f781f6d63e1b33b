/*
 * Builds the menu rows in SetData and keeps them in m_Items. A click on any row, or on Bak,
 * destroys the whole menu GameObject. Each SetData call destroys the previous rows first, so
 * calling it again replaces the rows rather than adding to them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 菜单控件: a list of items (id, text) shown under its Grid from the Item template; clicking
/// one calls handler with its id and closes the menu, as does clicking the background (Bak).
/// </summary>
public class MenuUIWidget : MonoBehaviour
{
    public delegate void MenuItemClickHandler(int key);

    public MenuItemClickHandler handler;

    private List<GameObject> m_Items = new List<GameObject>();

    private UIGrid Grid
    {
        get
        {
            Transform t = transform.Find("Grid");
            // Finding the Grid child adds a UIGrid when one is missing, so each access may change
            // the hierarchy. Without a Grid child, the menu shows nothing.
            return t != null ? NGUITools.AddMissingComponent<UIGrid>(t.gameObject) : null;
        }
    }

    public void SetData(Dictionary<int, string> data)
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i] != null)
            {
                // Destroy takes effect at frame end, so the old rows are gone from m_Items before
                // they leave the scene.
                Destroy(m_Items[i]);
            }
        }
        m_Items.Clear();

        UIGrid grid = Grid;
        if (grid == null || data == null)
        {
            // The old rows are already cleared at this point, so null data leaves an empty menu.
            return;
        }
        Transform template = grid.transform.Find("Item");
        if (template != null)
        {
            // The template stays in the grid but hidden. Each row is cloned from it and then
            // activated.
            template.gameObject.SetActive(false);
        }
        foreach (KeyValuePair<int, string> kv in data)
        {
            GameObject item = template != null ? NGUITools.AddChild(grid.gameObject, template.gameObject) : new GameObject();
            if (template == null)
            {
                // Without a template, a bare GameObject is parented by hand and gets a UILabel
                // below.
                item.transform.parent = grid.transform;
            }
            item.name = "Item_" + kv.Key;
            item.SetActive(true);
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label == null)
            {
                label = item.AddComponent<UILabel>();
            }
            label.text = kv.Value;
            // The key is copied into a local that the click delegate captures, so each row reports
            // its own id.
            int key = kv.Key;
            UIEventListener.Get(item).onClick = delegate (GameObject go)
            {
                OnItemClick(key);
            };
            m_Items.Add(item);
        }
        grid.Reposition();

        Transform bak = transform.Find("Bak");
        if (bak != null)
        {
            // Assigning onClick replaces any earlier handler, so repeated SetData calls do not
            // stack close handlers.
            UIEventListener.Get(bak.gameObject).onClick = delegate (GameObject go)
            {
                Close();
            };
        }
    }

    /// <summary>
    /// 菜单的绘制深度 (its panel's)
    /// </summary>
    public void SetDepth(int depth)
    {
        NGUITools.AddMissingComponent<UIPanel>(gameObject).depth = depth;
    }

    /// <summary>
    /// 自动布局: the menu is moved back inside the screen when it would stick out.
    /// </summary>
    public void AutoReposition()
    {
        UIGrid grid = Grid;
        // Menu height is the row count times cellHeight; for example, 5 rows of 40 give 200.
        float height = grid != null ? grid.cellHeight * m_Items.Count : 0f;
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        float half = root != null ? root.manualHeight * 0.5f : Screen.height * 0.5f;
        Vector3 pos = transform.localPosition;
        // The position used is this object's local position plus its direct parent's local
        // position. Deeper ancestors are not added.
        Vector3 world = transform.parent != null ? transform.parent.localPosition + pos : pos;
        if (world.y - height < -half)
        {
            // Example: with half 320, world.y -200 and height 200, the bottom is at -400, so pos.y
            // rises by 80 to put the bottom at -320. Only the bottom edge is corrected.
            pos.y += (-half) - (world.y - height);
            transform.localPosition = pos;
        }
    }

    public int Count
    {
        get { return m_Items.Count; }
    }

    private void OnItemClick(int key)
    {
        // The handler is read before Close, and Close only queues destruction, so the callback
        // runs while the menu still exists this frame.
        MenuItemClickHandler h = handler;
        Close();
        if (h != null)
        {
            h(key);
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
