// Stand-in for the Unity engine: vectors, rotations and the other value types the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public void Normalize()
        {
            float magnitude = (float)Math.Sqrt(x * x + y * y);
            if (magnitude > 1e-5f) { x /= magnitude; y /= magnitude; }
            else x = y = 0;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>
        /// Turns the direction by the angle's fraction and eases the length; a zero vector eases linearly.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float from = a.magnitude, to = b.magnitude;
            if (from < 1e-5f || to < 1e-5f) return a + (b - a) * t;
            Vector3 u = a * (1 / from), v = b * (1 / to);
            float dot = Math.Clamp(Dot(u, v), -1, 1), angle = (float)Math.Acos(dot) * t;
            Vector3 normal = v - u * dot;
            if (normal.magnitude < 1e-5f) return (u + (v - u) * t) * (from + (to - from) * t);
            normal *= 1 / normal.magnitude;
            return (u * (float)Math.Cos(angle) + normal * (float)Math.Sin(angle)) * (from + (to - from) * t);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double half = Math.PI / 360;
            float cx = (float)Math.Cos(x * half), sx = (float)Math.Sin(x * half);
            float cy = (float)Math.Cos(y * half), sy = (float)Math.Sin(y * half);
            float cz = (float)Math.Cos(z * half), sz = (float)Math.Sin(z * half);
            return new Quaternion
            {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz
            };
        }

        public static Quaternion Euler(Vector3 angles) => Euler(angles.x, angles.y, angles.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var turn = Vector3.Cross(axis, v) * 2;
            return v + turn * q.w + Vector3.Cross(axis, turn);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    /// <summary>
    /// Holds no origin or direction, unlike Unity's Ray, so nothing can be read from the rays the
    /// camera returns.
    /// </summary>
    public struct Ray { }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color magenta => new Color(1, 0, 1);

        /// <summary>
        /// Prints raw float values; Unity formats each channel with three decimals.
        /// </summary>
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }
}
