// Stand-in for the Unity engine (UnityEngine): its value types, attributes and static services.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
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

        /// <summary>
        /// H, S and V run from 0 to 1. Each sixth of the hue circle raises or lowers one channel.
        /// </summary>
        public static Color HSVToRGB(float H, float S, float V)
        {
            float sixth = H * 6 % 6;
            int sector = (int)sixth;
            float f = sixth - sector;
            float p = V * (1 - S);
            float q = V * (1 - S * f);
            float t = V * (1 - S * (1 - f));
            switch (sector)
            {
                case 0: return new Color(V, t, p, 1);
                case 1: return new Color(q, V, p, 1);
                case 2: return new Color(p, V, t, 1);
                case 3: return new Color(p, q, V, 1);
                case 4: return new Color(t, p, V, 1);
                default: return new Color(V, p, q, 1);
            }
        }
    }

    public struct Color32
    {
        private readonly Color color;

        public Color32(byte r, byte g, byte b, byte a)
        {
            color = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static implicit operator Color(Color32 c) => c.color;
    }

    public enum KeyCode
    {
        Space
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public struct LayerMask
    {
        // The project's layers: the engine's own, then the game's from 8 on.
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ground", "Spawner" };

        public static int NameToLayer(string layerName) => System.Array.IndexOf(layers, layerName);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The maximum is excluded; equal bounds give the minimum.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02, where Unity's deltaTime is the time the last frame took.
        /// </summary>
        public static float deltaTime => Host.Step;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keyDown == key;
    }

    public static class Application
    {
        /// <summary>
        /// Only records the call in QuitCalled, where Unity's player closes the application.
        /// </summary>
        public static void Quit()
        {
            Host.QuitCalled = true;
        }
    }
}
