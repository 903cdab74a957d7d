// A small stand-in for SFML.Net's SFML.System over Debian's CSFML 2.5 (libcsfml-dev): only the
// members that AlbeMex calls, laid out as CSFML's sfVector2f and sfVector2u.
using System.Runtime.InteropServices;

namespace SFML.System
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2f operator +(Vector2f v1, Vector2f v2) { return new Vector2f(v1.X + v2.X, v1.Y + v2.Y); }
        public static Vector2f operator -(Vector2f v1, Vector2f v2) { return new Vector2f(v1.X - v2.X, v1.Y - v2.Y); }
        public static Vector2f operator *(Vector2f v, float x) { return new Vector2f(v.X * x, v.Y * x); }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2u
    {
        public uint X;
        public uint Y;
    }
}
