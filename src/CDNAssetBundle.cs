using System;
using UnityEngine;
using UnityEngine.Experimental.Networking;

/// <summary>
/// 从CDN下载好的资源包: the bundle loaded from its saved file and the request that fetched it.
/// A failed download hands out one with both empty. RefCount counts the holders; the last
/// Release unloads the bundle.
/// </summary>
public class CDNAssetBundle
{
    public AssetBundle mAssetBundle;
    public UnityWebRequest mwww;
    private int mRefCount;

    public CDNAssetBundle(AssetBundle assetBundle, UnityWebRequest www)
    {
        mAssetBundle = assetBundle;
        mwww = www;
        mRefCount = (assetBundle != null) ? 1 : 0;
    }

    public int RefCount
    {
        get { return mRefCount; }
    }

    public void Release()
    {
        if (mRefCount <= 0)
        {
            return;
        }
        mRefCount--;
        if (mRefCount == 0 && mAssetBundle != null)
        {
            mAssetBundle.Unload(false);
            mAssetBundle = null;
        }
    }
}

/// <summary>
/// 一个等待下载的资源包请求: the bundle id, who is told when it ends, and its web request once
/// the download has started.
/// </summary>
public class CDNDownLoadData
{
    public string assetbundleid;
    public Action<string, CDNAssetBundle> onHandle;
    public UnityWebRequest downWWW;

    public CDNDownLoadData(string bundleID, Action<string, CDNAssetBundle> onComplete)
    {
        assetbundleid = bundleID;
        onHandle = onComplete;
    }
}

/// <summary>
/// 等待CDN资源的图片 (DownLoadAssestManager keeps them by bundle id).
/// </summary>
public class WaitForCDNAsset
{
}
