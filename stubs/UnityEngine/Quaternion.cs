// Plain stand-in for the Unity engine: Quaternion (only what the game calls).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        const double Deg = 180.0 / Math.PI;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>Rotation by z, then x, then y degrees (q = Ry * Rx * Rz), as in Unity.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x / Deg / 2, hy = y / Deg / 2, hz = z / Deg / 2;
            return new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy))
                * new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx))
                * new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        /// <summary>The Euler angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                double qx = x, qy = y, qz = z, qw = w;
                double m12 = 2 * (qy * qz - qw * qx);
                if (Math.Abs(m12) > 0.999999)
                {
                    // Looking straight up or down: put all the turn into y.
                    return new Vector3(Wrap(m12 < 0 ? 90 : -90), Wrap(Deg * Math.Atan2(2 * (qw * qy - qx * qz), 1 - 2 * (qy * qy + qz * qz))), 0f);
                }
                return new Vector3(Wrap(Deg * Math.Asin(-m12)),
                    Wrap(Deg * Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy))),
                    Wrap(Deg * Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz))));
            }
        }

        static float Wrap(double degrees)
        {
            float f = (float)((degrees % 360 + 360) % 360);
            return f >= 360f ? 0f : f;
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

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
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        /// <summary>Rotation turning Vector3.forward to forward with its up leaning to upwards; identity for a zero forward.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f == Vector3.zero)
            {
                return identity;
            }
            Vector3 r = Vector3.Cross(upwards, f).normalized;
            if (r == Vector3.zero)
            {
                Vector3 helper = Math.Abs(f.x) < 0.9f ? Vector3.right : Vector3.forward;
                r = (helper - f * Vector3.Dot(helper, f)).normalized;
            }
            Vector3 u = Vector3.Cross(f, r);
            // Columns r, u, f of Ry * Rx * Rz give the Euler angles; straight up or down, all the turn goes into y.
            double h = Math.Sqrt(f.x * f.x + f.z * f.z);
            bool vertical = h < 1E-06;
            return Euler((float)(Deg * Math.Atan2(-f.y, h)),
                (float)(Deg * (vertical ? Math.Atan2(-r.z, r.x) : Math.Atan2(f.x, f.z))),
                vertical ? 0f : (float)(Deg * Math.Atan2(r.y, u.y)));
        }

        /// <summary>Spherical interpolation with t clamped to [0, 1] (NaN counts as 0); exactly b when t reaches 1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            if (t >= 1f)
            {
                return b;
            }
            if (!(t > 0f))
            {
                return a;
            }
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            double sign = dot < 0 ? -1 : 1, wa = 1 - t, wb = t * sign;
            dot = Math.Abs(dot);
            if (dot < 0.9995)
            {
                double theta = Math.Acos(dot), sin = Math.Sin(theta);
                wa = Math.Sin((1 - t) * theta) / sin;
                wb = Math.Sin(t * theta) / sin * sign;
            }
            double qx = wa * a.x + wb * b.x, qy = wa * a.y + wb * b.y, qz = wa * a.z + wb * b.z, qw = wa * a.w + wb * b.w;
            double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
            return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }
    }
}
