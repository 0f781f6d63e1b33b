/*
 * Runs queued HTTP requests one at a time on a coroutine hosted by TMUIBaseManager's Runner.
 * AddOneTask enqueues a request and starts the coroutine only when none is running. The coroutine
 * drains the queue, including tasks added meanwhile, then clears m_Running.
 */
using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 顺序HTTP任务 (chat voice and push-server posts): the tasks are sent one after another, each
/// waiting for the previous one.
/// </summary>
public class HttpSyncChatVoiceMgr
{
    private static HttpSyncChatVoiceMgr s_Instance = null;

    private Queue<VoiceRequestParam> m_Tasks = new Queue<VoiceRequestParam>();
    private bool m_Running = false;

    public static HttpSyncChatVoiceMgr GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new HttpSyncChatVoiceMgr();
        }
        return s_Instance;
    }

    public void AddOneTask(VoiceRequestParam request)
    {
        // A null request, or one without a URL, is dropped silently.
        if (request == null || string.IsNullOrEmpty(request.url))
        {
            return;
        }
        m_Tasks.Enqueue(request);
        if (!m_Running)
        {
            m_Running = true;
            TMUIBaseManager.GetInstance().Runner.StartCoroutine(RunTasks());
        }
    }

    private IEnumerator RunTasks()
    {
        while (m_Tasks.Count > 0)
        {
            VoiceRequestParam request = m_Tasks.Dequeue();
            WWW www = new WWW(request.url, request.postData);
            float start = Time.realtimeSinceStartup;
            // Waits until the request is done or until timeout seconds of real time have passed;
            // real time is not affected by the time scale. A timeout of 0 or less waits
            // indefinitely. Example: with timeout 10 and no reply, the callback gets the
            // unfinished WWW after 10 s.
            while (!www.isDone && (request.timeout <= 0 || Time.realtimeSinceStartup - start < request.timeout))
            {
                yield return null;
            }
            if (request.callback != null)
            {
                request.callback(www);
            }
        }
        m_Running = false;
    }
}
