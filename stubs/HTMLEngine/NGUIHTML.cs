// Stand-in for the HTMLEngine add-on's NGUIHTML: shows a piece of HTML-like rich text (<p>, <font
// color=#rrggbb>, <br>) as one label per printed line under its object, wrapped at the width of the
// widget on the object. Labels of earlier text go back to a shared pool and are reused.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class NGUIHTML : MonoBehaviour
{
    private const int FontSize = 20;
    private const int LineSpacing = 4;

    private static readonly Stack<UIWidget> s_Pool = new Stack<UIWidget>();

    /// <summary>
    /// The text is a voice message (shown after the voice button).
    /// </summary>
    public bool isVoice;

    private string m_Html = "";
    private int m_LineCount;
    private readonly List<UILabel> m_Labels = new List<UILabel>();

    public string html
    {
        get { return m_Html; }
        set { m_Html = value == null ? "" : value; }
    }

    /// <summary>
    /// Lines printed by the last refresh.
    /// </summary>
    public int LineCount
    {
        get { return m_LineCount; }
    }

    /// <summary>
    /// Takes a widget of a rich text out of its row so it can be reused.
    /// </summary>
    public static void EnterPoolWidget(UIWidget w)
    {
        if (w == null || s_Pool.Contains(w))
        {
            return;
        }
        w.gameObject.SetActive(false);
        w.transform.parent = null;
        s_Pool.Push(w);
    }

    /// <summary>
    /// Lays the html out now.
    /// </summary>
    public void RefreshImmediately()
    {
        for (int i = 0; i < m_Labels.Count; i++)
        {
            if (m_Labels[i] != null)
            {
                EnterPoolWidget(m_Labels[i]);
            }
        }
        m_Labels.Clear();

        Color color;
        string text = ToPlainText(m_Html, out color);
        UIWidget[] own = GetComponents<UIWidget>();
        float wrapWidth = own.Length > 0 ? own[0].width : 0f;
        List<string> lines = NGUIText.WrapLines(text, FontSize, 0, wrapWidth);
        m_LineCount = lines.Count;
        for (int i = 0; i < lines.Count; i++)
        {
            UILabel label = TakeLabel();
            label.overflowMethod = UILabel.Overflow.ResizeFreely;
            label.fontSize = FontSize;
            label.pivot = UIWidget.Pivot.TopLeft;
            label.text = lines[i];
            label.color = color;
            label.transform.localPosition = new Vector3(0f, -i * (FontSize + LineSpacing), 0f);
            m_Labels.Add(label);
        }
    }

    private UILabel TakeLabel()
    {
        UILabel label = null;
        while (label == null && s_Pool.Count > 0)
        {
            label = s_Pool.Pop() as UILabel;
        }
        GameObject go;
        if (label != null)
        {
            go = label.gameObject;
            Transform t = go.transform;
            t.parent = transform;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
            go.layer = gameObject.layer;
        }
        else
        {
            go = NGUITools.AddChild(gameObject);
            go.name = "Line";
            label = go.AddComponent<UILabel>();
        }
        go.SetActive(true);
        return label;
    }

    /// <summary>
    /// The text without tags, with line breaks for &lt;br&gt; and &lt;/p&gt;; color is the first
    /// font colour given (white when none).
    /// </summary>
    private static string ToPlainText(string html, out Color color)
    {
        color = Color.white;
        bool colorSet = false;
        StringBuilder sb = new StringBuilder(html.Length);
        int i = 0;
        while (i < html.Length)
        {
            char c = html[i];
            if (c != '<')
            {
                sb.Append(c);
                i++;
                continue;
            }
            int end = html.IndexOf('>', i);
            if (end < 0)
            {
                sb.Append(html, i, html.Length - i);
                break;
            }
            string tag = html.Substring(i + 1, end - i - 1).Trim().ToLowerInvariant();
            if (tag == "br" || tag == "br/" || tag == "/p")
            {
                sb.Append('\n');
            }
            else if (!colorSet && tag.StartsWith("font"))
            {
                int at = tag.IndexOf("color=");
                if (at >= 0)
                {
                    string value = tag.Substring(at + 6).Trim('"', '\'', ' ');
                    if (value.StartsWith("#"))
                    {
                        value = value.Substring(1);
                    }
                    if (value.Length >= 6)
                    {
                        color = NGUIText.ParseColor24(value, 0);
                        colorSet = true;
                    }
                }
            }
            i = end + 1;
        }
        string text = sb.ToString().Replace("&lt;", "<").Replace("&gt;", ">").Replace("&nbsp;", " ").Replace("&amp;", "&");
        return text.TrimEnd('\n');
    }
}
