/*
 * Tracks thirteen keys through one shared instance: the window's key events set per-key flags, and
 * game code polls them. isKeyPressed holds whether a key is held, while isKeyDown and isKeyUp mark
 * a press or release until Update clears them. Init must run before any query, because the maps
 * are null until then. The edge flags live only from the window raising an event to the next
 * Update, so they must be read between those two points.
 */
using System.Collections.Generic;
using SFML.Window;
using SFML.Graphics;

public class InputManager 
{
    /// <summary>
    /// Made on the first read of Instance; the private constructor leaves that as the only way to
    /// get one.
    /// </summary>
    private static InputManager instance;

    public static InputManager Instance
    {
        get
        {
            if (instance == null)
                instance = new InputManager();
            
            return instance;
        }
    }

    private InputManager()
    {
    }

    /// <summary>
    /// True from a tracked key's press event until its release event.
    /// </summary>
    Dictionary<Keyboard.Key, bool> isKeyPressed;
    /// <summary>
    /// True only from a press event to the next Update.
    /// </summary>
    Dictionary<Keyboard.Key, bool> isKeyDown;
    /// <summary>
    /// True only from a release event to the next Update.
    /// </summary>
    Dictionary<Keyboard.Key, bool> isKeyUp;

    public void Init(RenderWindow window)
    {
        isKeyPressed = new Dictionary<Keyboard.Key, bool>();

        isKeyDown = new Dictionary<Keyboard.Key, bool>();
        isKeyUp = new Dictionary<Keyboard.Key, bool>();

        //Keys for WASD
        isKeyPressed.Add(Keyboard.Key.W, false);
        isKeyPressed.Add(Keyboard.Key.A, false);
        isKeyPressed.Add(Keyboard.Key.S, false);
        isKeyPressed.Add(Keyboard.Key.D, false);

        //E and R
        isKeyPressed.Add(Keyboard.Key.E, false);
        isKeyPressed.Add(Keyboard.Key.R, false);

        //Space and Enter
        isKeyPressed.Add(Keyboard.Key.Space, false);
        isKeyPressed.Add(Keyboard.Key.Enter, false);

        //Arrows
        isKeyPressed.Add(Keyboard.Key.Left, false);
        isKeyPressed.Add(Keyboard.Key.Right, false);
        isKeyPressed.Add(Keyboard.Key.Up, false);
        isKeyPressed.Add(Keyboard.Key.Down, false);

        //Escape
        isKeyPressed.Add(Keyboard.Key.Escape, false);

        //Keys for WASD
        isKeyDown.Add(Keyboard.Key.W, false);
        isKeyDown.Add(Keyboard.Key.A, false);
        isKeyDown.Add(Keyboard.Key.S, false);
        isKeyDown.Add(Keyboard.Key.D, false);

        //E and R
        isKeyDown.Add(Keyboard.Key.E, false);
        isKeyDown.Add(Keyboard.Key.R, false);

        //Space and Enter
        isKeyDown.Add(Keyboard.Key.Space, false);
        isKeyDown.Add(Keyboard.Key.Enter, false);

        //Arrows
        isKeyDown.Add(Keyboard.Key.Left, false);
        isKeyDown.Add(Keyboard.Key.Right, false);
        isKeyDown.Add(Keyboard.Key.Up, false);
        isKeyDown.Add(Keyboard.Key.Down, false);

        //Escape
        isKeyDown.Add(Keyboard.Key.Escape, false);


        //Keys for WASD
        isKeyUp.Add(Keyboard.Key.W, false);
        isKeyUp.Add(Keyboard.Key.A, false);
        isKeyUp.Add(Keyboard.Key.S, false);
        isKeyUp.Add(Keyboard.Key.D, false);

        //E and R
        isKeyUp.Add(Keyboard.Key.E, false);
        isKeyUp.Add(Keyboard.Key.R, false);

        //Space and Enter
        isKeyUp.Add(Keyboard.Key.Space, false);
        isKeyUp.Add(Keyboard.Key.Enter, false);

        //Arrows
        isKeyUp.Add(Keyboard.Key.Left, false);
        isKeyUp.Add(Keyboard.Key.Right, false);
        isKeyUp.Add(Keyboard.Key.Up, false);
        isKeyUp.Add(Keyboard.Key.Down, false);

        //Escape
        isKeyUp.Add(Keyboard.Key.Escape, false);

        window.KeyPressed += OnKeyDown;
        window.KeyReleased += OnKeyUp;
        // With repeat off, holding a key raises KeyPressed once, so GetKeyDown is true for one
        // frame rather than again on each repeat.
        window.SetKeyRepeatEnabled(false);
    }

    /// <summary>
    /// Both edge maps share one key set, so walking isKeyDown gives the keys for both; isKeyPressed
    /// is untouched, so held keys stay held.
    /// </summary>
    public void Update()
    {
        foreach (var key in isKeyDown)
        {
            isKeyDown[key.Key] = false;
            isKeyUp[key.Key] = false;
        }
    }

    public bool GetKeyPressed(Keyboard.Key key)
    {
        // Keys outside the tracked set give false instead of throwing.
        if (isKeyPressed.ContainsKey(key) && isKeyPressed[key])
            return true;

        return false;
    }

    public bool GetKeyDown(Keyboard.Key key)
    {
        if (isKeyDown.ContainsKey(key) && isKeyDown[key])
            return true;

        return false;
    }
    public bool GetKeyUp(Keyboard.Key key)
    {
        if (isKeyUp.ContainsKey(key) && isKeyUp[key])
            return true;

        return false;
    }

    /// <summary>
    /// Untracked keys match nothing and are ignored. For W, a press sets held and down; the next
    /// Update clears down, while held stays true until release.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        foreach (var key in isKeyDown)
        {
            if (e.Code == key.Key)
            {
                isKeyPressed[key.Key] = true;
                isKeyDown[key.Key] = true;
            }
        }
    }
    /// <summary>
    /// A release clears held and sets the up flag until the next Update.
    /// </summary>
    private void OnKeyUp(object sender, KeyEventArgs e)
    {
        foreach (var key in isKeyUp)
        {
            if (e.Code == key.Key)
            {
                isKeyPressed[key.Key] = false;
                isKeyUp[key.Key] = true;
            }
        }
    }

}
