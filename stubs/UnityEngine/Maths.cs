// Stand-in for the Unity engine: vectors, rotations, rectangles and random numbers.
// System.Numerics does the sums.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this stub defines no == on Vector3 (Unity's allows a tiny tolerance). Equals
    /// here compares the three floats exactly.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

        internal N.Vector3 V => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        const float kEpsilon = 0.000001f;
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        N.Quaternion Q => new N.Quaternion(x, y, z, w);
        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.V), angle * Mathf.Deg2Rad));
        public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Q));
        public static float Dot(Quaternion a, Quaternion b) => N.Quaternion.Dot(a.Q, b.Q);

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return dot > 1f - kEpsilon ? 0f : MathF.Acos(dot) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            return angle == 0f ? to : From(N.Quaternion.Slerp(from.Q, to.Q, Math.Min(1f, maxDegreesDelta / angle)));
        }

        // A zero quaternion (the default value) becomes the identity.
        internal Quaternion Normalized()
        {
            float length = Q.Length();
            return length < kEpsilon ? identity : From(N.Quaternion.Normalize(Q));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Q * b.Q);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.V, q.Q));
        public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 1f - kEpsilon;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
        public override bool Equals(object other) => other is Quaternion q && this == q;
        public override int GetHashCode() => Q.GetHashCode();
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The upper bound is left out.
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        // The upper bound is included.
        public static float Range(float min, float max) => min + (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
    }
}
