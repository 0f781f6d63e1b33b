using System;
using UnityEngine;

/// <summary>
/// 同步HTTP任务的参数 (HttpSyncChatVoiceMgr): the url, the raw body, the timeout in seconds and the
/// callback with the finished request.
/// </summary>
public class VoiceRequestParam
{
    public string url;
    public byte[] postData;
    public int timeout = 10;
    public Action<WWW> callback;
}
