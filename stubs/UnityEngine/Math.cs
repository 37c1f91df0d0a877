// Stands in for the Unity engine: the vector, rotation, colour and maths types the scripts use.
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>The point a fraction t of the way from a to b, t held to 0..1.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        /// <summary>Steps from current toward target by at most maxDistanceDelta, landing on it when that close.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            float distance = Length(way);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + Scaled(way, maxDistanceDelta / distance);
        }

        /// <summary>The vector shortened to maxLength when it is longer.</summary>
        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
        {
            float length = Length(vector);
            return length > maxLength ? Scaled(vector, maxLength / length) : vector;
        }

        static float Length(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        static Vector3 Scaled(Vector3 v, float factor) => new Vector3(v.x * factor, v.y * factor, v.z * factor);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public static Color red => new Color { r = 1 };
        public static Color green => new Color { g = 1 };
        public static Color magenta => new Color { r = 1, b = 1 };
    }

    public static class Mathf
    {
        public static float Cos(float f) => (float)Math.Cos(f);
    }
}
