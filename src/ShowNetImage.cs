using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 网络图片: shows a picture given by its path (such as "NetImages/GameRes/...png"). A local
/// picture comes from the game's resources; any other is fetched through WWW from the resource
/// server (PathUtils.WebPath) or from the address itself when it is a full URL. Pictures
/// fetched once are kept for the other images that show them.
/// </summary>
public class ShowNetImage : ImageAS3
{
    public delegate void ImageDownloadedEventHandler(object sender);

    public ImageDownloadedEventHandler ImageDownloaded;
    public ImageDownloadedEventHandler ImageDownloadedErr;

    /// <summary>
    /// 本地图片: loaded from the resources instead of the server.
    /// </summary>
    public bool IsLocal = false;
    public bool AutoResize = false;
    public bool MakePixelPerfect = false;

    private static Dictionary<string, Texture2D> s_CacheTexture = new Dictionary<string, Texture2D>();

    private string m_URL = string.Empty;
    private bool m_bToGrayBitmap = false;
    private IEnumerator m_Download = null;

    public string URL
    {
        get { return m_URL; }
        set { ShowImage(value); }
    }

    /// <summary>
    /// 灰度显示
    /// </summary>
    public bool ToGrayBitmap
    {
        get { return m_bToGrayBitmap; }
        set
        {
            m_bToGrayBitmap = value;
            Texture.GrayScale = value;
        }
    }

    public void ShowImage(string path)
    {
        if (path == m_URL && Texture.mainTexture != null)
        {
            return;
        }
        m_URL = path;
        if (m_Download != null)
        {
            StopCoroutine(m_Download);
            m_Download = null;
        }
        Texture.mainTexture = null;
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        Texture2D tex = null;
        if (s_CacheTexture.TryGetValue(path, out tex) && tex != null)
        {
            SetTexture(tex, path);
            return;
        }
        if (IsLocal)
        {
            tex = Resources.Load<Texture2D>(StripExtension(path));
            if (tex != null)
            {
                s_CacheTexture[path] = tex;
                SetTexture(tex, path);
                return;
            }
        }
        if (gameObject.activeInHierarchy)
        {
            m_Download = Download(path);
            StartCoroutine(m_Download);
        }
    }

    IEnumerator Download(string path)
    {
        string url = path.Contains("://") ? path : PathUtils.WebPath(path);
        WWW www = new WWW(url);
        yield return www;
        m_Download = null;
        if (!string.IsNullOrEmpty(www.error) || www.texture == null)
        {
            if (ImageDownloadedErr != null)
            {
                ImageDownloadedErr(this);
            }
        }
        else
        {
            s_CacheTexture[path] = www.texture;
            SetTexture(www.texture, path);
        }
        www.Dispose();
    }

    private void SetTexture(Texture2D texture, string path)
    {
        if (!this || path != m_URL)
        {
            return;
        }
        Texture.mainTexture = texture;
        texture.filterMode = filter;
        texture.wrapMode = wrapMode;
        Texture.GrayScale = m_bToGrayBitmap;
        if (AutoResize)
        {
            Texture.width = texture.width;
            Texture.height = texture.height;
        }
        if (MakePixelPerfect)
        {
            Texture.MakePixelPerfect();
        }
        if (ImageDownloaded != null)
        {
            ImageDownloaded(this);
        }
    }

    /// <summary>
    /// 释放贴图: the picture is dropped from this image and from the shared cache.
    /// </summary>
    public void DestroyImmediateTexture()
    {
        if (!string.IsNullOrEmpty(m_URL))
        {
            s_CacheTexture.Remove(m_URL);
        }
        Texture.mainTexture = null;
        m_URL = string.Empty;
    }

    /// <summary>
    /// 释放图片: the picture is taken off this image; removeCache also drops it from the shared
    /// cache.
    /// </summary>
    public void ReleaseImage(bool removeCache = true)
    {
        if (removeCache && !string.IsNullOrEmpty(m_URL))
        {
            s_CacheTexture.Remove(m_URL);
        }
        Texture.mainTexture = null;
        m_URL = string.Empty;
    }

    /// <summary>
    /// 强制显示: shows the image and loads its picture again.
    /// </summary>
    public void ForceShow()
    {
        gameObject.SetActive(true);
        string url = m_URL;
        m_URL = string.Empty;
        ShowImage(url);
    }

    public int Width
    {
        get { return Texture.width; }
        set { Texture.width = value; }
    }

    public int Height
    {
        get { return Texture.height; }
        set { Texture.height = value; }
    }

    private static string StripExtension(string path)
    {
        int dot = path.LastIndexOf('.');
        int slash = path.LastIndexOf('/');
        return dot > slash ? path.Substring(0, dot) : path;
    }
}
