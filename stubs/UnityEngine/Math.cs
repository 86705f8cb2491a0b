// Stand-in for the Unity engine's math types (not the engine itself); the vector and quaternion
// arithmetic is System.Numerics'.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return ((Numerics.Vector3)this).Length(); } }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return Numerics.Vector3.Dot(a, b);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return (Numerics.Vector3)a + (Numerics.Vector3)b; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return (Numerics.Vector3)a - (Numerics.Vector3)b; }
        public static Vector3 operator *(Vector3 a, float d) { return (Numerics.Vector3)a * d; }
        public static implicit operator Numerics.Vector3(Vector3 v) { return new Numerics.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(Numerics.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        private Numerics.Quaternion _q;
        internal static readonly Quaternion identity = new Quaternion { _q = Numerics.Quaternion.Identity };

        // Degrees, turned about z, then x, then y, as the engine does.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = (float)Math.PI / 180;
            return new Quaternion { _q = Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            const float degrees = 180 / (float)Math.PI;
            return Euler(-(float)Math.Asin(forward.y / forward.magnitude) * degrees, (float)Math.Atan2(forward.x, forward.z) * degrees, 0);
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion { _q = Numerics.Quaternion.Lerp(a._q, b._q, Mathf.Clamp(t, 0, 1)) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return Numerics.Vector3.Transform(point, rotation._q);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        private static readonly System.Random Source = new System.Random();

        public static int Range(int min, int max) { return Source.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)Source.NextDouble() * (max - min); }
    }
}
