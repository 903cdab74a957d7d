// A small stand-in for SFML.Net's SFML.Audio over Debian's CSFML 2.5 (libcsfml-dev): only the
// members that AlbeMex calls. With ALSOFT_DRIVERS=null, OpenAL plays into no device.
using System;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    static class CSFML
    {
        public const string Audio = "libcsfml-audio.so.2.5";
    }

    public enum SoundStatus
    {
        Stopped,
        Paused,
        Playing
    }

    public class SoundBuffer
    {
        internal readonly IntPtr Handle;

        public SoundBuffer(string filename)
        {
            Handle = sfSoundBuffer_createFromFile(filename);
            // A file that fails to load throws InvalidOperationException in this stub, where
            // SFML.Net's SoundBuffer throws its LoadingFailedException.
            if (Handle == IntPtr.Zero)
                throw new InvalidOperationException("Failed to load sound " + filename);
        }

        [DllImport(CSFML.Audio)] static extern IntPtr sfSoundBuffer_createFromFile(string filename);
    }

    /// <summary>
    /// This stub never releases the CSFML sound, buffer or music handles, while SFML.Net frees them
    /// when its objects are disposed or finalized.
    /// </summary>
    public class Sound
    {
        readonly IntPtr handle;
        readonly SoundBuffer buffer;

        public Sound(SoundBuffer buffer)
        {
            this.buffer = buffer;
            handle = sfSound_create();
            sfSound_setBuffer(handle, buffer.Handle);
        }

        public Sound(Sound copy)
        {
            buffer = copy.buffer;
            handle = sfSound_copy(copy.handle);
        }

        public float Pitch
        {
            get { return sfSound_getPitch(handle); }
            set { sfSound_setPitch(handle, value); }
        }

        public float Volume
        {
            get { return sfSound_getVolume(handle); }
            set { sfSound_setVolume(handle, value); }
        }

        public SoundStatus Status { get { return sfSound_getStatus(handle); } }

        public void Play() { sfSound_play(handle); }
        public void Stop() { sfSound_stop(handle); }

        [DllImport(CSFML.Audio)] static extern IntPtr sfSound_create();
        [DllImport(CSFML.Audio)] static extern IntPtr sfSound_copy(IntPtr sound);
        [DllImport(CSFML.Audio)] static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
        [DllImport(CSFML.Audio)] static extern void sfSound_play(IntPtr sound);
        [DllImport(CSFML.Audio)] static extern void sfSound_stop(IntPtr sound);
        [DllImport(CSFML.Audio)] static extern SoundStatus sfSound_getStatus(IntPtr sound);
        [DllImport(CSFML.Audio)] static extern void sfSound_setPitch(IntPtr sound, float pitch);
        [DllImport(CSFML.Audio)] static extern float sfSound_getPitch(IntPtr sound);
        [DllImport(CSFML.Audio)] static extern void sfSound_setVolume(IntPtr sound, float volume);
        [DllImport(CSFML.Audio)] static extern float sfSound_getVolume(IntPtr sound);
    }

    public class Music
    {
        readonly IntPtr handle;

        public Music(string filename)
        {
            handle = sfMusic_createFromFile(filename);
            if (handle == IntPtr.Zero)
                throw new InvalidOperationException("Failed to load music " + filename);
        }

        public bool Loop
        {
            get { return sfMusic_getLoop(handle); }
            set { sfMusic_setLoop(handle, value); }
        }

        public void Play() { sfMusic_play(handle); }
        public void Stop() { sfMusic_stop(handle); }

        [DllImport(CSFML.Audio)] static extern IntPtr sfMusic_createFromFile(string filename);
        [DllImport(CSFML.Audio)] static extern void sfMusic_setLoop(IntPtr music, bool loop);
        [DllImport(CSFML.Audio)] static extern bool sfMusic_getLoop(IntPtr music);
        [DllImport(CSFML.Audio)] static extern void sfMusic_play(IntPtr music);
        [DllImport(CSFML.Audio)] static extern void sfMusic_stop(IntPtr music);
    }
}
