// Stand-in for the HUD Text add-on's HUDText: floating text entries (damage, gains) that rise above
// their object, fade out and are removed; at most MaxCount show at once.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    private class Entry
    {
        public UILabel label;
        public float time;
        public float stay;
        public float offsetX;
    }

    /// <summary>
    /// Most entries shown at once; the oldest go first.
    /// </summary>
    public int MaxCount = 10;

    // Font size of an entry that gives none, pixels an entry rises and seconds it takes to fade after its stay.
    private const int DefaultFontSize = 20;
    private const float RiseDistance = 40f;
    private const float FadeTime = 0.5f;

    [System.NonSerialized]
    private List<Entry> m_List = new List<Entry>();

    /// <summary>
    /// Shows text in colour c for stayDuration seconds, offsetX to the side; a font size above 0
    /// replaces the default one.
    /// </summary>
    public void Add(object obj, Color c, float stayDuration, float offsetX = 0f, float size = 0f)
    {
        if (obj == null || !enabled)
        {
            return;
        }
        while (m_List.Count >= MaxCount && m_List.Count > 0)
        {
            Remove(m_List[0]);
        }
        GameObject go = NGUITools.AddChild(gameObject);
        go.name = "HUDText";
        UILabel label = go.AddComponent<UILabel>();
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.fontSize = size > 0f ? Mathf.RoundToInt(size) : DefaultFontSize;
        label.text = obj.ToString();
        label.color = c;
        Entry e = new Entry();
        e.label = label;
        e.time = Time.time;
        e.stay = stayDuration;
        e.offsetX = offsetX;
        m_List.Add(e);
        go.transform.localPosition = new Vector3(offsetX, 0f, 0f);
    }

    private void Remove(Entry e)
    {
        m_List.Remove(e);
        if (e.label != null)
        {
            NGUITools.Destroy(e.label.gameObject);
        }
    }

    void Update()
    {
        float now = Time.time;
        for (int i = m_List.Count - 1; i >= 0; i--)
        {
            Entry e = m_List[i];
            float age = now - e.time;
            float life = e.stay + FadeTime;
            if (age >= life || e.label == null)
            {
                Remove(e);
                continue;
            }
            float f = life > 0f ? age / life : 1f;
            e.label.transform.localPosition = new Vector3(e.offsetX, RiseDistance * f, 0f);
            Color col = e.label.color;
            col.a = age <= e.stay ? 1f : 1f - (age - e.stay) / FadeTime;
            e.label.color = col;
        }
    }
}
