// Stand-in for the Unity engine: vectors, rotations and the small maths that src/ calls.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Unlike Unity's Vector3, this one has no == or != operators and no constants such as zero or
    /// up.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(Num.Vector3 value) : this(value.X, value.Y, value.Z)
        {
        }

        internal Num.Vector3 Value => new Num.Vector3(x, y, z);
        public float magnitude => Value.Length();
        public Vector3 normalized => magnitude > 1e-5f ? new Vector3(Num.Vector3.Normalize(Value)) : new Vector3();

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.Value * b.Value);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Num.Vector3.Lerp(a.Value, b.Value, Math.Clamp(t, 0, 1)));
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Value + b.Value);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Value - b.Value);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.Value * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        private readonly Num.Quaternion m_value;

        private Quaternion(Num.Quaternion value)
        {
            m_value = value;
        }

        public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);

        /// <summary>
        /// Degrees, applied z first, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(Num.Vector3.UnitY, y) * Axis(Num.Vector3.UnitX, x) * Axis(Num.Vector3.UnitZ, z);
        }

        private static Quaternion Axis(Num.Vector3 axis, float degrees)
        {
            return new Quaternion(Num.Quaternion.CreateFromAxisAngle(axis, degrees * MathF.PI / 180));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Slerp(a.m_value, b.m_value, Math.Clamp(t, 0, 1)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.m_value * b.m_value);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(Num.Vector3.Transform(point.Value, rotation.m_value));

        /// <summary>
        /// The Euler angles of this rotation, each in 0..360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Num.Quaternion q = m_value;
                float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        private static float Degrees(float radians)
        {
            float degrees = radians * 180 / MathF.PI;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => MathF.Sin(f);
    }
}
