// Stand-in for UnityEngine.Plane: a plane by its normal and its distance from the origin, as
// GeometryUtility gives a camera's view.
namespace UnityEngine
{
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }

        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
    }
}
