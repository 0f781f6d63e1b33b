/*
 * Shows a web image on the inherited Texture by checking three sources in order: the static
 * texture cache, the H5Image file copy if isAutoSaveFile is set, and a WWW download. All instances
 * share the cache and the list of URLs in flight. A second view asking for a URL that is already
 * loading polls until the URL leaves that list, then reads the cache. Every load finishes in
 * SetTexture. SetTexture applies the texture only if its URL is still the one requested, but it
 * always caches the texture and clears the in-flight entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a web image in the inherited Texture. Loaded textures go into a static cache keyed by URL
/// and shared by every instance. URLs being fetched go into a static list so the same URL is not
/// fetched twice at once. With isAutoSaveFile, images are also kept under
/// persistentDataPath/H5Image, each file named by the MD5 of its whole URL.
/// </summary>
public class URLNetImage : ImageAS3
{
    /// <summary>
    /// URL most recently passed to ShowImage. SetTexture compares finished loads against it, so a
    /// late result for an older URL is cached but not shown.
    /// </summary>
    private string NetImageURL;
    public bool AutoResize = false;
    public bool AutoPerfect = false;
    public bool MakePixelPerfect = false;

    public bool isAutoSaveFile = false;
    protected Texture2D textureAsset = null;
    private IEnumerator downloadCoroutine;
    /// <summary>
    /// Entries this instance added to the shared in-flight list. OnDestroy uses them to remove its
    /// own URLs so that waiting views stop polling.
    /// </summary>
    private List<string> listOwnDownloading = new List<string>();
    /// <summary>
    /// Created lazily in ShowImage. Until then, and after DestroyAllNetCacheTexture, SetTexture has
    /// nowhere to cache and skips caching.
    /// </summary>
    static Dictionary<string, Texture2D> dictNetCacheTexture;
    static List<string> listDownloading;

    public delegate void ImageDownloadedEventHandler(object obj);
    /// <summary>
    /// Raised by SetTexture after each finished load, including cache hits, stale URLs and a null
    /// texture from a failed local read.
    /// </summary>
    public ImageDownloadedEventHandler ImageDownloaded;
    /// <summary>
    /// Raised only when the network download in InitImage reports an error.
    /// </summary>
    public ImageDownloadedEventHandler ImageDownloadedErr;

    protected override void Awake()
    {
        base.Awake();
    }

    void OnDestroy()
    {
        NetImageURL = null;
        textureAsset = null;
        // Without this removal, a destroyed loader's URL would stay in the shared list and
        // WaitForDownload in other views would loop forever.
        if (listDownloading != null)
        {
            foreach (string url in listOwnDownloading)
            {
                listDownloading.Remove(url);
            }
        }
        listOwnDownloading.Clear();
        if (downloadCoroutine != null)
        {
            StopCoroutine(downloadCoroutine);
            downloadCoroutine = null;
        }
    }

    /// <summary>
    /// Drops the shared references only; the textures are not destroyed here. A download still
    /// running afterwards gets no cache entry.
    /// </summary>
    public static void DestroyAllNetCacheTexture()
    {
        if (dictNetCacheTexture != null)
        {
            dictNetCacheTexture.Clear();
            dictNetCacheTexture = null;
        }
        if (listDownloading != null)
        {
            listDownloading.Clear();
            listDownloading = null;
        }
    }

    public void ShowImage(string uriImage)
    {
        // Repeating the current URL while a texture is shown does nothing. Repeating it during a
        // load starts another path, because mainTexture is still null then.
        if (NetImageURL == uriImage && Texture.mainTexture != null)
        {
            return;
        }
        NetImageURL = uriImage;

        // NetImageURL is already updated at this point, so a pending load for the previous URL is
        // ignored when it finishes.
        if (string.IsNullOrEmpty(NetImageURL) || !AldaRix.GameEngine.Logic.U3DUtils.ComponentIsEnabled(this))
        {
            Texture.mainTexture = null;
            return;
        }

        //防止屏幕闪烁
        Texture.mainTexture = null;

        if (dictNetCacheTexture == null)
        {
            dictNetCacheTexture = new Dictionary<string, Texture2D>();
        }

        if (dictNetCacheTexture.TryGetValue(NetImageURL, out textureAsset))
        {
            if (MUDebug.IsOpenDebug)
            {
                MUDebug.LogError("NetImageURL:" + NetImageURL + " 缓存中已经存在了,从缓存中获取图片");
            }
            SetTexture(textureAsset, NetImageURL, true);
        }
        else
        {
            if (listDownloading == null)
            {
                listDownloading = new List<string>();
            }
            // If another load of this URL is under way, this view waits for it and then takes the
            // texture from the cache.
            if (false == listDownloading.Contains(uriImage))
            {
                if (isAutoSaveFile && getLocalH5ImageIsExists(NetImageURL))
                {
                    if (MUDebug.IsOpenDebug)
                    {
                        MUDebug.LogError("NetImageURL:" + NetImageURL + " 本地中已经存在了,从本地中获取图片");
                    }

                    listDownloading.Add(NetImageURL);
                    listOwnDownloading.Add(NetImageURL);
                    string _netImageUrl = NetImageURL;
                    // The URL is captured now so the callback still names the requested URL if
                    // NetImageURL changes before the file is read. A failed read passes a null
                    // texture, and SetTexture then only clears the in-flight entries.
                    loadLocalH5Image(NetImageURL, (imageUrl, texture) =>
                    {
                        SetTexture(texture, _netImageUrl, false);
                    });
                }
                else
                {
                    // The earlier download coroutine is stopped only when no URL is marked in
                    // flight. Otherwise the new download starts alongside it.
                    if (listDownloading.Count == 0 && downloadCoroutine != null)
                    {
                        if (MUDebug.IsOpenDebug)
                        {
                            MUDebug.LogError("停止协程........");
                        }
                        StopCoroutine(downloadCoroutine);
                        downloadCoroutine = null;
                    }
                    downloadCoroutine = InitImage();
                    StartCoroutine(downloadCoroutine);
                }
            }
            else
            {
                if (MUDebug.IsOpenDebug)
                {
                    MUDebug.LogError("正在下载中，就不下载了 uriImage:" + uriImage);
                }
                StartCoroutine(WaitForDownload(uriImage));
            }
        }
    }

    private IEnumerator WaitForDownload(string url)
    {
        // Stops waiting when the URL leaves the list, which happens on success, error or the
        // owner's destruction, or when the list is discarded.
        while (listDownloading != null && listDownloading.Contains(url))
        {
            yield return null;
        }
        Texture2D cached;
        // A failed download leaves no cache entry, so the view stays blank. If the view has moved
        // to another URL meanwhile, the result is ignored here.
        if (url == NetImageURL && dictNetCacheTexture != null && dictNetCacheTexture.TryGetValue(url, out cached) && cached != null)
        {
            SetTexture(cached, url, true);
        }
    }

    IEnumerator InitImage()
    {
        if (string.IsNullOrEmpty(NetImageURL))
        {
            yield break;
        }

        listDownloading.Add(NetImageURL);
        listOwnDownloading.Add(NetImageURL);
        // Captured so that cleanup and SetTexture use the URL this download began with, even if
        // ShowImage changes NetImageURL while the request runs.
        string endImageUrl = NetImageURL;
        WWW www = new WWW(endImageUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            if (listDownloading != null)
            {
                listDownloading.Remove(endImageUrl);
            }
            listOwnDownloading.Remove(endImageUrl);
            if (ImageDownloadedErr != null)
            {
                ImageDownloadedErr(this);
            }
            if (MUDebug.IsOpenDebug)
            {
                MUDebug.LogError("endImageUrl:" + endImageUrl + " error:" + www.error);
            }
        }
        else
        {
            if (null == www.assetBundle)
            {
                textureAsset = www.texture;
                //使用texture前不要调用Distory销毁.如果需要销毁,在后续流程中,将textureAsset设为null
                SetTexture(textureAsset, endImageUrl, false);
            }
            else
            {
                textureAsset = www.assetBundle.mainAsset as Texture2D;
                SetTexture(textureAsset, endImageUrl, false);
                // Unload(false) releases the bundle but keeps the texture already taken from it.
                www.assetBundle.Unload(false);
            }

            if (isAutoSaveFile)
            {
                //保存为本地文件缓存
                SaveH5ImageToLocal(endImageUrl, www.bytes);
            }
        }

        www.Dispose();
        www = null;
    }

    public void SetTexture(Texture2D texture, string netImageUrl, bool isFromCache = false)
    {
        // Unity's bool operator on the component is false once it is destroyed, so a callback
        // arriving after destruction does nothing.
        if (!this) 
        {
            return;
        }
        if (null == Texture) 
        {
            return;
        }

        if (netImageUrl == NetImageURL && texture != null)
        {
            Texture.mainTexture = texture;
            Texture.mainTexture.filterMode = filter;
            Texture.mainTexture.wrapMode = wrapMode;
            Texture.ManualUpdate();

            if (AutoResize && Texture.mainTexture)
            {
                Texture.width = Texture.mainTexture.width;
                Texture.height = Texture.mainTexture.height;
            }

            if (AutoPerfect && Texture.mainTexture)
            {
                // Sets the local x to 0.5 for an odd width, for example a 101×64 texture, and sets
                // y to -0.5 for an odd height. These replace the coordinate rather than adding an
                // offset.
                if (Texture.mainTexture.width % 2 != 0)
                {
                    transform.localPosition = new Vector3(0.5f, transform.localPosition.y, transform.localPosition.z);
                }

                if (Texture.mainTexture.height % 2 != 0)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, -0.5f, transform.localPosition.z);
                }
            }

            if (MakePixelPerfect)
            {
                UITexture uit = GetComponent<UITexture>();
                if (uit != null)
                {
                    uit.MakePixelPerfect();
                }
            }
        }
        // Caching happens whether or not the URL is still current, so a stale result still serves
        // later requests for its URL.
        if (dictNetCacheTexture != null && texture != null)
        {
            dictNetCacheTexture[netImageUrl] = texture;
        }
        if (listDownloading != null && listDownloading.Contains(netImageUrl))
        {
            listDownloading.Remove(netImageUrl);
        }
        listOwnDownloading.Remove(netImageUrl);
        if (ImageDownloaded != null)
        {
            ImageDownloaded(this);
        }
        if (MUDebug.IsOpenDebug)
        {
            MUDebug.LogError("SetTexture--->netImageUrl<" + netImageUrl + ">完毕");
        }
    }

    /// <summary>
    /// 保存h5 网络图片文件到本地
    /// </summary>
    /// <param name="netImageUrl">网络图片链接</param>
    /// <param name="bytes">保存的字节数据</param>
    private void SaveH5ImageToLocal(string netImageUrl, byte[] bytes)
    {
        if (string.IsNullOrEmpty(netImageUrl) || null == bytes)
        {
            return;
        }
        string fileName = Server.Tools.MD5Helper.get_md5_string(netImageUrl);
        string fullPath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "H5Image", fileName);
        AldaRix.GameEngine.Logic.Global.SaveBytesToFile(fullPath, bytes);
    }

    /// <summary>
    /// 加载本地网络图片文件
    /// </summary>
    /// <param name="netImageUrl">网络图片链接</param>
    /// <param name="actLoadEnd">本次网络图片文件读取完毕回调</param>
    private void loadLocalH5Image(string netImageUrl, System.Action<string, Texture2D> actLoadEnd)
    {
        bool isHaveLocalH5Image = getLocalH5ImageIsExists(netImageUrl);
        if (!isHaveLocalH5Image)
        {
            if (actLoadEnd != null)
            {
                actLoadEnd(netImageUrl, null);
            }
            return;
        }
        string fileName = Server.Tools.MD5Helper.get_md5_string(netImageUrl);
        string fullPath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "H5Image", fileName);
        // The disk path is passed through PathUtils.GetWWWPath before WWW loads it.
        fullPath = AldaRix.GameEngine.Logic.PathUtils.GetWWWPath(fullPath);
        StartCoroutine(loadFile(fullPath, actLoadEnd));
    }

    IEnumerator loadFile(string url, System.Action<string, Texture2D> actLoadEnd)
    {
        WWW www = new WWW(url);

        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (MUDebug.IsOpenDebug)
            {
                MUDebug.LogError("loadLocalFile url<" + url + ">通过本地加载完毕");
            }
            if (actLoadEnd != null)
            {
                // The callback gets the converted file path, not the web URL; the caller in
                // ShowImage ignores this argument.
                actLoadEnd(url, www.texture);
            }
        }
        else
        {
            if (actLoadEnd != null)
            {
                actLoadEnd(url, null);
            }
        }
        www.Dispose();
        www = null;
    }

    // 检测是否本地已存在此文件
    private bool getLocalH5ImageIsExists(string netImageUrl)
    {
        string fileName = Server.Tools.MD5Helper.get_md5_string(netImageUrl);
        string fullPath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "H5Image", fileName);
        return System.IO.File.Exists(fullPath);
    }
}
