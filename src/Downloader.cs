using System.Collections;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 图片下载: fetches a picture through WWW (the version appended so a new version is fetched
/// again) and fills its BitmapData with it.
/// </summary>
public class Downloader
{
    private BitmapData m_Target;

    public Downloader(BitmapData target)
    {
        m_Target = target;
    }

    /// <summary>
    /// 按版本下载: uri?ver=version from the server, or with isLocal the picture from the game's
    /// resources.
    /// </summary>
    public void GetResourceByVer(string uri, string version, bool isLocal)
    {
        if (string.IsNullOrEmpty(uri))
        {
            return;
        }
        if (isLocal)
        {
            if (m_Target != null)
            {
                m_Target.SetTexture(Resources.Load<Texture2D>(uri));
            }
            return;
        }
        string url = uri;
        if (!string.IsNullOrEmpty(version))
        {
            url = uri + (uri.Contains("?") ? "&" : "?") + "ver=" + version;
        }
        TMUIBaseManager.GetInstance().Runner.StartCoroutine(Download(url));
    }

    private IEnumerator Download(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error) && m_Target != null)
        {
            m_Target.SetTexture(www.texture);
        }
        else if (!string.IsNullOrEmpty(www.error))
        {
            MUDebug.LogError("图片下载失败: " + url + " " + www.error);
        }
        www.Dispose();
    }
}
