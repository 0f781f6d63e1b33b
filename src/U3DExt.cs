using UnityEngine;

/// <summary>
/// 引擎对象的安全取用
/// </summary>
public static class U3DExt
{
    /// <summary>
    /// 对象上的组件, 对象为null或没有时为null
    /// </summary>
    public static T SafeGetComponent<T>(GameObject go) where T : Component
    {
        if (null == go)
        {
            return null;
        }
        return go.GetComponent<T>();
    }
}
