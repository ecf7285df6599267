// Stand-in for UnityEngine.Physics raycasts, Collider, BoxCollider, SphereCollider, RaycastHit and Bounds: rays hit collider bounds.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable, JsonObject(MemberSerialization.Fields)]
    public struct Bounds
    {
        private Vector3 m_Center, m_Extents;

        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
        public Vector3 extents { get => m_Extents; set => m_Extents = value; }
        public Vector3 min => m_Center - m_Extents;
        public Vector3 max => m_Center + m_Extents;

        public void Encapsulate(Vector3 p)
        {
            var lo = Vector3.Min(min, p);
            var hi = Vector3.Max(max, p);
            m_Center = (lo + hi) * 0.5f;
            m_Extents = (hi - lo) * 0.5f;
        }

        /// <summary>Slab test; the distance is 0 when the ray starts inside.</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tMin = 0f, tMax = float.PositiveInfinity;
            var o = ray.origin; var d = ray.direction; var lo = min; var hi = max;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            distance = tMin;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        /// <summary>World-space box around the collider.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal virtual bool Raycast(Ray ray, out float distance) => bounds.IntersectRay(ray, out distance);

        /// <summary>The world box around local points, through the transform.</summary>
        internal Bounds WorldBounds(Vector3 localCenter, Vector3 localSize)
        {
            var e = localSize * 0.5f;
            var b = new Bounds(transform.TransformPoint(localCenter), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(localCenter + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }
        /// <summary>
        /// The box is hit through its world axis-aligned bounds, so a rotated box also catches rays
        /// near its corners, while Unity tests the rotated box itself.
        /// </summary>
        public override Bounds bounds => WorldBounds(m_Center, m_Size);
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }

        private float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public override Bounds bounds => new Bounds(transform.TransformPoint(m_Center), Vector3.one * (2f * WorldRadius));

        internal override bool Raycast(Ray ray, out float distance)
        {
            var oc = ray.origin - transform.TransformPoint(m_Center);
            var r = WorldRadius;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            distance = 0f;
            // A ray that starts inside the sphere counts as a hit at distance 0 here, while
            // Unity's Physics.Raycast does not detect a collider that contains the ray origin.
            if (c <= 0f) return true;
            var disc = b * b - c;
            if (b > 0f || disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            return true;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest enabled collider on an active object that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                // Colliders that contain the ray origin hit here at distance 0 and so win as
                // nearest, unlike Unity. There is no layer mask and no trigger check.
                if (!c.enabled || !c.Raycast(ray, out var d) || d > maxDistance) continue;
                if (found && d >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                found = true;
            }
            return found;
        }
    }
}
