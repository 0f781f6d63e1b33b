// Stand-in for the game's UIPanelContain: keeps the panels of one window together in depth, so the
// window (and panels added to it later, such as a number pad) can be brought above others at once.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelContain : MonoBehaviour
{
    [System.NonSerialized]
    private List<UIPanel> m_Panels;

    private List<UIPanel> panels
    {
        get
        {
            if (m_Panels == null)
            {
                m_Panels = new List<UIPanel>(GetComponentsInChildren<UIPanel>(true));
                m_Panels.Sort(delegate(UIPanel a, UIPanel b) { return a.depth.CompareTo(b.depth); });
            }
            return m_Panels;
        }
    }

    /// <summary>
    /// Adds a panel above the window's panels.
    /// </summary>
    public void AddUIPanel(UIPanel panel)
    {
        if (panel == null || panels.Contains(panel))
        {
            return;
        }
        int top = panels.Count > 0 ? panels[panels.Count - 1].depth : panel.depth - 1;
        panel.depth = top + 1;
        panels.Add(panel);
    }

    /// <summary>
    /// Renumbers the panels from baseDepth up, keeping their order.
    /// </summary>
    public void RefreshAll(int baseDepth)
    {
        List<UIPanel> list = panels;
        list.RemoveAll(delegate(UIPanel p) { return p == null; });
        for (int i = 0; i < list.Count; i++)
        {
            list[i].depth = baseDepth + i;
        }
    }
}
