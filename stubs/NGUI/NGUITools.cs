// Stand-in for the NGUI NGUITools helpers: adding children and components, activating and
// destroying objects, finding components up and down the hierarchy, and the game's own helpers
// for emptying grids and tables.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A new empty child object.
    /// </summary>
    internal static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>
    /// A copy of prefab placed under parent at the parent's origin, on the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null)
        {
            return AddChild(parent);
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null)
        {
            go.name = prefab.name;
            Attach(parent, go);
        }
        return go;
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null)
        {
            return;
        }
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>
    /// A sprite of the atlas added as a child, drawn above the widgets already there.
    /// </summary>
    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        GameObject child = AddChild(go);
        child.name = "Sprite";
        UISprite sprite = child.AddComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.depth = CalculateNextDepth(go);
        return sprite;
    }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        return comp;
    }

    /// <summary>
    /// One more than the highest depth of the widgets under go.
    /// </summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++)
        {
            if (widgets[i].depth > depth)
            {
                depth = widgets[i].depth;
            }
        }
        return depth + 1;
    }

    /// <summary>
    /// Activates or deactivates go. Activating an object whose children are all inactive activates
    /// them too (and so on down), as objects were switched on in older versions of the engine.
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null)
        {
            return;
        }
        if (state)
        {
            Activate(go.transform);
        }
        else
        {
            go.SetActive(false);
        }
    }

    private static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Activate(t.GetChild(i));
        }
    }

    public static void SetActiveChildren(GameObject go, bool state)
    {
        if (go == null)
        {
            return;
        }
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetActive(state);
        }
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Destroys at the end of the frame; an object is taken out of its parent at once, so a grid
    /// laid out before then no longer counts it.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null)
        {
            Object.DestroyImmediate(obj);
        }
    }

    /// <summary>
    /// Destroys every child of go.
    /// </summary>
    public static void DestroyGameObjectChild(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        Transform t = go.transform;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Destroy(t.GetChild(i).gameObject);
        }
    }

    public static void DestroyGridChild(UIGrid grid)
    {
        if (grid != null)
        {
            DestroyGameObjectChild(grid.gameObject);
        }
    }

    public static void DestroyTabelChild(UITable table)
    {
        if (table != null)
        {
            DestroyGameObjectChild(table.gameObject);
        }
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        return FindInParents<T>(go.transform);
    }

    /// <summary>
    /// The first T on trans or above it, null when there is none (nothing is added on the way).
    /// </summary>
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T[] comps = t.GetComponents<T>();
            if (comps.Length > 0)
            {
                return comps[0];
            }
        }
        return null;
    }

    /// <summary>
    /// Every T on go and below it, inactive ones too.
    /// </summary>
    public static List<T> FindInChildren<T>(GameObject go) where T : Component
    {
        List<T> list = new List<T>();
        if (go != null)
        {
            list.AddRange(go.GetComponentsInChildren<T>(true));
        }
        return list;
    }

    /// <summary>
    /// Tells the widgets above go that their children changed.
    /// </summary>
    public static void MarkParentAsChanged(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            UIWidget[] widgets = t.GetComponents<UIWidget>();
            for (int i = 0; i < widgets.Length; i++)
            {
                widgets[i].Invalidate(false);
            }
        }
    }

    public static Color ParseColor(string text, int offset)
    {
        return NGUIText.ParseColor24(text, offset);
    }
}
