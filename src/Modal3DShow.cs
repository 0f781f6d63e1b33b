using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面上显示 3D 模型的节点: 记住当前模型 (_Target) 和挂在它上面的其它物体 (特效、翅膀…)
/// </summary>
public class Modal3DShow : MonoBehaviour
{
    /// <summary>
    /// 当前显示的模型
    /// </summary>
    public GameObject _Target;

    /// <summary>
    /// 随模型加载的物体, 清除时一起销毁
    /// </summary>
    public List<GameObject> ChildGameObjectList = new List<GameObject>();

    /// <summary>
    /// 销毁当前模型及随它加载的物体
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < ChildGameObjectList.Count; i++)
        {
            if (ChildGameObjectList[i] != null && ChildGameObjectList[i] != _Target)
            {
                Object.Destroy(ChildGameObjectList[i]);
            }
        }
        ChildGameObjectList.Clear();
        if (_Target != null)
        {
            Object.Destroy(_Target);
            _Target = null;
        }
    }

    /// <summary>
    /// 销毁节点下的所有子物体
    /// </summary>
    public void ClearAllChildren()
    {
        Clear();
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(transform.GetChild(i).gameObject);
        }
    }
}
