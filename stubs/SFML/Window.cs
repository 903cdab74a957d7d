// A small stand-in for SFML.Net's SFML.Window over Debian's CSFML 2.5 (libcsfml-dev): only the
// members that AlbeMex calls. Keyboard.Key and the event layout use CSFML's numbers.
using System;
using System.Runtime.InteropServices;

namespace SFML.Window
{
    public static class Keyboard
    {
        public enum Key
        {
            A = 0,
            D = 3,
            E = 4,
            R = 17,
            S = 18,
            W = 22,
            Escape = 36,
            Space = 57,
            Enter = 58,
            Left = 71,
            Right = 72,
            Up = 73,
            Down = 74
        }
    }

    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code;

        public KeyEventArgs(Keyboard.Key code)
        {
            Code = code;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }
    }

    [Flags]
    public enum Styles
    {
        Close = 4
    }

    // CSFML's sfEvent: a union of 24 bytes whose first field is the type; key events hold the code next.
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    struct Event
    {
        [FieldOffset(0)] public int Type;
        [FieldOffset(4)] public Keyboard.Key Code;

        public const int Closed = 0;
        public const int KeyPressed = 5;
        public const int KeyReleased = 6;
    }

    public abstract class Window
    {
        public event EventHandler Closed;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;

        public abstract void SetKeyRepeatEnabled(bool enabled);

        internal abstract bool PollEvent(out Event e);

        // Hands every waiting event of the window to its handlers.
        public void DispatchEvents()
        {
            while (PollEvent(out Event e))
            {
                if (e.Type == Event.Closed)
                    Closed?.Invoke(this, EventArgs.Empty);
                else if (e.Type == Event.KeyPressed)
                    KeyPressed?.Invoke(this, new KeyEventArgs(e.Code));
                else if (e.Type == Event.KeyReleased)
                    KeyReleased?.Invoke(this, new KeyEventArgs(e.Code));
            }
        }
    }
}
