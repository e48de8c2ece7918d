// A stand-in for the Unity engine, not the engine: its value types, time and screen, with only the
// members that the project calls.
namespace UnityEngine
{
    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    /// <summary>
    /// A 3D vector.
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>
        /// Interpolates from a to b, with t clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    /// <summary>
    /// A rotation, stored and not applied.
    /// </summary>
    public struct Quaternion
    {
        public float w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    /// <summary>
    /// An RGBA colour.
    /// </summary>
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
    }

    /// <summary>
    /// A rectangle's size.
    /// </summary>
    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Float helpers.
    /// </summary>
    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }
    }

    /// <summary>
    /// The frame's time, set by Host.RunFrame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The screen's size in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width { get; private set; }

        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// Where a text sits in its rect.
    /// </summary>
    public enum TextAnchor
    {
        MiddleCenter
    }

    /// <summary>
    /// A text's style.
    /// </summary>
    public enum FontStyle
    {
        Normal
    }
}
