/*
 * Static helpers that draw outline shapes straight into a RenderWindow. MenuSelectorOutline builds
 * a frame from four filled rectangles, while DrawRectOutline and DrawCollisionRect trace four
 * one-pixel line segments and draw nothing unless drawOutlines is set, which as a static bool
 * starts false. Every shape is centred on the given position, and widths and heights are halved
 * with integer division, so odd sizes lose half a pixel.
 */
using System.Linq;

using SFML.System;
using SFML.Graphics;

public static class DrawObjects
{
    static bool drawOutlines;

    /// <summary>
    /// A Lines vertex array with two vertices forms exactly one segment; a new array is built on
    /// every call.
    /// </summary>
    static void DrawLine(Vector2f startPoint, Vector2f endPoint, Color color, RenderWindow window)
    {
        VertexArray point = new VertexArray(PrimitiveType.Lines);
        point.Append(new Vertex(startPoint, color));
        point.Append(new Vertex(endPoint, color));
        window.Draw(point);
    }
    static void DrawMenuLine(Vector2f position, Vector2f size, Color color, RenderWindow window)
    {
        RectangleShape rectangle = new RectangleShape(size);
        rectangle.FillColor = color;
        rectangle.Position = position;
        window.Draw(rectangle);
    }

    public static void MenuSelectorOutline(Vector2f position, int width, int height, int broadness, Color color, RenderWindow window)
    {
        // The bars sit outside a width-by-height box centred on position, in the order bottom,
        // right, left, top. E.g. position (100,100), width 40, height 20, broadness 2 gives a
        // bottom bar at (78,110) sized 44x2 and a top bar at (78,88) sized 42x2, with side bars 22
        // tall that close the corners.
        DrawMenuLine(new Vector2f(position.X - width / 2 - broadness, position.Y + height / 2), new Vector2f(width + broadness * 2, broadness), color, window);
        DrawMenuLine(new Vector2f(position.X + width / 2, position.Y - height / 2 - broadness), new Vector2f(broadness, height + broadness), color, window);
        DrawMenuLine(new Vector2f(position.X - width / 2 - broadness, position.Y - height / 2 - broadness), new Vector2f(broadness, height + broadness), color, window);
        DrawMenuLine(new Vector2f(position.X - width / 2 - broadness, position.Y - height / 2 - broadness), new Vector2f(width + broadness, broadness), color, window);
    }

    public static void DrawRectOutline(Vector2f position, int width, int height, Color color, RenderWindow window)
    {
        if (drawOutlines)
        {
            DrawLine(new Vector2f(position.X + -width / 2, position.Y + height / 2), new Vector2f(position.X + width / 2, position.Y + height / 2), color, window);
            DrawLine(new Vector2f(position.X + width / 2, position.Y + height / 2), new Vector2f(position.X + width / 2, position.Y + -height / 2), color, window);
            DrawLine(new Vector2f(position.X + width / 2, position.Y + -height / 2), new Vector2f(position.X + -width / 2, position.Y + -height / 2), color, window);
            DrawLine(new Vector2f(position.X + -width / 2, position.Y + -height / 2), new Vector2f(position.X + -width / 2, position.Y + height / 2), color, window);
        } 
    }
    /// <summary>
    /// Only Width and Height of collisionRect are used, so the box is centred on position whatever
    /// Left and Top hold.
    /// </summary>
    public static void DrawCollisionRect(Vector2f position, IntRect collisionRect, Color color, RenderWindow window)
    {
        if (drawOutlines)
        {
            DrawLine(new Vector2f(position.X + -collisionRect.Width / 2, position.Y + collisionRect.Height / 2), new Vector2f(position.X + collisionRect.Width / 2, position.Y + collisionRect.Height / 2), color, window);
            DrawLine(new Vector2f(position.X + collisionRect.Width / 2, position.Y + collisionRect.Height / 2), new Vector2f(position.X + collisionRect.Width / 2, position.Y + -collisionRect.Height / 2), color, window);
            DrawLine(new Vector2f(position.X + collisionRect.Width / 2, position.Y + -collisionRect.Height / 2), new Vector2f(position.X + -collisionRect.Width / 2, position.Y + -collisionRect.Height / 2), color, window);
            DrawLine(new Vector2f(position.X + -collisionRect.Width / 2, position.Y + -collisionRect.Height / 2), new Vector2f(position.X + -collisionRect.Width / 2, position.Y + collisionRect.Height / 2), color, window);
        }
    }
}
