// Stand-in for the engine (UnityEngine): assets — Resources, AssetBundle, TextAsset, AudioClip. No prefab or
// art exists here: a prefab, bundle asset or unknown asset loads as a placeholder named after its path (one
// object per path and type), built from the prefab's layout where the game ships one (Layouts.cs), blank
// elsewhere. A TextAsset is read from EngineLoop.ResourcesFolder when the host set it and the file is there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? ""))
        {
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public byte[] bytes
        {
            get { return (byte[])m_Bytes.Clone(); }
        }

        /// <summary>The bytes as UTF-8 (a leading byte order mark is dropped).</summary>
        public string text
        {
            get
            {
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Creates the blank objects standing for assets that do not exist here.</summary>
    internal static class Placeholders
    {
        internal static string NameOf(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            string p = path.Replace('\\', '/');
            int slash = p.LastIndexOf('/');
            return slash >= 0 ? p.Substring(slash + 1) : p;
        }

        /// <summary>A blank asset of the type (GameObject for Object, a placeholder object carrying the component for a component type).</summary>
        internal static Object Create(string path, Type type)
        {
            string name = NameOf(path);
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = GameObject.CreatePlaceholderAsset(name);
                Layouts.Build(go, path);
                return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            Object result;
            if (type == typeof(TextAsset))
            {
                result = new TextAsset(ReadResourceFile(path));
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                result = new Texture2D(1, 1);
            }
            else if (type == typeof(Material))
            {
                result = new Material(Shader.Find("Standard"));
            }
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                result = (Object)Activator.CreateInstance(type);
            }
            else
            {
                return null;
            }
            result.name = name;
            return result;
        }

        private static byte[] ReadResourceFile(string path)
        {
            string folder = EngineLoop.ResourcesFolder;
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(path))
            {
                return new byte[0];
            }
            string full = Path.Combine(folder, path.Replace('\\', '/'));
            if (File.Exists(full))
            {
                return File.ReadAllBytes(full);
            }
            string dir = Path.GetDirectoryName(full);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
                Array.Sort(files, StringComparer.Ordinal);
                if (files.Length > 0)
                {
                    return File.ReadAllBytes(files[0]);
                }
            }
            return new byte[0];
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            Object o;
            if (s_Loaded.TryGetValue(key, out o) && o != null)
            {
                return o;
            }
            o = Placeholders.Create(path, systemTypeInstance);
            s_Loaded[key] = o;
            return o;
        }

        /// <summary>Objects of the type: scene objects (active or not), loaded assets and other live objects.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> result = new List<Object>();
            EngineLoop.CollectSceneObjects(type, false, result);
            foreach (Object asset in s_Loaded.Values)
            {
                if (asset == null)
                {
                    continue;
                }
                GameObject go = asset as GameObject;
                if (go == null && asset is Component)
                {
                    go = ((Component)asset).gameObject;
                }
                if (go != null && go.m_IsAsset)
                {
                    CollectAsset(go.transform, type, result);
                }
            }
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            {
                EngineLoop.CollectOthers(type, result);
            }
            return result.ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            Object[] all = FindObjectsOfTypeAll(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                result[i] = (T)all[i];
            }
            return result;
        }

        private static void CollectAsset(Transform t, Type type, List<Object> result)
        {
            GameObject go = t.gameObject;
            if (type.IsInstanceOfType(go) && !result.Contains(go))
            {
                result.Add(go);
            }
            for (int i = 0; i < go.m_Components.Count; i++)
            {
                Component c = go.m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c) && !result.Contains(c))
                {
                    result.Add(c);
                }
            }
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                CollectAsset(t.m_Children[i], type, result);
            }
        }

        /// <summary>Nothing is unloaded here (assets are blank); done in the next frame.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            EngineLoop.AddOperation(op);
            return op;
        }
    }

    public sealed class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        private AssetBundle(string name)
        {
            this.name = name;
        }

        /// <summary>A bundle standing for the file (null when the file is missing, like the engine).</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(Placeholders.NameOf(path));
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return binary == null ? null : new AssetBundle("");
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest(LoadFromMemory(binary));
            EngineLoop.AddOperation(request);
            return request;
        }

        internal static AssetBundle ForDownload(string url)
        {
            string path = url;
            int q = path.IndexOf('?');
            if (q >= 0)
            {
                path = path.Substring(0, q);
            }
            return new AssetBundle(Placeholders.NameOf(path));
        }

        /// <summary>The bundle's main asset: a placeholder object named after the bundle.</summary>
        public Object mainAsset
        {
            get { return LoadAsset(name, typeof(Object)); }
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed)
            {
                return null;
            }
            string key = type.FullName + "|" + name;
            Object o;
            if (!m_Loaded.TryGetValue(key, out o) || o == null)
            {
                o = Placeholders.Create(name, type);
                m_Loaded[key] = o;
            }
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Loaded.Values)
                {
                    Object target = o is Component ? ((Component)o).gameObject : o;
                    EngineLoop.DestroyNow(target);
                }
            }
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle m_Bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_Bundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return m_Bundle; }
        }
    }
}
