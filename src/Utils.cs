/*
 * Vector helpers: the angle in radians from v1 toward v2, radian-to-degree conversion, and
 * normalization to unit length.
 */
using System;
using SFML.System;

static class Utils
{
    public static float AngleBetween(Vector2f v1, Vector2f v2)
    {
        return MathF.Atan2(v2.Y - v1.Y, v2.X - v1.X);
    }

    public static float ToDegrees(this float val)
    {
        return 180f / MathF.PI * val;
    }

    public static Vector2f Normalize(this Vector2f source)
    {
        float length = MathF.Sqrt(source.X * source.X + source.Y * source.Y);
        // A zero vector is returned unchanged, which avoids dividing by zero.
        if (length != 0)
            return new Vector2f(source.X / length, source.Y / length);
        return source;
    }
}
