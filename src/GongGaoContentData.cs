/*
 * Turns one row of notice content values into typed fields. Ints above 0 become the bold and URL
 * flags. An HTML color string is parsed, falling back to white. Text or picture presence decides
 * the content type. Alignment is parsed into UIWidget.Pivot, and picture rows map left, center and
 * right to top-row pivots.
 */
using System;
using UnityEngine;

public class GongGaoContentData
{
    public int id;
    public int tabId;
    public bool isBold;
    public Boolean isURL;
    public int size;
    public UnityEngine.Color color;
    public int incIndent;
    public int lineInterval;
    public UIWidget.Pivot align;
    public string text;
    public string pic;
    private GongGaoContentType _contentType;

    public GongGaoContentData(int _id, int _tabId, int _bold, int _size, string _htmlColor, int _incIndent, int _lineInterval, string _align, string _text, string _pic, int _url)
    {
        id = _id;
        tabId = _tabId;
        isBold = _bold > 0;
        isURL = _url > 0;
        size = _size;
        if (!UnityEngine.ColorUtility.TryParseHtmlString(_htmlColor, out color))
        {
            color = UnityEngine.Color.white;
        }
        incIndent = _incIndent;
        lineInterval = _lineInterval;

        // Text wins when both are given, and "-1" counts as absent just like null or empty.
        if (!string.IsNullOrEmpty(_text) && !string.Equals(_text, "-1"))
        {
            _contentType = GongGaoContentType.Character;
            try
            {
                // Parsing ignores case; an unknown name throws and is logged, and align keeps its
                // default value.
                align = (UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), _align, true);
            }
            catch(Exception e)
            {
                MUDebug.LogError(e + "公告Align 不存在的类型：" + _align);
            }
        }
        else if (!string.IsNullOrEmpty(_pic) && !string.Equals(_pic, "-1"))
        {
            _contentType = GongGaoContentType.Picture;

            string strAlign = string.Empty;
            // Example: a picture with "center" becomes "top", giving Pivot.Top. string.Equals is
            // case-sensitive, so "Center" skips the mapping and parses straight to Pivot.Center.
            if (string.Equals(_align, "left"))
            {
                strAlign = "topleft";
            }
            else if (string.Equals(_align, "center"))
            {
                strAlign = "top";
            }
            else if (string.Equals(_align, "right"))
            {
                strAlign = "topright";
            }

            try
            {
                align = (UIWidget.Pivot)System.Enum.Parse(typeof(UIWidget.Pivot), string.IsNullOrEmpty(strAlign) ? _align : strAlign, true);
            }
            catch (Exception e)
            {
                MUDebug.LogError(e + "公告Align 不存在的类型：" + _align);
            }
        }
        else
        {
            _contentType = GongGaoContentType.None;
            align = UIWidget.Pivot.Center;
        }
        text = _text;
        pic = _pic;
    }

    public GongGaoContentType contentType
    {
        get
        {
            return _contentType;
        }
    }
}
