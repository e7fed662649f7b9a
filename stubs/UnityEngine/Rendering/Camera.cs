// Stand-in for UnityEngine.Camera, Screen, Resolution, QualitySettings, Gizmos and GeometryUtility.
// Nothing is drawn: the camera keeps its settings and converts between world and screen with a plain
// perspective or orthographic projection over its part of the screen; the screen keeps the mode set.
using System.Linq;

namespace UnityEngine
{
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2, CustomAxis = 3 }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public TransparencySortMode transparencySortMode { get; set; }

        public int pixelWidth => (int)(rect.width * Screen.width);
        public int pixelHeight => (int)(rect.height * Screen.height);
        public float aspect => pixelHeight == 0 ? 1f : pixelWidth / (float)pixelHeight;

        // Half the view's width and height at a distance in front of the camera.
        Vector2 HalfSize(float depth)
        {
            float h = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfSize(p.z);
            float nx = half.x == 0f ? 0f : p.x / half.x, ny = half.y == 0f ? 0f : p.y / half.y;
            return new Vector3(rect.x * Screen.width + (nx + 1f) * 0.5f * pixelWidth,
                rect.y * Screen.height + (ny + 1f) * 0.5f * pixelHeight, p.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float nx = (pos.x - rect.x * Screen.width) / pixelWidth * 2f - 1f;
            float ny = (pos.y - rect.y * Screen.height) / pixelHeight * 2f - 1f;
            Vector2 half = HalfSize(nearClipPlane);
            Vector3 local = new Vector3(nx * half.x, ny * half.y, nearClipPlane);
            Vector3 direction = orthographic ? Vector3.forward : local;
            return new Ray(transform.position + transform.rotation * local, transform.rotation * direction);
        }

        // The corners of the view between the near and far planes, in world space.
        internal Vector3[] FrustumCorners()
        {
            var corners = new Vector3[8];
            int i = 0;
            foreach (float depth in new[] { nearClipPlane, farClipPlane })
            {
                Vector2 half = HalfSize(depth);
                foreach (float sy in new[] { -1f, 1f })
                    foreach (float sx in new[] { -1f, 1f })
                        corners[i++] = transform.position + transform.rotation * new Vector3(sx * half.x, sy * half.y, depth);
            }
            return corners;
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        /// <summary>The monitor's mode and the modes it offers; a run may set them.</summary>
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        public static Resolution[] resolutions { get; set; } = { currentResolution };

        public static int width { get; private set; } = currentResolution.width;
        public static int height { get; private set; } = currentResolution.height;
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int vSyncCount { get; set; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near and far, each facing into the view.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3[] c = camera.FrustumCorners();
            Vector3 inside = Vector3.zero;
            foreach (Vector3 v in c) inside += v / 8f;
            int[,] faces = { { 0, 2, 4 }, { 1, 3, 5 }, { 0, 1, 4 }, { 2, 3, 6 }, { 0, 1, 2 }, { 4, 5, 6 } };
            var planes = new Plane[6];
            for (int i = 0; i < 6; i++)
            {
                Vector3 a = c[faces[i, 0]], b = c[faces[i, 1]], d = c[faces[i, 2]];
                var plane = new Plane(Vector3.Cross(b - a, d - a), a);
                if (plane.GetDistanceToPoint(inside) < 0f) { plane.normal = -plane.normal; plane.distance = -plane.distance; }
                planes[i] = plane;
            }
            return planes;
        }

        // False when the box lies wholly behind one of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 far = bounds.center + Vector3.Scale(bounds.extents, new Vector3(Mathf.Sign(p.normal.x), Mathf.Sign(p.normal.y), Mathf.Sign(p.normal.z)));
                if (p.GetDistanceToPoint(far) < 0f) return false;
            }
            return true;
        }
    }
}
