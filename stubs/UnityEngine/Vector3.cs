// A stand-in for the Unity engine: the vector maths the scripts use.
using System;

namespace UnityEngine
{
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

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public float magnitude => MathF.Sqrt(Dot(this, this));

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // Approximate, as in Unity: vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        // Turns a toward b by the fraction t of the angle between them while the length moves
        // from a's to b's.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float lengthA = a.magnitude;
            float lengthB = b.magnitude;
            Vector3 from = a / lengthA;
            Vector3 to = b / lengthB;
            float cos = Math.Clamp(Dot(from, to), -1f, 1f);
            // The part of b's direction at a right angle to a's, the way the turn goes.
            Vector3 side = to - from * cos;
            float sideLength = side.magnitude;
            float angle = MathF.Acos(cos) * t;
            Vector3 direction = sideLength < 1e-6f ? from : from * MathF.Cos(angle) + side / sideLength * MathF.Sin(angle);
            return direction * (lengthA + (lengthB - lengthA) * t);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }
}
