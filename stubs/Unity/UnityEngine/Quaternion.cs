// Stand-in for the Unity engine: Quaternion, a rotation.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        internal Quaternion Inverse { get { return new Quaternion(-x, -y, -z, w); } }

        // Unity's order: rotate about z, then x, then y.
        internal static Quaternion Euler(Vector3 euler)
        {
            return Axis(new Vector3(0, 1, 0), euler.y) * Axis(new Vector3(1, 0, 0), euler.x) * Axis(new Vector3(0, 0, 1), euler.z);
        }

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            double h = degrees * Math.PI / 360;
            float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        internal Vector3 EulerAngles
        {
            get
            {
                double sx = 2 * (w * x - y * z);
                double ex = Math.Abs(sx) >= 1 ? Math.PI / 2 * Math.Sign(sx) : Math.Asin(sx);
                double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        static float Deg(double rad) { double d = rad * 180 / Math.PI % 360; return (float)(d < 0 ? d + 360 : d); }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            float m = fromDirection.Magnitude * toDirection.Magnitude;
            if (m < 1e-6f) return identity;
            Vector3 c = Vector3.Cross(fromDirection, toDirection);
            float d = Vector3.Dot(fromDirection, toDirection);
            if (d / m < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(new Vector3(1, 0, 0), fromDirection);
                if (axis.Magnitude < 1e-6f) axis = Vector3.Cross(new Vector3(0, 1, 0), fromDirection);
                axis = (1 / axis.Magnitude) * axis;
                return new Quaternion(axis.x, axis.y, axis.z, 0);
            }
            var q = new Quaternion(c.x, c.y, c.z, m + d);
            float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }
}
