// A small stand-in for SFML.Net's SFML.Graphics.RenderWindow over Debian's CSFML 2.5
// (libcsfml-dev): a real window that AlbeMex draws into, with only the members that it calls.
using System;
using System.Runtime.InteropServices;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    /// <summary>
    /// SFML.Net's RenderWindow is disposable and destroys its native window when disposed; this
    /// stub has no Dispose or finalizer, so Close only shuts the window and its native object stays
    /// alive.
    /// </summary>
    public class RenderWindow : SFML.Window.Window
    {
        internal readonly IntPtr Handle;

        public RenderWindow(VideoMode mode, string title, Styles style)
        {
            Handle = sfRenderWindow_create(mode, title, (uint)style, IntPtr.Zero);
            if (Handle == IntPtr.Zero)
                throw new InvalidOperationException("Failed to open a window");
        }

        public bool IsOpen { get { return sfRenderWindow_isOpen(Handle); } }

        public Vector2u Size { get { return sfRenderWindow_getSize(Handle); } }

        public void Close() { sfRenderWindow_close(Handle); }
        public void Clear() { sfRenderWindow_clear(Handle, Color.Black); }
        public void Display() { sfRenderWindow_display(Handle); }
        public void SetView(View view) { sfRenderWindow_setView(Handle, view.Handle); }
        public void Draw(Drawable drawable) { drawable.Draw(this); }

        public override void SetKeyRepeatEnabled(bool enabled) { sfRenderWindow_setKeyRepeatEnabled(Handle, enabled); }

        internal override bool PollEvent(out Event e) { return sfRenderWindow_pollEvent(Handle, out e); }

        [DllImport(CSFML.Graphics)] static extern IntPtr sfRenderWindow_create(VideoMode mode, string title, uint style, IntPtr settings);
        [DllImport(CSFML.Graphics)] static extern bool sfRenderWindow_isOpen(IntPtr window);
        [DllImport(CSFML.Graphics)] static extern Vector2u sfRenderWindow_getSize(IntPtr window);
        [DllImport(CSFML.Graphics)] static extern void sfRenderWindow_close(IntPtr window);
        [DllImport(CSFML.Graphics)] static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport(CSFML.Graphics)] static extern void sfRenderWindow_display(IntPtr window);
        [DllImport(CSFML.Graphics)] static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
        [DllImport(CSFML.Graphics)] static extern void sfRenderWindow_setKeyRepeatEnabled(IntPtr window, bool enabled);
        [DllImport(CSFML.Graphics)] static extern bool sfRenderWindow_pollEvent(IntPtr window, out Event e);
        [DllImport(CSFML.Graphics)] internal static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
        [DllImport(CSFML.Graphics)] internal static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, IntPtr states);
        [DllImport(CSFML.Graphics)] internal static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, IntPtr states);
        [DllImport(CSFML.Graphics)] internal static extern void sfRenderWindow_drawCircleShape(IntPtr window, IntPtr shape, IntPtr states);
        [DllImport(CSFML.Graphics)] internal static extern void sfRenderWindow_drawPrimitives(IntPtr window, Vertex[] vertices, UIntPtr vertexCount, PrimitiveType type, IntPtr states);
    }
}
