/*
 * Keeps one shared registry of SFML textures, sounds, music and fonts, each keyed by a name the
 * caller chooses. The load methods read a file and store the result, and other code then looks
 * entries up through Instance, so an asset must be loaded under the expected name before anything
 * reads it.
 */
using SFML.Graphics;
using SFML.Audio;
using System.Collections.Generic;

public class AssetManager
{
    private static AssetManager _instance;
    public static AssetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AssetManager();
            }

            return _instance;
        }
    }

    public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
    public readonly Dictionary<string, Sound> sounds = new Dictionary<string, Sound>();
    public readonly Dictionary<string, Music> music = new Dictionary<string, Music>();
    public readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

    private AssetManager() { }

    /// <summary>
    /// Dictionary.Add throws on a name already in use, so each name can be loaded only once per
    /// dictionary.
    /// </summary>
    public void LoadTexture(string name, string fileName)
    {
        textures.Add(name, new Texture(fileName));
    }
    public void LoadSound(string name, string fileName)
    {
        sounds.Add(name, new Sound(new SoundBuffer(fileName)));
    }
    public void LoadMusic(string name, string fileName)
    {
        music.Add(name, new Music(fileName));
    }
    public void LoadFont(string name, string fileName)
    {
        fonts.Add(name, new Font(fileName));
    }
}
