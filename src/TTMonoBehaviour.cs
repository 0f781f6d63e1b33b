using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 带异常回调的MonoBehaviour: StartCoroutine&lt;T&gt; runs a coroutine and, when a step of it
/// throws, logs the exception, stops it and calls onException.
/// </summary>
public class TTMonoBehaviour : MonoBehaviour
{
    public Coroutine StartCoroutine<T>(IEnumerator routine, Action onException)
    {
        return StartCoroutine(GuardedRoutine(routine, onException));
    }

    private IEnumerator GuardedRoutine(IEnumerator routine, Action onException)
    {
        while (true)
        {
            object current;
            try
            {
                if (!routine.MoveNext())
                {
                    yield break;
                }
                current = routine.Current;
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
                if (null != onException)
                {
                    onException();
                }
                yield break;
            }
            yield return current;
        }
    }
}

/// <summary>
/// 资源包里的对象加载完成
/// </summary>
public delegate void AssetbundleLoaderComplete(GameObject go);
