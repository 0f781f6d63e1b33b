// Stand-in for the engine (UnityEngine): GameObject, a named node holding a Transform and components.
// Placeholders (blank objects standing for prefabs, bundles and scenes that do not exist here) create a
// missing child on Transform.Find and add a missing component on GetComponent; objects built by code do not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Placeholder;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            if (components != null)
            {
                for (int i = 0; i < components.Length; i++)
                {
                    AddComponent(components[i]);
                }
            }
        }

        internal GameObject(string name, bool isAsset, bool placeholder)
        {
            SetName(name);
            m_IsAsset = isAsset;
            m_Placeholder = placeholder;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!isAsset)
            {
                EngineLoop.AddRoot(m_Transform);
            }
        }

        /// <summary>A blank placeholder standing for a prefab/bundle asset (not in the scene until instantiated).</summary>
        internal static GameObject CreatePlaceholderAsset(string name)
        {
            return new GameObject(name, true, true);
        }

        /// <summary>A blank placeholder object in the scene (a loaded scene's root).</summary>
        internal static GameObject CreatePlaceholderInScene(string name)
        {
            return new GameObject(name, false, true);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return (object)p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value ?? "Untagged"; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is kept in this stub, unlike Unity, which accepts only layers 0 to 31 and
            // reports an error otherwise.
            set { m_Layer = value; }
        }

        /// <summary>
        /// Only compares the strings, so a tag that is not defined just gives false, unlike Unity,
        /// which reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                EngineLoop.HierarchyActivationChanged(this, now);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            Component c = Cloner.CreateComponent(componentType);
            if (c == null)
            {
                return null;
            }
            c.m_GameObject = this;
            m_Components.Add(c);
            if (activeInHierarchy)
            {
                EngineLoop.ComponentActivated(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if ((object)c == null && m_Placeholder && !m_Destroyed && CanAdd(type))
            {
                c = AddComponent(type);
            }
            return c;
        }

        public Component GetComponent(string type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            GetComponents<T>(result);
            return result.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && c is T)
                {
                    results.Add((T)(object)c);
                }
            }
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> result = new List<Component>();
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component c = FindInChildren(this, type, includeInactive);
            // On a placeholder, a type found nowhere in the subtree is added to this object itself
            // and returned, unlike Unity, which returns null.
            if ((object)c == null && m_Placeholder && !m_Destroyed && CanAdd(type))
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            Transform t = m_Transform;
            while ((object)t != null)
            {
                GameObject go = t.m_GameObject;
                if (go.activeInHierarchy || go.m_IsAsset)
                {
                    Component c = go.FindComponent(type);
                    if ((object)c != null)
                    {
                        return c;
                    }
                }
                t = t.m_Parent;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            GetComponentsInChildren<T>(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            CollectInChildren<T>(this, includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> result = new List<Component>();
            CollectInChildren<Component>(this, includeInactive, result);
            List<Component> typed = new List<Component>();
            for (int i = 0; i < result.Count; i++)
            {
                if (type.IsInstanceOfType(result[i]))
                {
                    typed.Add(result[i]);
                }
            }
            return typed.ToArray();
        }

        internal Component FindComponent(Type type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        private static bool CanAdd(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters;
        }

        private static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset)
            {
                return null;
            }
            Component c = go.FindComponent(type);
            if ((object)c != null)
            {
                return c;
            }
            List<Transform> children = go.m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                c = FindInChildren(children[i].m_GameObject, type, includeInactive);
                if ((object)c != null)
                {
                    return c;
                }
            }
            return null;
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset)
            {
                return;
            }
            for (int i = 0; i < go.m_Components.Count; i++)
            {
                Component c = go.m_Components[i];
                if (!c.m_Destroyed && c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            List<Transform> children = go.m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                CollectInChildren<T>(children[i].m_GameObject, includeInactive, result);
            }
        }

        // ---- messages ----

        /// <summary>Calls the method of that name (any access, 0 or 1 parameter) on every component of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            Messenger.Send(this, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Messenger.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messenger.Send(this, methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messenger.Send(this, methodName, null, options);
        }

        public void BroadcastMessage(string methodName)
        {
            Messenger.Broadcast(this, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            Messenger.Broadcast(this, methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Messenger.Broadcast(this, methodName, parameter, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Messenger.Broadcast(this, methodName, null, options);
        }

        // ---- finding ----

        /// <summary>
        /// Finds an active object by name, or by path "a/b/c" (a is any active object named a, then children by
        /// name; a leading '/' means a is a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.FindByPath(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<Object> objects = new List<Object>();
            // Tags are matched as plain strings, so a tag that is not defined gives an empty array
            // (and null from FindGameObjectWithTag), unlike Unity, which throws for an undefined
            // tag.
            EngineLoop.CollectSceneObjects(typeof(GameObject), true, objects);
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = (GameObject)objects[i];
                if (go.m_Tag == tag)
                {
                    result.Add(go);
                }
            }
            return result.ToArray();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }
}
