// Stand-in for the Unity engine: vectors, rotations and colours. Unity's conventions: Y up, +Z
// forward, degrees; Euler(x, y, z) turns z about Z, then x about X, then y about Y.
using System;
using N = System.Numerics;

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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        const float Degree = (float)(Math.PI / 180);

        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        Quaternion(N.Quaternion q) : this(q.X, q.Y, q.Z, q.W)
        {
        }

        N.Quaternion numerics
        {
            get { return new N.Quaternion(x, y, z, w); }
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        // Each angle in [0, 360).
        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            float degrees = (float)(radians * 180 / Math.PI);
            return degrees < 0 ? degrees + 360 : degrees;
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        internal static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            N.Vector3 unit = N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z));
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(unit, angle * Degree));
        }

        internal static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion(N.Quaternion.Inverse(rotation.numerics));
        }

        // a * b turns by b, then by a.
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            // This stub normalises the product. Unity's operator returns the raw product without
            // normalising it.
            return new Quaternion(N.Quaternion.Normalize(a.numerics * b.numerics));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 turned = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.numerics);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
