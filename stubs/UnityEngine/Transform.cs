// Stand-in for the engine (UnityEngine): Transform, the position/rotation/scale of a GameObject and its
// place in the hierarchy (parent, ordered children, Find by path).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.m_Parent != null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent != null && parent.m_Destroyed)
            {
                parent = null;
            }
            if ((object)parent == (object)m_Parent)
            {
                return;
            }
            for (Transform p = parent; (object)p != null; p = p.m_Parent)
            {
                if ((object)p == this)
                {
                    Debug.LogError("Cannot make a transform a child of itself or of its own children: " + name);
                    return;
                }
            }
            Vector3 worldPos = Vector3.zero;
            Quaternion worldRot = Quaternion.identity;
            Vector3 worldScale = Vector3.one;
            if (worldPositionStays)
            {
                worldPos = position;
                worldRot = rotation;
                worldScale = lossyScale;
            }
            bool wasActive = m_GameObject.activeInHierarchy;
            if ((object)m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                EngineLoop.RemoveRoot(this);
            }
            m_Parent = parent;
            if ((object)parent != null)
            {
                parent.m_Children.Add(this);
                if (parent.m_GameObject.m_IsAsset != m_GameObject.m_IsAsset)
                {
                    SetAssetFlag(this, parent.m_GameObject.m_IsAsset);
                }
            }
            else if (!m_GameObject.m_IsAsset)
            {
                EngineLoop.AddRoot(this);
            }
            if (worldPositionStays)
            {
                rotation = worldRot;
                position = worldPos;
                Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            bool nowActive = m_GameObject.activeInHierarchy;
            if (wasActive != nowActive)
            {
                EngineLoop.HierarchyActivationChanged(m_GameObject, nowActive);
            }
        }

        private static void SetAssetFlag(Transform t, bool isAsset)
        {
            t.m_GameObject.m_IsAsset = isAsset;
            for (int i = 0; i < t.m_Children.Count; i++)
            {
                SetAssetFlag(t.m_Children[i], isAsset);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        /// <summary>The child at index; inside a placeholder hierarchy missing children up to index are created blank.</summary>
        public Transform GetChild(int index)
        {
            if (index >= m_Children.Count && index >= 0 && m_GameObject.m_Placeholder)
            {
                while (m_Children.Count <= index)
                {
                    // Unity throws for an index past the end. A placeholder instead gets blank
                    // children named by their index, so GetChild(2) with no children creates "0",
                    // "1" and "2".
                    CreatePlaceholderChild(m_Children.Count.ToString());
                }
            }
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        /// <summary>
        /// Finds a child by name or by path "a/b/c" (each step among the direct children, active or not). Inside a
        /// placeholder hierarchy a missing step is created as a blank child.
        /// </summary>
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            Transform t = this;
            string[] parts = n.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = t.FindDirectChild(part);
                if ((object)next == null)
                {
                    if (!t.m_GameObject.m_Placeholder || t.m_Destroyed)
                    {
                        return null;
                    }
                    next = t.CreatePlaceholderChild(part);
                }
                t = next;
            }
            return t;
        }

        /// <summary>Old name of Find.</summary>
        public Transform FindChild(string n)
        {
            return Find(n);
        }

        internal Transform FindDirectChild(string n)
        {
            for (int i = 0; i < m_Children.Count; i++)
            {
                Transform c = m_Children[i];
                if (!c.m_Destroyed && c.m_GameObject.name == n)
                {
                    return c;
                }
            }
            return null;
        }

        private Transform CreatePlaceholderChild(string n)
        {
            GameObject go = new GameObject(n, true, true);
            go.m_Transform.m_Parent = this;
            m_Children.Add(go.m_Transform);
            go.m_IsAsset = m_GameObject.m_IsAsset;
            return go.m_Transform;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, whereas Unity also reorders root objects
            // within their scene.
            if ((object)m_Parent == null)
            {
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > list.Count)
            {
                index = list.Count;
            }
            list.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public IEnumerator GetEnumerator()
        {
            return new ChildEnumerator(this);
        }

        // like the engine: walks the children by index, so children moved away while walking are skipped
        private sealed class ChildEnumerator : IEnumerator
        {
            private readonly Transform m_Outer;
            private int m_Index = -1;

            public ChildEnumerator(Transform outer)
            {
                m_Outer = outer;
            }

            public object Current
            {
                get { return m_Outer.m_Children[m_Index]; }
            }

            public bool MoveNext()
            {
                m_Index++;
                return m_Index < m_Outer.m_Children.Count;
            }

            public void Reset()
            {
                m_Index = -1;
            }
        }

        // ---- local space ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        // ---- world space ----

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if ((object)m_Parent == null)
                {
                    return m_LocalScale;
                }
                return Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = m_LocalRotation * Vector3.Scale(m_LocalScale, position) + m_LocalPosition;
            return (object)m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = (object)m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
        }

        public Vector3 InverseTransformPoint(float x, float y, float z)
        {
            return InverseTransformPoint(new Vector3(x, y, z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        // ---- movement ----

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World)
            {
                position += translation;
            }
            else
            {
                position += TransformDirection(translation);
            }
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1,
    }
}
