/*
 * Sends GET requests with Unity's WWW from a coroutine on MainGame._current. HttpGet checks its
 * inputs, MakeUrl appends escaped query arguments, and DoGet polls once per frame until the
 * request finishes or the timeout passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 简单的HTTP请求: 在主线程的协程里发出, 完成(或超时)后调用回调. 超时的请求交给回调时还没有结果
/// (text 为空).
/// </summary>
public static class SimpleHttpTask
{
    /// <summary>
    /// GET url (args 加在查询串后面, headers 为请求头), timeout 秒
    /// </summary>
    public static void HttpGet(string url, Dictionary<string, string> args, Dictionary<string, string> headers, Action<WWW> onDone, float timeout)
    {
        if (string.IsNullOrEmpty(url) || null == MainGame._current)
        {
            MUDebug.LogError("SimpleHttpTask.HttpGet: no url or no main game to run on");
            return;
        }
        // The coroutine runs on that MonoBehaviour, so it stops, and never calls back, if that
        // object is destroyed or deactivated.
        MainGame._current.StartCoroutine(DoGet(MakeUrl(url, args), headers, onDone, timeout));
    }

    private static string MakeUrl(string url, Dictionary<string, string> args)
    {
        if (null == args || args.Count == 0)
        {
            return url;
        }
        StringBuilder sb = new StringBuilder(url);
        // Uses '&' when the url already has a query. For example, "/p?x=1" with {a:"1", b:null}
        // gives "/p?x=1&a=1&b=".
        bool first = !url.Contains("?");
        foreach (KeyValuePair<string, string> pair in args)
        {
            sb.Append(first ? '?' : '&');
            sb.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value ?? string.Empty));
            first = false;
        }
        return sb.ToString();
    }

    private static IEnumerator DoGet(string url, Dictionary<string, string> headers, Action<WWW> onDone, float timeout)
    {
        // Headers go through the constructor with no post data, which keeps the request a GET.
        WWW www = (null != headers && headers.Count > 0) ? new WWW(url, null, headers) : new WWW(url);
        float endTime = Time.realtimeSinceStartup + timeout;
        // A timeout of 0 or less waits until the request is done. realtimeSinceStartup ignores
        // time scale, so a paused game still times out.
        while (!www.isDone && (timeout <= 0f || Time.realtimeSinceStartup < endTime))
        {
            yield return null;
        }
        if (!www.isDone)
        {
            MUDebug.LogWarning("SimpleHttpTask timeout: " + url);
        }
        if (null != onDone)
        {
            onDone(www);
        }
    }
}
