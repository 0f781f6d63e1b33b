// Stand-in for the engine (UnityEngine): colliders and ray casts. There is no physics simulation here:
// colliders keep their shape values, and a ray cast hits the nearest box collider of the active objects
// (one it starts inside of is not hit, as in the engine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>The distance along the ray to where it enters the box (in the object's space, scaled and moved with it).</summary>
        internal bool Hit(Ray ray, out float distance)
        {
            Transform t = transform;
            Vector3 origin = t.InverseTransformPoint(ray.origin);
            Vector3 direction = t.InverseTransformPoint(ray.origin + ray.direction) - origin;
            Vector3 min = center - size * 0.5f;
            Vector3 max = center + size * 0.5f;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i];
                float t2 = (max[i] - origin[i]) / direction[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near > 0f && near <= far;
        }
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, -1);
        }

        /// <summary>The nearest enabled box collider within maxDistance on an active object of the layers in layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            List<Object> colliders = new List<Object>();
            EngineLoop.CollectSceneObjects(typeof(BoxCollider), true, colliders);
            for (int i = 0; i < colliders.Count; i++)
            {
                BoxCollider box = (BoxCollider)colliders[i];
                float distance;
                if (box.enabled && 0 != (layerMask & (1 << box.gameObject.layer)) && box.Hit(ray, out distance)
                    && distance <= maxDistance && (null == hitInfo.collider || distance < hitInfo.distance))
                {
                    hitInfo.collider = box;
                    hitInfo.distance = distance;
                    hitInfo.point = ray.GetPoint(distance);
                }
            }
            return null != hitInfo.collider;
        }
    }
}
