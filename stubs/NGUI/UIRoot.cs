// Stand-in for the NGUI UIRoot: the top of a UI hierarchy, designed for manualWidth x manualHeight
// and scaled to the screen.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualWidth = 1280;
    public int manualHeight = 720;

    /// <summary>
    /// Height of the virtual screen the UI is laid out in.
    /// </summary>
    internal int activeHeight
    {
        get { return manualHeight; }
    }

    /// <summary>
    /// UI units per screen pixel.
    /// </summary>
    public float pixelSizeAdjustment
    {
        get
        {
            int h = Screen.height;
            return h > 0 ? (float)activeHeight / h : 1f;
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
