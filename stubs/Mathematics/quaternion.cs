// Stand-in for Unity.Mathematics' quaternion: its identity and its conversion to UnityEngine.Quaternion.
#pragma warning disable CS8981 // the package's own lower-case name
namespace Unity.Mathematics
{
    public struct quaternion
    {
        /// <summary>
        /// The components are private here, while the package's quaternion exposes them as a public
        /// float4 named value.
        /// </summary>
        readonly float x, y, z, w;

        public quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static readonly quaternion identity = new quaternion(0f, 0f, 0f, 1f);

        public static implicit operator UnityEngine.Quaternion(quaternion q) => new UnityEngine.Quaternion(q.x, q.y, q.z, q.w);
    }
}
