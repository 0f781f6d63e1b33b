/*
 * Downloads a web image once per url and serves it to every caller, each with its own id.
 * LoadImgItem answers from m_Cache when the url has finished downloading. Otherwise it queues a
 * callback in m_Loading and starts a Download coroutine only for the first request, and Download
 * then stores the item and runs the queued callbacks. Items are cached by url, not id, and each
 * caller gets a fresh copy stamped with its id. Nothing is ever removed from the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 网络图片缓存 (players' platform head pictures): an image is downloaded once per url and handed to
/// every caller that asks for it; GIF pictures are handed on as bytes.
/// </summary>
public class CacheImgManager
{
    public class CacheImgItem
    {
        public enum ImgType
        {
            JPG,
            PNG,
            GIF,
        }

        /// <summary>
        /// 请求者给的标识 (the player's openid)
        /// </summary>
        public string id;
        public string url;
        public ImgType imgType;
        public Texture2D texture;
        public byte[] bytes;
    }

    private static CacheImgManager s_Instance = null;

    /// <summary>
    /// Finished downloads, keyed by url.
    /// </summary>
    private Dictionary<string, CacheImgItem> m_Cache = new Dictionary<string, CacheImgItem>();
    /// <summary>
    /// Callbacks waiting on a download in progress; a url is present only between its first request
    /// and the end of its download.
    /// </summary>
    private Dictionary<string, List<Action<CacheImgItem>>> m_Loading = new Dictionary<string, List<Action<CacheImgItem>>>();

    public static CacheImgManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new CacheImgManager();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 加载图片; callBack gets an item carrying the caller's id.
    /// </summary>
    public void LoadImgItem(string id, string url, Action<CacheImgItem> callBack)
    {
        if (string.IsNullOrEmpty(url))
        {
            // An empty url returns without calling back.
            return;
        }
        CacheImgItem cached;
        if (m_Cache.TryGetValue(url, out cached))
        {
            if (callBack != null)
            {
                callBack(CopyFor(cached, id));
            }
            return;
        }
        List<Action<CacheImgItem>> waiting;
        bool started = m_Loading.TryGetValue(url, out waiting);
        if (!started)
        {
            waiting = new List<Action<CacheImgItem>>();
            m_Loading[url] = waiting;
        }
        // The wrapper keeps this caller's id. For example, ids A and B asking for one url before
        // it finishes share one download and get copies marked A and B.
        waiting.Add(item =>
        {
            if (callBack != null)
            {
                callBack(CopyFor(item, id));
            }
        });
        if (!started)
        {
            TMUIBaseManager.GetInstance().Runner.StartCoroutine(Download(url));
        }
    }

    private IEnumerator Download(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        List<Action<CacheImgItem>> waiting;
        m_Loading.TryGetValue(url, out waiting);
        // The url is removed before the error check, so after a failure the next request starts a
        // new download.
        m_Loading.Remove(url);
        // On failure, the queued callbacks are dropped without being called.
        if (!string.IsNullOrEmpty(www.error) || www.bytes == null || www.bytes.Length == 0)
        {
            MUDebug.LogError("图片下载失败: " + url + " " + www.error);
            www.Dispose();
            yield break;
        }
        CacheImgItem item = new CacheImgItem();
        item.url = url;
        item.bytes = www.bytes;
        item.imgType = GetImgType(item.bytes);
        // GIF items carry only their bytes; texture stays null.
        if (item.imgType != CacheImgItem.ImgType.GIF)
        {
            item.texture = www.texture;
        }
        www.Dispose();
        // The item is cached before the callbacks run, so a request made inside a callback is
        // answered from the cache.
        m_Cache[url] = item;
        if (waiting != null)
        {
            for (int i = 0; i < waiting.Count; i++)
            {
                waiting[i](item);
            }
        }
    }

    private static CacheImgItem.ImgType GetImgType(byte[] bytes)
    {
        // Checks the file signature, "GIF" or the PNG header bytes; anything else counts as JPG.
        if (bytes.Length >= 3 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F')
        {
            return CacheImgItem.ImgType.GIF;
        }
        if (bytes.Length >= 4 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
        {
            return CacheImgItem.ImgType.PNG;
        }
        return CacheImgItem.ImgType.JPG;
    }

    private static CacheImgItem CopyFor(CacheImgItem item, string id)
    {
        // Texture and bytes are the same references the cached item holds, not duplicates.
        CacheImgItem copy = new CacheImgItem();
        copy.id = id;
        copy.url = item.url;
        copy.imgType = item.imgType;
        copy.texture = item.texture;
        copy.bytes = item.bytes;
        return copy;
    }
}
