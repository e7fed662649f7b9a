// Stand-in for UnityEngine's physics components: Collider, BoxCollider, SphereCollider,
// CharacterController, Rigidbody, and the Collision and ControllerColliderHit that a run hands to
// OnCollisionEnter/OnControllerColliderHit. They keep their shapes for Physics' queries; nothing
// is simulated: a body's forces change its velocity only, and Move moves without colliding.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();

        // World-space bounds; an empty one at the origin when the collider is off, as Unity gives.
        public Bounds bounds => enabled && gameObject.activeInHierarchy ? WorldBounds() : new Bounds();

        internal abstract Bounds WorldBounds();

        // Distance along the ray (unit direction) to where it enters the shape; infinity when it
        // misses or starts inside.
        internal abstract float Cast(Vector3 origin, Vector3 direction);

        internal static float CastSphere(Vector3 origin, Vector3 direction, Vector3 center, float radius)
        {
            Vector3 oc = origin - center;
            float c = Vector3.Dot(oc, oc) - radius * radius;
            if (c <= 0f) return float.PositiveInfinity;
            float b = Vector3.Dot(oc, direction), disc = b * b - c;
            if (disc < 0f) return float.PositiveInfinity;
            float t = -b - Mathf.Sqrt(disc);
            return t >= 0f ? t : float.PositiveInfinity;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds WorldBounds()
        {
            Vector3 min = Vector3.positiveInfinity, max = -Vector3.positiveInfinity;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = Vector3.Min(min, p); max = Vector3.Max(max, p);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        // Slab test in the box's own space, where the ray keeps its parameter.
        internal override float Cast(Vector3 origin, Vector3 direction)
        {
            Vector3 o = transform.InverseTransformPoint(origin), d = transform.InverseTransformPoint(origin + direction) - o;
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            return tMin <= tMax && tMin > 0f ? tMin : float.PositiveInfinity;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }

        internal override Bounds WorldBounds() => new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius));
        internal override float Cast(Vector3 origin, Vector3 direction) => CastSphere(origin, direction, transform.TransformPoint(center), WorldRadius);
    }

    // An upright capsule (center, radius, height) that moves only where Move puts it.
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>
        /// Here the motion is added to the position in full and nothing is returned. Unity's Move
        /// returns CollisionFlags and also applies the controller's skin width, step offset and
        /// slope limit.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;

        void Shape(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            float half = Mathf.Max(0f, height * 0.5f * Mathf.Abs(s.y) - r);
            Vector3 c = transform.TransformPoint(center), up = transform.up * half;
            a = c - up; b = c + up;
        }

        internal override Bounds WorldBounds()
        {
            Shape(out Vector3 a, out Vector3 b, out float r);
            Vector3 min = Vector3.Min(a, b) - Vector3.one * r, max = Vector3.Max(a, b) + Vector3.one * r;
            return new Bounds((min + max) * 0.5f, max - min);
        }

        internal override float Cast(Vector3 origin, Vector3 direction)
        {
            Shape(out Vector3 a, out Vector3 b, out float r);
            Vector3 ab = b - a, ao = origin - a;
            float len2 = ab.sqrMagnitude, s0 = len2 > 0f ? Mathf.Clamp01(Vector3.Dot(ao, ab) / len2) : 0f;
            if ((origin - (a + ab * s0)).sqrMagnitude <= r * r) return float.PositiveInfinity;
            float best = Mathf.Min(CastSphere(origin, direction, a, r), CastSphere(origin, direction, b, r));
            if (len2 > 0f)
            {
                Vector3 dp = direction - ab * (Vector3.Dot(direction, ab) / len2), op = ao - ab * (Vector3.Dot(ao, ab) / len2);
                float qa = dp.sqrMagnitude, qb = 2f * Vector3.Dot(dp, op), qc = op.sqrMagnitude - r * r, disc = qb * qb - 4f * qa * qc;
                if (qa > 1e-8f && disc >= 0f)
                {
                    float t = (-qb - Mathf.Sqrt(disc)) / (2f * qa), s = Vector3.Dot(ao + direction * t, ab) / len2;
                    if (t >= 0f && s >= 0f && s <= 1f) best = Mathf.Min(best, t);
                }
            }
            return best;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse }

    // Keeps velocity and flags; forces change the velocity (mass 1) and nothing moves it.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            bool perStep = mode == ForceMode.Force || mode == ForceMode.Acceleration;
            // The velocity changes during this call. Unity applies the force during the next
            // physics step, so a velocity read right after AddForce is still unchanged there.
            velocity += perStep ? force * Time.fixedDeltaTime : force;
        }
        public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.TransformDirection(force), mode);
    }

    // What a run passes to OnCollisionEnter/Stay/Exit: the other object's collider.
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    // What a run passes to OnControllerColliderHit: the controller and the collider it touched.
    public class ControllerColliderHit
    {
        public ControllerColliderHit(CharacterController controller, Collider collider) { this.controller = controller; this.collider = collider; }

        public CharacterController controller { get; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }
}
