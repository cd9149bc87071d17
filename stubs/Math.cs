// Stand-in of the Unity engine (not the engine): vectors, rotations, colours and the box ray cast the scripts call.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
        /// <summary>
        /// A zero vector gives NaN components in this stub; Unity returns zero when the magnitude
        /// is below about 1e-5.
        /// </summary>
        public Vector3 normalized { get { return this / magnitude; } }

        public float this[int i]
        {
            // Any index other than 0 or 1 reads or writes z here, whereas Unity throws
            // IndexOutOfRangeException.
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        // As in the engine, equal within 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        /// <summary>
        /// Every vector hashes to 0 in this stub; Unity hashes the components.
        /// </summary>
        public override int GetHashCode() { return 0; }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

        // Turns forward (0, 0, 1) to the direction: a turn about y, then a tilt about x.
        public static Quaternion LookRotation(Vector3 d)
        {
            float yaw = MathF.Atan2(d.x, d.z) / 2, pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / 2;
            float cy = MathF.Cos(yaw), sy = MathF.Sin(yaw), cx = MathF.Cos(pitch), sx = MathF.Sin(pitch);
            return new Quaternion { x = cy * sx, y = sy * cx, z = -sy * sx, w = cy * cx };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
    }

    /// <summary>
    /// The arguments are dropped here; Unity's Rect keeps its position and size.
    /// </summary>
    public struct Rect { public Rect(float x, float y, float width, float height) { } }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit { public Vector3 point, normal; public Transform transform; }

    public static class Physics
    {
        // The nearest hit on the boxes (position +/- localScale / 2) of active objects' Colliders, within distance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    // Each collider counts as an axis-aligned box built from the transform's
                    // position and localScale, ignoring rotation and the real collider shape,
                    // unlike Unity.
                    float o = ray.origin[i], d = ray.direction[i], half = c.transform.localScale[i] / 2;
                    float lo = c.transform.position[i] - half, hi = c.transform.position[i] + half;
                    if (d == 0)
                    {
                        if (o < lo || o > hi) exit = float.NegativeInfinity;
                        continue;
                    }
                    float near = Math.Min((lo - o) / d, (hi - o) / d), far = Math.Max((lo - o) / d, (hi - o) / d);
                    if (near > enter) { enter = near; normal = Vector3.zero; normal[i] = d > 0 ? -1 : 1; }
                    exit = Math.Min(exit, far);
                }
                if (enter >= 0 && enter <= exit && enter <= distance)
                {
                    distance = enter;
                    found = true;
                    hit = new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal, transform = c.transform };
                }
            }
            return found;
        }
    }

    public static class Mathf
    {
        public static float Round(float f) { return MathF.Round(f); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }
}
