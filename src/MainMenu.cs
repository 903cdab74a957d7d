/*
 * Runs a menu with three screens (main, level select, controls) by changing which objects sit in
 * four shared lists that Draw walks every frame. Initialize must run before Update or Draw: it
 * reads the unlock flags and highscores from text files, loads assets, builds every button, text
 * and sprite once, and fills the lists for the main screen. Update calls MenuActions, which moves
 * the selector index through _buttonList or, on confirm, swaps screens or sets the quit and
 * play-level flags. Outside code polls those flags through GetLevel and GetQuitGameScene and
 * clears them with the setters. UpdateHighscore rebuilds everything by calling Initialize again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

//main menu 
class MainMenu
{
    //fields
    private RenderWindow _renderWindow;
    /// <summary>
    /// Sprites drawn first, behind everything else. The main screen holds background and logo, the
    /// controls screen holds background and key images, and the level-select screen keeps the main
    /// screen's two.
    /// </summary>
    private List<Sprite> _spriteList;

    /// <summary>
    /// Buttons of the current screen, in navigation order. The selector field indexes this list, so
    /// its contents and order decide what Up/Down reach and what confirm triggers.
    /// </summary>
    private List<Button> _buttonList;
    /// <summary>
    /// Highscore labels, filled only on the level-select screen and emptied by SetMainMenu.
    /// </summary>
    private List<Text> _highscoreList;
    /// <summary>
    /// Control descriptions, filled only on the controls screen and emptied by SetMainMenu.
    /// </summary>
    private List<Text> _controlList;

    //buttons
    Button startGameButton;
    Button controlsButton;
    Button quitGameButton;

    //level selection
    Button level01Button;
    Text level01Highscore;
    Button level02Button;
    Text level02Highscore;
    Button level03Button;
    Text level03Highscore;

    //forwards and backwards button
    Button backButton;

    //texts
    Text madeByText;
    Text fhCredit;

    //variables
    List<string> _highscoreData;
    Color backgroundColor;
    Color textColor;
    Color controlColor;
    Sprite logo; //logo size 1536x512
    Sprite menuBackground; //background size 600x900

    //controls
    Sprite wasdArrows;
    Sprite eEnter;
    Sprite spaceBomb;
    Sprite rButton;

    //window size
    int windowSizeX;
    int windowSizeY;

    //selector to change selected button
    int selector;

    //button size
    int buttonWidth;
    int buttonHeight;
    int firstButtonHeightPos;
    int buttonDistance;
    int levelSelectionDistance;

    //check if buttons were pressed
    bool quitGameScene;
    /// <summary>
    /// Set by MenuActions when a level is confirmed and read by outside code through GetLevel.
    /// Nothing here clears them except SetLevel and a fresh Initialize.
    /// </summary>
    bool playLevel01;
    bool playLevel02;
    bool playLevel03;

    //character size
    uint characterSize;

    //font
    Font font;
    Text movementControls;
    Text spaceControls;
    Text selectControls;
    Text skipControls;
    Text restartControls;
    Sound menuSelect;
    Sound buttonPress;

    //music
    Music menuTheme;

    //color for locked levels
    Color grayedOut;
    /// <summary>
    /// Same value as backgroundColor, so a locked level button differs from an unlocked one only in
    /// its text color. Draw depends on that color to choose the selector outline.
    /// </summary>
    Color grayBackground;
    Color grayTextColor;
    
    //level unlock
    List<bool> _levelUnlockedList;

    /// <summary>
    /// Stores the window only. Nothing is built until Initialize runs, and Update or Draw before
    /// that would touch null lists.
    /// </summary>
    public MainMenu(RenderWindow renderWindow)
    {
        _renderWindow = renderWindow;
    }

    //inits variables of mainmenu class
    public void Initialize()
    {
        //inits
        _buttonList = new List<Button>();
        // Lists are made again on every Initialize, so a rebuild through UpdateHighscore also
        // returns the menu to the main screen.
        _highscoreList = new List<Text>();
        _spriteList = new List<Sprite>();
        _controlList = new List<Text>();

        //window size values
        buttonWidth = 230; 
        buttonHeight = 80; 
        firstButtonHeightPos = 60;
        buttonDistance = 10;
        levelSelectionDistance = 50;

        //inits
        windowSizeX = 600;
        windowSizeY = 900;
        // Resetting to 0 keeps the index inside the freshly built three-button list.
        selector = 0;

        //colors
        backgroundColor = new Color(0, 0, 0, 200); //black
        textColor = new Color(255, 50, 50); //dark red
        grayTextColor = new Color(210, 200, 200);
        controlColor = new Color(255, 77, 71); //bright red
        characterSize = 40; // common value in main menu
        grayedOut = new Color(171, 171, 171);
        grayBackground = new Color(0, 0, 0, 200);

        //assets fonts, sounds, music
        font = AssetManager.Instance.fonts["Font"];
        menuSelect = AssetManager.Instance.sounds["MenuSelect"];
        buttonPress = AssetManager.Instance.sounds["ButtonPress"];

        //scenes bool
        quitGameScene = false;
        playLevel01 = false;
        playLevel02 = false;
        playLevel03 = false;

        // One bool per line of the file. Only the exact text "True" counts as unlocked, and any
        // other line counts as locked. Indexes 1 and 2 are read below, so the file needs at least
        // three lines. Index 0 is never read, and Level 01 is always playable.
        _levelUnlockedList = new List<bool>();
        using (StreamReader reader = new StreamReader("assets/unlockedLevels.txt"))
        {
            string str;
            while ((str = reader.ReadLine()) != null)
            {
                if(str == "True")
                {
                    _levelUnlockedList.Add(true);
                }
                else
                {
                    _levelUnlockedList.Add(false);
                }      
            }
        }

        // Each line is the score for one level in order. Indexes 0 to 2 are read below, so fewer
        // than three lines makes the list indexing throw.
        _highscoreData = new List<string>();
        using (StreamReader reader = new StreamReader("assets/highscore.txt"))
        {
            string str;
            while ((str = reader.ReadLine()) != null)
            {
                _highscoreData.Add(str);
            }
        }

        menuBackground = new Sprite(AssetManager.Instance.textures["MainMenuV2"]);
        // A centred origin with position (0,0) puts the background's middle at (0,0). Every other
        // position here is an offset from that point.
        menuBackground.Origin = new Vector2f(menuBackground.TextureRect.Width / 2, menuBackground.TextureRect.Height / 2);
        menuBackground.Position = new Vector2f(0, 0);
        _spriteList.Add(menuBackground);

        logo = new Sprite(AssetManager.Instance.textures["Logo"]);
        logo.Scale = new Vector2f(0.25f, 0.25f);
        logo.Origin = new Vector2f(logo.TextureRect.Width / 2, logo.TextureRect.Height / 2);
        // 900 / 5 = 180 in integer math, so the logo's centre sits 180 units above the middle.
        logo.Position = new Vector2f(0, -windowSizeY/5);
        _spriteList.Add(logo);

        //buttons
        startGameButton = new Button("New Game", new Vector2f(0, firstButtonHeightPos), new Vector2f(buttonWidth, buttonHeight),
            backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(startGameButton);

        // Each button is placed one button height plus a gap below the previous one: 60 + 80 + 10
        // = 150 for Controls, then 240 for Quit Game.
        controlsButton = new Button("Controls", new Vector2f(0,startGameButton.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
            backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(controlsButton);

        quitGameButton = new Button("Quit Game", new Vector2f(0, controlsButton.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
           backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(quitGameButton);

        //level selection buttons
        level01Button = new Button("Level 01", new Vector2f(0, levelSelectionDistance), new Vector2f(buttonWidth, buttonHeight),
            backgroundColor, textColor, characterSize, font, _renderWindow);
        // Highscores use half the menu size (40 / 2 = 20) and sit 20 * 1.5 = 30 units above their
        // button's centre. For Level 01 at Y = 50 that gives Y = 20.
        level01Highscore = new Text("Highscore: " + _highscoreData[0], font, characterSize / 2);
        level01Highscore.Origin = new Vector2f(level01Highscore.GetGlobalBounds().Width / 2, level01Highscore.GetGlobalBounds().Height / 2);
        level01Highscore.Position = new Vector2f(level01Button.Position.X, level01Button.Position.Y - (level01Highscore.CharacterSize * 1.5f));
        // The label takes 70% of the button's text color, truncated to bytes: (255, 50, 50) gives
        // (178, 35, 35). A locked button's gray 171 gives 119.
        level01Highscore.FillColor = new Color((byte)(level01Button.TextColor.R * 0.7f), (byte)(level01Button.TextColor.G * 0.7f), (byte)(level01Button.TextColor.B * 0.7f));

        // A locked level still gets a button at the same place, only grayed, so the level-select
        // list keeps four entries either way. Level 02 sits at 50 + 80 + 10 = 140.
        if (_levelUnlockedList[1] == true)
        {
            level02Button = new Button("Level 02", new Vector2f(0, level01Button.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
           backgroundColor, textColor, characterSize, font, _renderWindow);
        }
        else
        {
            level02Button = new Button("Level 02", new Vector2f(0, level01Button.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
           grayBackground, grayedOut, characterSize, font, _renderWindow);
        }

        // Built after the lock check because its color comes from whichever button variant was
        // chosen.
        level02Highscore = new Text("Highscore: " + _highscoreData[1], font, characterSize / 2);
        level02Highscore.Origin = new Vector2f(level02Highscore.GetGlobalBounds().Width / 2, level02Highscore.GetGlobalBounds().Height / 2);
        level02Highscore.Position = new Vector2f(level02Button.Position.X, level02Button.Position.Y - (level02Highscore.CharacterSize * 1.5f));
        level02Highscore.FillColor = new Color((byte)(level02Button.TextColor.R * 0.7f), (byte)(level02Button.TextColor.G * 0.7f), (byte)(level02Button.TextColor.B * 0.7f));

        if (_levelUnlockedList[2] == true)
        {
            // Level 03 sits at 140 + 90 = 230.
            level03Button = new Button("Level 03", new Vector2f(0, level02Button.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
           backgroundColor, textColor, characterSize, font, _renderWindow);
        }
        else
        {
            level03Button = new Button("Level 03", new Vector2f(0, level02Button.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
           grayBackground, grayedOut, characterSize, font, _renderWindow);
        }

        level03Highscore = new Text("Highscore: " + _highscoreData[2], font, characterSize / 2);
        level03Highscore.Origin = new Vector2f(level03Highscore.GetGlobalBounds().Width / 2, level03Highscore.GetGlobalBounds().Height / 2);
        level03Highscore.Position = new Vector2f(level03Button.Position.X, level03Button.Position.Y - (level03Highscore.CharacterSize * 1.5f));
        level03Highscore.FillColor = new Color((byte)(level03Button.TextColor.R * 0.7f), (byte)(level03Button.TextColor.G * 0.7f), (byte)(level03Button.TextColor.B * 0.7f));

        // Back sits at 230 + 90 = 320. The same Back button serves both the level-select and
        // controls screens.
        backButton = new Button("Back", new Vector2f(0, level03Button.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight),
            backgroundColor, textColor, characterSize, font, _renderWindow);

        //controls text
        movementControls = new Text("Move Maro / Navigate Menu", font, (uint)(characterSize * 0.8));
        movementControls.Origin = new Vector2f(movementControls.GetGlobalBounds().Width / 2, movementControls.GetGlobalBounds().Height / 2);
        movementControls.Position = new Vector2f(0, -325);
        movementControls.FillColor = controlColor;
        movementControls.OutlineColor = Color.Black;
        movementControls.OutlineThickness = 2;

        selectControls = new Text("Select Option / Continue Dialogue", font, (uint)(characterSize * 0.8));
        selectControls.Origin = new Vector2f(selectControls.GetGlobalBounds().Width / 2, selectControls.GetGlobalBounds().Height / 2);
        selectControls.Position = new Vector2f(0, -175);
        selectControls.FillColor = controlColor;
        selectControls.OutlineColor = Color.Black;
        selectControls.OutlineThickness = 2;

        spaceControls = new Text("Use Bomb (clear projectiles)", font, (uint)(characterSize * 0.8));
        spaceControls.Origin = new Vector2f(spaceControls.GetGlobalBounds().Width / 2, spaceControls.GetGlobalBounds().Height / 2);
        spaceControls.Position = new Vector2f(0, -25);
        spaceControls.FillColor = controlColor;
        spaceControls.OutlineColor = Color.Black;
        spaceControls.OutlineThickness = 2;

        skipControls = new Text("Skip Cutscene", font, (uint)(characterSize * 0.8));
        skipControls.Origin = new Vector2f(skipControls.GetGlobalBounds().Width / 2, skipControls.GetGlobalBounds().Height / 2);
        skipControls.Position = new Vector2f(0, 25);
        skipControls.FillColor = controlColor;
        skipControls.OutlineColor = Color.Black;
        skipControls.OutlineThickness = 2;

        restartControls = new Text("Restart Level", font, (uint)(characterSize * 0.8));
        restartControls.Origin = new Vector2f(restartControls.GetGlobalBounds().Width / 2, restartControls.GetGlobalBounds().Height / 2);
        restartControls.Position = new Vector2f(0, 150);
        restartControls.FillColor = controlColor;
        restartControls.OutlineColor = Color.Black;
        restartControls.OutlineThickness = 2;

        //controls images
        wasdArrows = new Sprite(AssetManager.Instance.textures["WASD"]);
        wasdArrows.Origin = new Vector2f(wasdArrows.TextureRect.Width / 2, wasdArrows.TextureRect.Height / 2);
        // Each key image is centred 30 units above its label. With movementControls at -325, the
        // WASD image sits at -355.
        wasdArrows.Position = new Vector2f(0, movementControls.Position.Y - 30);

        eEnter = new Sprite(AssetManager.Instance.textures["E"]);
        eEnter.Origin = new Vector2f(eEnter.TextureRect.Width / 2, eEnter.TextureRect.Height / 2);
        eEnter.Position = new Vector2f(0, selectControls.Position.Y - 30);

        spaceBomb = new Sprite(AssetManager.Instance.textures["Space"]);
        spaceBomb.Origin = new Vector2f(spaceBomb.TextureRect.Width / 2, spaceBomb.TextureRect.Height / 2);
        spaceBomb.Position = new Vector2f(0, spaceControls.Position.Y - 30);

        rButton = new Sprite(AssetManager.Instance.textures["R"]);
        rButton.Origin = new Vector2f(rButton.TextureRect.Width / 2, rButton.TextureRect.Height / 2);
        rButton.Position = new Vector2f(0, restartControls.Position.Y - 30);

        //music 
        menuTheme = AssetManager.Instance.music["MainMenuTheme"];

        //credit texts
        madeByText = new Text("Maro's Mayhem is a game created by Jordan Miller.", font, (uint)(characterSize * 0.5));
        // Anchored from the bottom-left corner of the 600x900 area: (-300 + 5, 450 - 45) = (-295,
        // 405). The origin stays at the top-left, unlike the centred items.
        madeByText.Position = new Vector2f(-windowSizeX/2 + 5, windowSizeY / 2 - 45);
        madeByText.OutlineColor = Color.Black;
        madeByText.OutlineThickness = 2;

        fhCredit = new Text("Developed for the MMP1 at the FH-Salzburg.", font, (uint)(characterSize * 0.5));
        // Placed 20 units lower, one line of the 20 size credit text (40 * 0.5).
        fhCredit.Position = madeByText.Position + new Vector2f(0, 20);
        fhCredit.OutlineColor = Color.Black;
        fhCredit.OutlineThickness = 2;
    }

    // updates the main menu
    public void Update(float deltaTime)
    {
        // deltaTime is not used. The menu reacts only to key presses.
        MenuActions();
    }

    // draws buttons and texts
    public void Draw(RenderWindow window)
    {
        //draw menu
        for (int i = 0; i < _spriteList.Count; i++)
        {
            // Draw order is sprites, buttons, highscores, control texts, selector, credits, so
            // later items appear on top.
            window.Draw(_spriteList[i]);
        }

        //draw all buttons in list
        for (int i = 0; i < _buttonList.Count; i++)
        {
            _buttonList[i].Draw(window);
        }

        //draw all highscore texts in list
        for (int i = 0; i < _highscoreList.Count; i++)
        {
            window.Draw(_highscoreList[i]);
        }

        //draw all control texts in list
        for (int i = 0; i < _controlList.Count; i++)
        {
            window.Draw(_controlList[i]);
        }

        //draw selector
        if (_buttonList[selector].TextColor == grayedOut)
        {
            // The outline is sized from the selected button's rectangle bounds, with thickness 3.
            DrawObjects.MenuSelectorOutline(_buttonList[selector].Position, (int)_buttonList[selector].ButtonRect.GetGlobalBounds().Width, (int)_buttonList[selector].ButtonRect.GetGlobalBounds().Height, 3, grayTextColor, window);
        }
        else
        {
            DrawObjects.MenuSelectorOutline(_buttonList[selector].Position, (int)_buttonList[selector].ButtonRect.GetGlobalBounds().Width, (int)_buttonList[selector].ButtonRect.GetGlobalBounds().Height, 3, textColor, window);
        }

        //draw credits
        window.Draw(madeByText);
        window.Draw(fhCredit);
    }

    //updates highscore
    public void UpdateHighscore()
    {
        // The same read as in Initialize. Initialize reads the file again right after.
        _highscoreData = new List<string>();
        using (StreamReader reader = new StreamReader("assets/highscore.txt"))
        {
            string str;
            while ((str = reader.ReadLine()) != null)
            {
                _highscoreData.Add(str);
            }
        }
        // Rebuilding all objects is what puts the new scores into the highscore labels. As a side
        // effect it clears every flag, resets the selector and shows the main screen.
        Initialize();
    }

    //checks menu inputs to scroll and select
    private void MenuActions()
    {
        //menu change
        if (InputManager.Instance.GetKeyDown(Keyboard.Key.W) || InputManager.Instance.GetKeyDown(Keyboard.Key.Up))
        {
            // The else-if chain handles at most one action per frame. Up wins over Down if both
            // are pressed.
            menuSelect.Play();
            Selector(-1);
        }
        else if (InputManager.Instance.GetKeyDown(Keyboard.Key.S) || InputManager.Instance.GetKeyDown(Keyboard.Key.Down))
        {
            menuSelect.Play();
            Selector(1);
        }
        else if (InputManager.Instance.GetKeyDown(Keyboard.Key.Enter) || InputManager.Instance.GetKeyDown(Keyboard.Key.E) || InputManager.Instance.GetKeyDown(Keyboard.Key.D) || InputManager.Instance.GetKeyDown(Keyboard.Key.Right))
        {
            buttonPress.Play();
            // switch to level selection menu
            if (_buttonList[selector].TextString == "New Game")
            {
                SetLevelSelectMenu();
            }
            //switch to controls menu
            else if (_buttonList[selector].TextString == "Controls")
            {
                SetControlsMenu();
            }
            
            // quit game
            else if (_buttonList[selector].TextString == "Quit Game") 
            {
                quitGameScene = true;
            }

            //set level
            else if (_buttonList[selector].TextString == "Level 01")
            {
                playLevel01 = true;
            }
            else if (_buttonList[selector].TextString == "Level 02")
            {
                // Confirming a locked level plays the press sound but sets no flag.
                if (_levelUnlockedList[1])
                {
                    playLevel02 = true;
                }
            }
            else if (_buttonList[selector].TextString == "Level 03")
            {
                if (_levelUnlockedList[2])
                {
                    playLevel03 = true;
                }
            }

            // back button
            else if (_buttonList[selector].TextString == "Back") 
            {
                SetMainMenu();
            }
        }

        // back from levelselect
        else if (InputManager.Instance.GetKeyDown(Keyboard.Key.Left) || InputManager.Instance.GetKeyDown(Keyboard.Key.A))
        {
            // The Back button is in the list only on the level-select and controls screens, so
            // Left/A does nothing on the main screen.
            if (_buttonList.Contains(backButton))
            {
                buttonPress.Play();
                SetMainMenu();
            }
        }

        //updates key detect in mainmenu
        InputManager.Instance.Update();
    }

    //change index of _buttonList to select buttons
    private void Selector(int change)
    {
        // Wraps in both directions. With four buttons, Up from index 0 gives -1 and then 3. Down
        // from 3 gives 4 and then 0. A step of more than one beyond the ends still lands on 0 or
        // the last index, not a true modulo.
        selector += change;

        if (selector >= _buttonList.Count)
        {
            selector = 0; 
        }
        else if (selector < 0)
        {
            selector = _buttonList.Count - 1; 
        }
    }
    
    //changes text on buttons to level selection
    private void SetLevelSelectMenu()
    {
        // The selector is reset before the list changes, so it never points past the new, possibly
        // shorter list.
        selector = 0; 
        _buttonList.Clear();
        _buttonList.Add(level01Button);
        _buttonList.Add(level02Button);
        _buttonList.Add(level03Button);
        // Back goes last, so from Level 01, Up wraps straight to Back.
        _buttonList.Add(backButton);

        // Added without clearing. This relies on SetMainMenu, the only way out of this screen,
        // clearing the list each time.
        _highscoreList.Add(level01Highscore);
        _highscoreList.Add(level02Highscore);
        _highscoreList.Add(level03Highscore);
    }

    //changes text on buttons to controls
    private void SetControlsMenu()
    {
        selector = 0; 
        // Unlike level select, the logo is dropped here so the key images take its place.
        _spriteList.Clear();
        _spriteList.Add(menuBackground);
        _spriteList.Add(wasdArrows);
        _spriteList.Add(eEnter);
        _spriteList.Add(spaceBomb);
        _spriteList.Add(rButton);


        _buttonList.Clear();
        // Back is the only button, so Up/Down keep the selector at 0.
        _buttonList.Add(backButton); 

        // Added in this order; their drawn positions come from Initialize, not from the list
        // order.
        _controlList.Add(movementControls);
        _controlList.Add(spaceControls);
        _controlList.Add(selectControls);
        _controlList.Add(skipControls);
        _controlList.Add(restartControls);
    }

    //changes text on buttons back to main menu
    private void SetMainMenu()
    {
        selector = 0; 
        // Empties every per-screen list before restoring the main screen's contents, so leaving
        // either sub-screen removes its extras.
        _controlList.Clear();
        _spriteList.Clear();

        _spriteList.Add(menuBackground);
        _spriteList.Add(logo);

        _highscoreList.Clear();
        _buttonList.Clear();
        // Same order as Initialize builds them, so the main screen looks and navigates the same
        // after returning.
        _buttonList.Add(startGameButton);
        _buttonList.Add(controlsButton);
        _buttonList.Add(quitGameButton);
    }

    //returns main menu theme for use i scene Manager
    public Music GetMenuTheme()
    {
        return menuTheme;
    }

    //returns bools if button level was pressed
    public bool GetLevel(int level)
    {
        // Any number other than 2 or 3, including 0 or negatives, reads the Level 01 flag.
        switch (level)
        {
            case 1: return playLevel01;
            case 2: return playLevel02;
            case 3: return playLevel03;
            default: return playLevel01; 
        }
    }

    //sets the bools if level was pressed
    public void SetLevel(int level, bool value)
    {
        // Any number other than 2 or 3 writes the Level 01 flag.
        switch (level)
        {
            case 1: playLevel01 = value;  break;
            case 2: playLevel02 = value; break;
            case 3: playLevel03 = value; break;
            default: playLevel01 = value;  break;
        }
    }

    //returns bool if quit button was pressed
    public bool GetQuitGameScene()
    {
        // Becomes true only when Quit Game is confirmed. Stays true until SetQuitGameScene or
        // Initialize clears it.
        return quitGameScene;
    }

    //sets bool if game should be stopped
    public void SetQuitGameScene(bool value)
    {
        quitGameScene = value;
    }
}
