// Stand-in for the Unity engine: value types, immediate-mode GUI, gizmos and the Android bridge (see Engine.cs).
using System;
using System.Collections.Generic;
using System.Globalization;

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

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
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

        public static Color green
        {
            get { return new Color(0, 1, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    // GUI here finds a button by its text, so nothing reads a rect's position.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    /// <summary>Keeps what the frame drew for the host to read; a button answers true in the frame
    /// in which the host clicked it, by setting clicked to its text.</summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static string clicked;
        public static Color backgroundColor;
        public static Color contentColor;

        public static void Box(Rect position, string text)
        {
            drawn.Add("Box " + text);
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("Button " + text);
            return text == clicked;
        }
    }

    /// <summary>Keeps what the frame drew, with the colour it was drawn in.</summary>
    public static class Gizmos
    {
        public static readonly List<string> drawn = new List<string>();
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} sphere {1} {2}", color, center, radius));
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            drawn.Add(color + " line " + from + " " + to);
        }
    }

    /// <summary>The Android activity and its SDKs (device, sign-in, billing) are not rebuilt: each
    /// call prints its method and arguments, and nothing answers by itself.</summary>
    public class AndroidJavaObject
    {
        private readonly string javaName;

        internal AndroidJavaObject(string javaName)
        {
            this.javaName = javaName;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android " + javaName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }
    }
}
