/*
 * A lazily created singleton. The first read of Instance builds a GameObject that survives scene
 * loads. ReleaseSingleton stops its coroutines, destroys it and clears the field, so the next read
 * builds a fresh one.
 */
using UnityEngine;

/// <summary>
/// 场景加载器的单例 (挂在一个常驻对象上). 回到登录时 ReleaseSingleton 把它销毁.
/// </summary>
public class ZoneLoader : MonoBehaviour
{
    private static ZoneLoader s_Instance;

    public static ZoneLoader Instance
    {
        get
        {
            if (null == s_Instance)
            {
                GameObject go = new GameObject("ZoneLoader");
                Object.DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<ZoneLoader>();
            }
            return s_Instance;
        }
    }

    public static void ReleaseSingleton()
    {
        if (null == s_Instance)
        {
            return;
        }
        s_Instance.StopAllCoroutines();
        Object.Destroy(s_Instance.gameObject);
        s_Instance = null;
    }
}
