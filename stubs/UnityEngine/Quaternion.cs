// Stand-in for Unity's Quaternion (UnityEngine): rotations; Euler applies z, then x, then y.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }

        public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
        public override int GetHashCode() => HashCode.Combine(x, y, z, w);

        public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            if (axis.sqrMagnitude < 1e-12f) return identity;
            float h = angle * Mathf.Deg2Rad * 0.5f;
            Vector3 a = axis.normalized * MathF.Sin(h);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(h));
        }

        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
                if (n == 0) return Vector3.zero;
                double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
                double m10 = 2 * (qx * qy + qw * qz), m11 = 1 - 2 * (qx * qx + qz * qz), m12 = 2 * (qy * qz - qw * qx);
                double ca = Math.Sqrt(m10 * m10 + m11 * m11), ax = Math.Atan2(-m12, ca);
                // y from the matrix (near gimbal lock, x = +-90: as if z were 0), then z is what remains
                double ay = ca < 1e-5 ? Math.Atan2(-2 * (qx * qz - qw * qy), 1 - 2 * (qy * qy + qz * qz))
                                      : Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
                double sx = Math.Sin(ax / 2), cx = Math.Cos(ax / 2), sy = Math.Sin(ay / 2), cy = Math.Cos(ay / 2);
                double px = cy * sx, py = sy * cx, pz = -sy * sx, pw = cy * cx;  // Euler(ax, ay, 0)
                double az = 2 * Math.Atan2(pw * qz - pz * qw - px * qy + py * qx, pw * qw + px * qx + py * qy + pz * qz);
                return new Vector3(Wrap(ax), Wrap(ay), Wrap(az));
            }
            set => this = Euler(value);
        }

        static float Wrap(double rad)
        {
            double d = rad * (180 / Math.PI) % 360;
            if (d < 0) d += 360;
            float f = (float)d;
            return f >= 359.9995f ? 0f : f + 0f; // + 0 turns -0 into 0
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = Dot(q, q);
            return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : q;
        }

        public static float Angle(Quaternion a, Quaternion b)
        {
            float d = MathF.Min(MathF.Abs(Dot(a, b)), 1f);
            return d > 0.999999f ? 0f : MathF.Acos(d) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            // A zero forward quietly gives identity here, where Unity also logs that the look
            // rotation viewing vector is zero.
            if (forward.sqrMagnitude < 1e-12f) return identity;
            Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f)  // up along forward: turn from world up, or from world right when looking up/down
                r = Vector3.Cross(MathF.Abs(f.y) < 0.999f ? Vector3.up : Vector3.Cross(f, Vector3.right), f);
            r.Normalize();
            Vector3 u = Vector3.Cross(f, r);
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float tr = m00 + m11 + m22, s;
            if (tr > 0f) { s = MathF.Sqrt(tr + 1f) * 2f; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
            if (m00 > m11 && m00 > m22) { s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f; return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
            if (m11 > m22) { s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f; return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
            s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
        }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            float d = Dot(a, b);
            if (d < 0f) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            float ka, kb;
            if (d > 0.9995f) { ka = 1f - t; kb = t; }
            else { float th = MathF.Acos(d), sn = MathF.Sin(th); ka = MathF.Sin((1f - t) * th) / sn; kb = MathF.Sin(t * th) / sn; }
            Quaternion q = new Quaternion(ka * a.x + kb * b.x, ka * a.y + kb * b.y, ka * a.z + kb * b.z, ka * a.w + kb * b.w);
            float n = MathF.Sqrt(Dot(q, q));
            return n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : identity;
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float a = Angle(from, to);
            return a == 0f ? to : SlerpUnclamped(from, to, MathF.Min(1f, maxDegreesDelta / a));
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
    }
}
