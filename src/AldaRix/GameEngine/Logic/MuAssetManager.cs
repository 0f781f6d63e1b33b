/*
 * Loads model asset bundles asynchronously and hands each waiting caller a GameObject through a
 * callback, caching bundles, assets and instances per bundle id as the caller asks.
 * BeginInstantiate records the callback in m_Loading and starts at most one coroutine per id.
 * LoadAndInstantiate checks the instance cache, then the asset cache, then the bundle cache, and
 * downloads only when all of them miss; if no bundle comes back it falls back to Resources. Finish
 * clears the pending entry and runs every callback. UnLoadAllUnuseResource empties all three
 * caches, while AssetBundleManager holds long-lived bundles by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 资源的缓存方式
    /// </summary>
    public enum CacheType
    {
        /// <summary>
        /// 用完就释放
        /// </summary>
        NotCache,

        /// <summary>
        /// 缓存, 切换场景时(UnLoadAllUnuseResource)释放
        /// </summary>
        CacheAutoRelease,
    }

    /// <summary>
    /// 模型资源包的异步加载和实例化: a bundle id is "目录/名字.unity3d" under the resource root
    /// (PathUtils.WebPath). The bundle is downloaded, its main asset instantiated and handed to the
    /// callbacks waiting for that id; a bundle that cannot be downloaded falls back to the object
    /// of the same path in Resources. A failed load hands null.
    /// </summary>
    public class MuAssetManager : MonoBehaviour
    {
        /// <summary>
        /// Created lazily by Instance; every request and cache goes through this one component.
        /// </summary>
        private static MuAssetManager s_Instance;

        /// <summary>
        /// One pending load per bundle id; the cache choices of the first caller apply to everyone
        /// who joins later.
        /// </summary>
        private class LoadRequest
        {
            public string bundleID;
            public CacheType bundleCache;
            public CacheType assetCache;
            public CacheType instanceCache;
            /// <summary>
            /// Callbacks collected while the download runs; Finish calls them in the order they
            /// were added.
            /// </summary>
            public List<Action<GameObject>> callbacks = new List<Action<GameObject>>();
        }

        /// <summary>
        /// Ids whose load is still in progress; the entry is removed in Finish, so this only holds
        /// unfinished loads.
        /// </summary>
        private Dictionary<string, LoadRequest> m_Loading = new Dictionary<string, LoadRequest>();
        /// <summary>
        /// Bundles kept because a request's bundleCache was not NotCache; released in
        /// UnLoadAllUnuseResource.
        /// </summary>
        private Dictionary<string, AssetBundle> m_CachedBundles = new Dictionary<string, AssetBundle>();
        private Dictionary<string, Object> m_CachedAssets = new Dictionary<string, Object>();
        /// <summary>
        /// One instance per id; later requests that allow instance caching get this same object
        /// instead of a new copy.
        /// </summary>
        private Dictionary<string, GameObject> m_CachedInstances = new Dictionary<string, GameObject>();

        public static MuAssetManager Instance
        {
            get
            {
                // Unity's == also treats a destroyed component as null, so a destroyed manager is
                // replaced with a new one.
                if (null == s_Instance)
                {
                    GameObject go = new GameObject("MuAssetManager");
                    // Keeps the manager, its caches and running coroutines alive across scene
                    // loads.
                    Object.DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<MuAssetManager>();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// 资源包ID: folder/name, with ".unity3d" added when the name has no extension.
        /// </summary>
        public static string GetBundleID(string folder, string name)
        {
            // An empty id leads BeginInstantiate to call onComplete(null) at once.
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            // Example: folder "Model/" and name "hero" give "Model/hero.unity3d"; the trailing
            // slash is trimmed so it isn't doubled.
            if (!name.EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase))
            {
                name += ".unity3d";
            }
            if (string.IsNullOrEmpty(folder))
            {
                return name;
            }
            return folder.TrimEnd('/') + "/" + name;
        }

        /// <summary>
        /// 异步加载并实例化: onComplete gets the new object (or null). Requests for an id that is
        /// already loading wait for the same download.
        /// </summary>
        public void BeginInstantiate(string bundleID, Action<GameObject> onComplete, CacheType bundleCache, CacheType assetCache, CacheType instanceCache)
        {
            if (string.IsNullOrEmpty(bundleID))
            {
                if (null != onComplete)
                {
                    onComplete(null);
                }
                return;
            }

            LoadRequest request;
            // A second request for an id that is loading joins that load; its own cache arguments
            // are ignored.
            if (m_Loading.TryGetValue(bundleID, out request))
            {
                request.callbacks.Add(onComplete);
                return;
            }

            request = new LoadRequest();
            request.bundleID = bundleID;
            request.bundleCache = bundleCache;
            request.assetCache = assetCache;
            request.instanceCache = instanceCache;
            request.callbacks.Add(onComplete);
            // Registered before the coroutine starts, so requests made before the download
            // finishes join this entry.
            m_Loading.Add(bundleID, request);
            StartCoroutine(LoadAndInstantiate(request));
        }

        /// <summary>
        /// 取消等待: onComplete is not called for that id any more.
        /// </summary>
        public void StopInstantiate(string bundleID, Action<GameObject> onComplete)
        {
            if (string.IsNullOrEmpty(bundleID))
            {
                return;
            }
            LoadRequest request;
            if (m_Loading.TryGetValue(bundleID, out request))
            {
                // List.Remove drops only the first matching delegate, so a callback added twice is
                // still called once.
                request.callbacks.Remove(onComplete);
            }
        }

        /// <summary>
        /// 释放缓存的资源包、资源和实例 (切换场景时).
        /// </summary>
        public void UnLoadAllUnuseResource()
        {
            foreach (KeyValuePair<string, GameObject> pair in m_CachedInstances)
            {
                // Only root objects are destroyed; cached instances already parented into the
                // scene stay, though they leave the cache.
                if (null != pair.Value && null == pair.Value.transform.parent)
                {
                    Object.Destroy(pair.Value);
                }
            }
            m_CachedInstances.Clear();
            m_CachedAssets.Clear();
            foreach (KeyValuePair<string, AssetBundle> pair in m_CachedBundles)
            {
                if (null != pair.Value)
                {
                    // Unload(false) frees the bundle data but leaves objects already loaded from
                    // it alive.
                    pair.Value.Unload(false);
                }
            }
            m_CachedBundles.Clear();
            // Frees assets that nothing references any more, including the ones just dropped from
            // m_CachedAssets.
            Resources.UnloadUnusedAssets();
        }

        private IEnumerator LoadAndInstantiate(LoadRequest request)
        {
            GameObject instance = null;
            // A cached instance is used only if this request allows instance caching and the
            // object hasn't been destroyed.
            if (request.instanceCache != CacheType.NotCache && m_CachedInstances.TryGetValue(request.bundleID, out instance) && null != instance)
            {
                Finish(request, instance);
                yield break;
            }

            Object asset = null;
            // A cached asset skips the bundle step and goes straight to instantiation.
            if (!m_CachedAssets.TryGetValue(request.bundleID, out asset) || null == asset)
            {
                AssetBundle bundle = null;
                if (!m_CachedBundles.TryGetValue(request.bundleID, out bundle) || null == bundle)
                {
                    // The coroutine pauses at the yield until the download ends; other frames keep
                    // running.
                    WWW www = new WWW(PathUtils.WebPath(request.bundleID));
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        bundle = www.assetBundle;
                    }
                    else
                    {
                        MUDebug.LogWarning("MuAssetManager " + request.bundleID + ": " + www.error);
                    }
                }

                if (null != bundle)
                {
                    // The main asset is taken before any unload, so it stays usable even if the
                    // bundle is unloaded right after.
                    asset = bundle.mainAsset;
                    if (request.bundleCache != CacheType.NotCache)
                    {
                        m_CachedBundles[request.bundleID] = bundle;
                    }
                    else
                    {
                        // Without bundle caching the bundle is dropped from the cache and unloaded
                        // at once, keeping only its main asset.
                        m_CachedBundles.Remove(request.bundleID);
                        bundle.Unload(false);
                    }
                }
                else
                {
                    // Fallback path: "Model/hero.unity3d" becomes Resources.Load("Model/hero").
                    asset = Resources.Load(request.bundleID.Replace(".unity3d", string.Empty));
                }

                // An asset is only cached when it isn't null, so a failed load is retried on the
                // next request.
                if (null != asset && request.assetCache != CacheType.NotCache)
                {
                    m_CachedAssets[request.bundleID] = asset;
                }
            }

            if (null != asset)
            {
                // The as cast gives null when the main asset isn't a GameObject, and the callbacks
                // then get null.
                instance = Object.Instantiate(asset) as GameObject;
                if (null != instance)
                {
                    // Drops the "(Clone)" suffix that Unity adds to instantiated names.
                    instance.name = asset.name;
                    if (request.instanceCache != CacheType.NotCache)
                    {
                        m_CachedInstances[request.bundleID] = instance;
                    }
                }
            }
            Finish(request, instance);
        }

        private void Finish(LoadRequest request, GameObject instance)
        {
            // Removed before the callbacks run, so a callback that asks for the same id starts a
            // new load instead of joining a finished one.
            m_Loading.Remove(request.bundleID);
            for (int i = 0; i < request.callbacks.Count; i++)
            {
                if (null == request.callbacks[i])
                {
                    continue;
                }
                // An exception in one callback is logged and the remaining callbacks still run.
                try
                {
                    request.callbacks[i](instance);
                }
                catch (Exception ex)
                {
                    MUDebug.LogException(ex);
                }
            }
        }
    }

    /// <summary>
    /// 常驻的资源包: 启动时加载的配置包 (GameRes、IsolateRes …) by name, and the bundles of the
    /// current map.
    /// </summary>
    public static class AssetBundleManager
    {
        /// <summary>
        /// One bundle per name; replacing a name unloads the old bundle in AddAssetBundle.
        /// </summary>
        private static Dictionary<string, AssetBundle> s_Bundles = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// 当前地图的烘焙资源包
        /// </summary>
        public static AssetBundle CurrentMapLoader;

        /// <summary>
        /// 当前地图设置文件的资源包
        /// </summary>
        public static AssetBundle CurrentMapSettingsLoader;

        /// <summary>
        /// Keeps the bundle under its name; one already kept under that name is unloaded.
        /// </summary>
        public static void AddAssetBundle(string name, AssetBundle bundle)
        {
            // An empty name or a null bundle is ignored and nothing is stored.
            if (string.IsNullOrEmpty(name) || null == bundle)
            {
                return;
            }
            AssetBundle old;
            // Passing the bundle that is already stored doesn't unload it.
            if (s_Bundles.TryGetValue(name, out old) && null != old && old != bundle)
            {
                old.Unload(false);
            }
            s_Bundles[name] = bundle;
        }
    }
}
