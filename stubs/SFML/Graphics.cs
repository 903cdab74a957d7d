// A small stand-in for SFML.Net's SFML.Graphics over Debian's CSFML 2.5 (libcsfml-dev): only the
// members that AlbeMex calls. Each object wraps a CSFML handle; the transform of a Transformable is
// kept here and handed to CSFML before the object is measured or drawn.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SFML.System;

namespace SFML.Graphics
{
    static class CSFML
    {
        public const string Graphics = "libcsfml-graphics.so.2.5";
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(255, 255, 255);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);

        public Color(byte red, byte green, byte blue) : this(red, green, blue, 255) { }

        public Color(byte red, byte green, byte blue, byte alpha)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public static bool operator ==(Color left, Color right) { return left.Equals(right); }
        public static bool operator !=(Color left, Color right) { return !left.Equals(right); }
        public override bool Equals(object obj) { return obj is Color c && c.R == R && c.G == G && c.B == B && c.A == A; }
        public override int GetHashCode() { return (R << 24) | (G << 16) | (B << 8) | A; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        // True when the two rectangles share some area; touching edges or an empty rectangle don't count.
        public bool Intersects(IntRect rect)
        {
            // SFML.Net first orders each rectangle's edges with Min and Max, but this stub takes
            // Left and Top as the low edges, so a rectangle with a negative width or height never
            // intersects anything here.
            int left = Math.Max(Left, rect.Left);
            int top = Math.Max(Top, rect.Top);
            int right = Math.Min(Left + Width, rect.Left + rect.Width);
            int bottom = Math.Min(Top + Height, rect.Top + rect.Height);
            return left < right && top < bottom;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;
    }

    public enum PrimitiveType
    {
        Lines = 1
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vertex
    {
        public Vector2f Position;
        public Color Color;
        public Vector2f TexCoords;

        public Vertex(Vector2f position, Color color)
        {
            Position = position;
            Color = color;
            TexCoords = new Vector2f(0, 0);
        }
    }

    public interface Drawable
    {
        /// <summary>
        /// Drawing here takes only the window and always uses CSFML's default render states,
        /// whereas SFML.Net's Drawable.Draw receives a RenderTarget and RenderStates and combines
        /// the object's transform with them.
        /// </summary>
        void Draw(RenderWindow window);
    }

    public class Transformable
    {
        public Vector2f Position { get; set; }
        public float Rotation { get; set; }
        public Vector2f Scale { get; set; } = new Vector2f(1, 1);
        public Vector2f Origin { get; set; }
    }

    /// <summary>
    /// Texture, Font and View in this stub keep their CSFML handles for the life of the process,
    /// while SFML.Net frees them on dispose or finalization.
    /// </summary>
    public class Texture
    {
        internal readonly IntPtr Handle;

        public Texture(string filename)
        {
            Handle = sfTexture_createFromFile(filename, IntPtr.Zero);
            // Failed loads throw InvalidOperationException in this stub, as for Font, where
            // SFML.Net throws LoadingFailedException.
            if (Handle == IntPtr.Zero)
                throw new InvalidOperationException("Failed to load texture " + filename);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfTexture_createFromFile(string filename, IntPtr area);
    }

    public class Font
    {
        internal readonly IntPtr Handle;

        public Font(string filename)
        {
            Handle = sfFont_createFromFile(filename);
            if (Handle == IntPtr.Zero)
                throw new InvalidOperationException("Failed to load font " + filename);
        }

        public Font(Font copy)
        {
            Handle = sfFont_copy(copy.Handle);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfFont_createFromFile(string filename);
        [DllImport(CSFML.Graphics)] static extern IntPtr sfFont_copy(IntPtr font);
    }

    public class Sprite : Transformable, Drawable
    {
        readonly IntPtr handle = sfSprite_create();
        readonly Texture texture;

        public Sprite(Texture texture)
        {
            this.texture = texture;
            sfSprite_setTexture(handle, texture.Handle, true);
        }

        ~Sprite() { sfSprite_destroy(handle); }

        public IntRect TextureRect
        {
            get { return sfSprite_getTextureRect(handle); }
            set { sfSprite_setTextureRect(handle, value); }
        }

        public FloatRect GetGlobalBounds()
        {
            ApplyTransform();
            return sfSprite_getGlobalBounds(handle);
        }

        void Drawable.Draw(RenderWindow window)
        {
            ApplyTransform();
            RenderWindow.sfRenderWindow_drawSprite(window.Handle, handle, IntPtr.Zero);
        }

        void ApplyTransform()
        {
            sfSprite_setPosition(handle, Position);
            sfSprite_setRotation(handle, Rotation);
            sfSprite_setScale(handle, Scale);
            sfSprite_setOrigin(handle, Origin);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfSprite_create();
        [DllImport(CSFML.Graphics)] static extern void sfSprite_destroy(IntPtr sprite);
        [DllImport(CSFML.Graphics)] static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
        [DllImport(CSFML.Graphics)] static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
        [DllImport(CSFML.Graphics)] static extern IntRect sfSprite_getTextureRect(IntPtr sprite);
        [DllImport(CSFML.Graphics)] static extern FloatRect sfSprite_getGlobalBounds(IntPtr sprite);
        [DllImport(CSFML.Graphics)] static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport(CSFML.Graphics)] static extern void sfSprite_setRotation(IntPtr sprite, float angle);
        [DllImport(CSFML.Graphics)] static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport(CSFML.Graphics)] static extern void sfSprite_setOrigin(IntPtr sprite, Vector2f origin);
    }

    public class Text : Transformable, Drawable
    {
        readonly IntPtr handle = sfText_create();
        readonly Font font;
        string displayedString;

        public Text(string str, Font font, uint characterSize = 30)
        {
            this.font = font;
            sfText_setFont(handle, font.Handle);
            DisplayedString = str;
            CharacterSize = characterSize;
        }

        ~Text() { sfText_destroy(handle); }

        public string DisplayedString
        {
            get { return displayedString; }
            // The string goes to sfText_setString as a narrow C string, while SFML.Net sends
            // UTF-32 through sfText_setUnicodeString; the getter returns the cached C# string
            // instead of reading CSFML back.
            set { displayedString = value; sfText_setString(handle, value); }
        }

        public uint CharacterSize
        {
            get { return sfText_getCharacterSize(handle); }
            set { sfText_setCharacterSize(handle, value); }
        }

        public Color FillColor { set { sfText_setFillColor(handle, value); } }
        public Color OutlineColor { set { sfText_setOutlineColor(handle, value); } }
        public float OutlineThickness { set { sfText_setOutlineThickness(handle, value); } }

        public FloatRect GetGlobalBounds()
        {
            ApplyTransform();
            return sfText_getGlobalBounds(handle);
        }

        void Drawable.Draw(RenderWindow window)
        {
            ApplyTransform();
            RenderWindow.sfRenderWindow_drawText(window.Handle, handle, IntPtr.Zero);
        }

        void ApplyTransform()
        {
            sfText_setPosition(handle, Position);
            sfText_setRotation(handle, Rotation);
            sfText_setScale(handle, Scale);
            sfText_setOrigin(handle, Origin);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfText_create();
        [DllImport(CSFML.Graphics)] static extern void sfText_destroy(IntPtr text);
        [DllImport(CSFML.Graphics)] static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport(CSFML.Graphics)] static extern void sfText_setString(IntPtr text, string str);
        [DllImport(CSFML.Graphics)] static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport(CSFML.Graphics)] static extern uint sfText_getCharacterSize(IntPtr text);
        [DllImport(CSFML.Graphics)] static extern void sfText_setFillColor(IntPtr text, Color color);
        [DllImport(CSFML.Graphics)] static extern void sfText_setOutlineColor(IntPtr text, Color color);
        [DllImport(CSFML.Graphics)] static extern void sfText_setOutlineThickness(IntPtr text, float thickness);
        [DllImport(CSFML.Graphics)] static extern FloatRect sfText_getGlobalBounds(IntPtr text);
        [DllImport(CSFML.Graphics)] static extern void sfText_setPosition(IntPtr text, Vector2f position);
        [DllImport(CSFML.Graphics)] static extern void sfText_setRotation(IntPtr text, float angle);
        [DllImport(CSFML.Graphics)] static extern void sfText_setScale(IntPtr text, Vector2f scale);
        [DllImport(CSFML.Graphics)] static extern void sfText_setOrigin(IntPtr text, Vector2f origin);
    }

    public class RectangleShape : Transformable, Drawable
    {
        readonly IntPtr handle = sfRectangleShape_create();

        public RectangleShape(Vector2f size)
        {
            sfRectangleShape_setSize(handle, size);
        }

        ~RectangleShape() { sfRectangleShape_destroy(handle); }

        public Color FillColor { set { sfRectangleShape_setFillColor(handle, value); } }

        public FloatRect GetGlobalBounds()
        {
            ApplyTransform();
            return sfRectangleShape_getGlobalBounds(handle);
        }

        void Drawable.Draw(RenderWindow window)
        {
            ApplyTransform();
            RenderWindow.sfRenderWindow_drawRectangleShape(window.Handle, handle, IntPtr.Zero);
        }

        void ApplyTransform()
        {
            sfRectangleShape_setPosition(handle, Position);
            sfRectangleShape_setRotation(handle, Rotation);
            sfRectangleShape_setScale(handle, Scale);
            sfRectangleShape_setOrigin(handle, Origin);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfRectangleShape_create();
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_destroy(IntPtr shape);
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(CSFML.Graphics)] static extern FloatRect sfRectangleShape_getGlobalBounds(IntPtr shape);
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_setRotation(IntPtr shape, float angle);
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_setScale(IntPtr shape, Vector2f scale);
        [DllImport(CSFML.Graphics)] static extern void sfRectangleShape_setOrigin(IntPtr shape, Vector2f origin);
    }

    public class CircleShape : Transformable, Drawable
    {
        readonly IntPtr handle = sfCircleShape_create();

        public CircleShape(float radius)
        {
            Radius = radius;
        }

        ~CircleShape() { sfCircleShape_destroy(handle); }

        public float Radius
        {
            get { return sfCircleShape_getRadius(handle); }
            set { sfCircleShape_setRadius(handle, value); }
        }

        public Color FillColor { set { sfCircleShape_setFillColor(handle, value); } }
        public Color OutlineColor { set { sfCircleShape_setOutlineColor(handle, value); } }
        public float OutlineThickness { set { sfCircleShape_setOutlineThickness(handle, value); } }

        void Drawable.Draw(RenderWindow window)
        {
            sfCircleShape_setPosition(handle, Position);
            sfCircleShape_setRotation(handle, Rotation);
            sfCircleShape_setScale(handle, Scale);
            sfCircleShape_setOrigin(handle, Origin);
            RenderWindow.sfRenderWindow_drawCircleShape(window.Handle, handle, IntPtr.Zero);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfCircleShape_create();
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_destroy(IntPtr shape);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setRadius(IntPtr shape, float radius);
        [DllImport(CSFML.Graphics)] static extern float sfCircleShape_getRadius(IntPtr shape);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setOutlineColor(IntPtr shape, Color color);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setOutlineThickness(IntPtr shape, float thickness);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setRotation(IntPtr shape, float angle);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setScale(IntPtr shape, Vector2f scale);
        [DllImport(CSFML.Graphics)] static extern void sfCircleShape_setOrigin(IntPtr shape, Vector2f origin);
    }

    public class VertexArray : Drawable
    {
        readonly PrimitiveType type;
        readonly List<Vertex> vertices = new List<Vertex>();

        public VertexArray(PrimitiveType type)
        {
            this.type = type;
        }

        public void Append(Vertex vertex)
        {
            vertices.Add(vertex);
        }

        void Drawable.Draw(RenderWindow window)
        {
            RenderWindow.sfRenderWindow_drawPrimitives(window.Handle, vertices.ToArray(), (UIntPtr)vertices.Count, type, IntPtr.Zero);
        }
    }

    public class View
    {
        internal readonly IntPtr Handle = sfView_create();

        public View(Vector2f center, Vector2f size)
        {
            sfView_setCenter(Handle, center);
            sfView_setSize(Handle, size);
        }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfView_create();
        [DllImport(CSFML.Graphics)] static extern void sfView_setCenter(IntPtr view, Vector2f center);
        [DllImport(CSFML.Graphics)] static extern void sfView_setSize(IntPtr view, Vector2f size);
    }
}
