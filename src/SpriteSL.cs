/*
 * A container built on the Unity transform hierarchy, so order, count and lookup all come from the
 * object's transform children. Adding reparents a GameObject under it. Removal detaches by setting
 * the parent to null, while Clear and the destroy overload of Remove also destroy. StageSL reuses
 * the container as a root whose reported size is the current screen size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 显示容器: 子对象按加入的顺序排列
/// </summary>
public class SpriteSL : MonoBehaviour
{
    /// <summary>
    /// 子对象的个数
    /// </summary>
    public int Length()
    {
        return transform.childCount;
    }

    /// <summary>
    /// 第index个子对象
    /// </summary>
    public GameObject this[int index]
    {
        get
        {
            // Out-of-range indexes return null instead of reaching GetChild, which would throw.
            if (index < 0 || index >= transform.childCount)
            {
                return null;
            }
            return transform.GetChild(index).gameObject;
        }
    }

    public void AddChild(GameObject child)
    {
        if (null == child)
        {
            return;
        }
        // Setting parent keeps the child's world position, so its local coordinates change to
        // match.
        child.transform.parent = transform;
    }

    public void Add(GameObject child)
    {
        AddChild(child);
    }

    public void Add(Component child)
    {
        if (null != child)
        {
            AddChild(child.gameObject);
        }
    }

    /// <summary>
    /// 在子对象(包括子对象下面的)中按名字找
    /// </summary>
    public GameObject FindName(string name)
    {
        // Direct children are searched in order, so a match under an earlier child wins over one
        // under a later child.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject found = AldaRix.GameEngine.Logic.U3DUtils.FindGameObjectByName(transform.GetChild(i).gameObject, name);
            if (null != found)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 是否显示
    /// </summary>
    public bool Visibility
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// 去掉子对象, destroy时同时销毁
    /// </summary>
    public void Remove(Component child, bool destroy)
    {
        if (null == child)
        {
            return;
        }
        GameObject go = child.gameObject;
        // Remove(go) only detaches a direct child, but the destroy below runs either way, so the
        // object of a component outside this container is still destroyed.
        Remove(go);
        if (destroy)
        {
            Destroy(go);
        }
    }

    /// <summary>
    /// 去掉并销毁所有子对象
    /// </summary>
    public void Clear()
    {
        // Walking from the last index down keeps the lower indexes valid while each child is
        // detached.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = transform.GetChild(i).gameObject;
            // Detaching first makes the child leave the container at once, because Destroy only
            // takes effect at the end of the frame.
            child.transform.parent = null;
            Destroy(child);
        }
    }

    public void Remove(GameObject child)
    {
        // Objects that are parented elsewhere are left alone.
        if (null == child || child.transform.parent != transform)
        {
            return;
        }
        child.transform.parent = null;
    }

    public void Remove(Component child)
    {
        if (null != child)
        {
            Remove(child.gameObject);
        }
    }

    public void RemoveAll()
    {
        // Uses the same reverse walk as Clear, but the children are only detached and stay alive.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            transform.GetChild(i).parent = null;
        }
    }
}

/// <summary>
/// 舞台: 界面的根容器, 大小为屏幕大小
/// </summary>
public class StageSL : SpriteSL
{
    public double ActualWidth
    {
        // Read fresh on each access, in pixels.
        get { return Screen.width; }
    }

    public double ActualHeight
    {
        get { return Screen.height; }
    }
}
