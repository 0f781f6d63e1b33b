using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// HTTP请求: posts to a web service and hands the finished WWW to the callback (null-safe, a timeout
/// ends the request with an error).
/// </summary>
public class HttpRequestManager
{
    public delegate void HttpCallback(WWW www);

    private static HttpRequestManager s_Instance = null;

    public static HttpRequestManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new HttpRequestManager();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// POST: form fields (parameters) or a raw body (postData); timeout in seconds.
    /// </summary>
    public void HttpPost(string url, Dictionary<string, string> parameters, byte[] postData, HttpCallback callback, float timeout)
    {
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        WWW www;
        if (parameters != null && parameters.Count > 0)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> kv in parameters)
            {
                form.AddField(kv.Key, kv.Value);
            }
            www = new WWW(url, form);
        }
        else
        {
            www = new WWW(url, postData);
        }
        TMUIBaseManager.GetInstance().Runner.StartCoroutine(WaitResponse(www, callback, timeout));
    }

    private IEnumerator WaitResponse(WWW www, HttpCallback callback, float timeout)
    {
        float start = Time.realtimeSinceStartup;
        while (!www.isDone)
        {
            if (timeout > 0 && Time.realtimeSinceStartup - start > timeout)
            {
                MUDebug.LogError("HTTP请求超时: " + www.url);
                break;
            }
            yield return null;
        }
        if (callback != null)
        {
            callback(www);
        }
    }
}
