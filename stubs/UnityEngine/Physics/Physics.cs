// Stand-in for UnityEngine.Physics' queries (Raycast against the enabled colliders on active
// objects, by their box, sphere or capsule shape), Physics.gravity, Ray, RaycastHit, LayerMask
// and Bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Cast(ray.origin, ray.direction);
                if (t <= best && !float.IsInfinity(t)) { best = t; hitInfo = new RaycastHit(c, ray.GetPoint(t), t); }
            }
            return hitInfo.collider != null;
        }
    }

    public struct Ray
    {
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

        public Vector3 origin { get; set; }
        public Vector3 direction { get => dir; set => dir = value.normalized; }
        public Vector3 GetPoint(float distance) => origin + dir * distance;
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, float distance) { this.collider = collider; this.point = point; this.distance = distance; }

        public Collider collider { get; }
        public Vector3 point { get; }
        public float distance { get; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider?.transform;
    }

    // Layer names: Unity's built-in ones, and each project layer (from the project's settings,
    // absent here) given the next free user layer the first time it is named.
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        /// <summary>
        /// A name not defined yet takes the next free index, 8 first and then 9 and on up to 31.
        /// After that, -1 is returned. Unity instead returns -1 for any name that the project's
        /// layer settings do not define.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            if (names.Count == 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }
}
