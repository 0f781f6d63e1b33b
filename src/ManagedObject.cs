/*
 * Hides, unparents and destroys a scene object, ignoring null.
 */
using UnityEngine;

/// <summary>
/// 由游戏管理的场景对象 (技能特效等): RemoveObject 把它从场景中去掉并销毁
/// </summary>
public static class ManagedObject
{
    public static void RemoveObject(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        // Destroy is deferred, so deactivating hides the object at once.
        go.SetActive(false);
        go.transform.parent = null;
        Object.Destroy(go);
    }
}
