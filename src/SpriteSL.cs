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
        child.transform.parent = transform;
    }

    public void Remove(GameObject child)
    {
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
        get { return Screen.width; }
    }

    public double ActualHeight
    {
        get { return Screen.height; }
    }
}
