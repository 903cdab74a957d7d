/*
 * Builds and runs the overlay shown while play is paused. Initialize must run after construction:
 * it loads assets from AssetManager and lays out four stacked buttons and two texts around the
 * origin. Each Update reads the keyboard once. A key either moves a wrapping selector, sets one of
 * three flags (resume, restart, to menu) or closes the window. The owner polls these flags through
 * the getters and clears them through the setters. Draw paints the background, the buttons, the
 * texts and then an outline around the selected button.
 */
using SFML.Graphics;
using SFML.Window;
using SFML.System;
using System.Collections.Generic;
using SFML.Audio;

class PauseMenu
{
    private RenderWindow _renderWindow;
    private List<Sprite> _spriteList;
    private List<Button> _buttonList;
    private List<Text> _textList;

    private Font font;
    /// <summary>
    /// Index into _buttonList of the highlighted button; Selector keeps it between 0 and Count - 1.
    /// </summary>
    private int selector;

    private int buttonWidth;
    private int buttonHeight;
    private int firstButtonHeightPos;
    private int buttonDistance;

    private uint characterSize;

    private int currentScore;

    private Color backgroundColor;
    private Color textColor;

    private Button resumeButton;
    private Button restartButton;
    private Button toMainMenuButton;
    private Button quitGameButton;

    private Sprite pauseMenuBackground;

    private Text scoreDisplay;
    private Text pausedText;


    private Sound menuSelect;
    private Sound buttonPress;

    /// <summary>
    /// Set only by PauseMenuActions and cleared only by Initialize and the setters, so the owner
    /// must reset a flag after acting on it or the action fires again.
    /// </summary>
    private bool resumeGame;
    private bool restartLevel;
    private bool toMenu;


    /// <summary>
    /// Only stores the window; the lists are created in Initialize, so Update and Draw before
    /// Initialize would hit null lists.
    /// </summary>
    public PauseMenu(RenderWindow renderWindow)
    {
        _renderWindow = renderWindow;
    }
    public void Initialize()
    {
        _buttonList = new List<Button>();
        _spriteList = new List<Sprite>();
        _textList = new List<Text>();

        selector = 0;

        buttonWidth = 230;
        buttonHeight = 80;
        // Each later button is placed buttonHeight + buttonDistance = 90 below the previous one's
        // Position.Y, so starting at -65 the rows are meant to be -65, 25, 115 and 205.
        firstButtonHeightPos = -65;
        buttonDistance = 10;

        characterSize = 40;

        currentScore = 0;

        // Alpha 180 keeps the button backgrounds partly see-through.
        backgroundColor = new Color(0, 0, 0, 180);
        textColor = new Color(255, 50, 50, 255);

        font = AssetManager.Instance.fonts["Font"];
        menuSelect = AssetManager.Instance.sounds["MenuSelect"];
        buttonPress = AssetManager.Instance.sounds["ButtonPress"];

        resumeGame = false;
        restartLevel = false;
        toMenu = false;

        pauseMenuBackground = new Sprite(AssetManager.Instance.textures["MainMenuBG"]);
        // The origin sits at the texture centre, so Position (0, 0) centres the background on the
        // same origin the buttons are laid out around.
        pauseMenuBackground.Origin = new Vector2f(pauseMenuBackground.TextureRect.Width / 2, pauseMenuBackground.TextureRect.Height / 2);
        pauseMenuBackground.Position = new Vector2f(0, 0);
        _spriteList.Add(pauseMenuBackground);

        resumeButton = new Button("Resume", new Vector2f(0, firstButtonHeightPos), new Vector2f(buttonWidth, buttonHeight), backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(resumeButton);

        restartButton = new Button("Restart", new Vector2f(0, resumeButton.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight), backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(restartButton);

        toMainMenuButton = new Button("To Menu", new Vector2f(0, restartButton.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight), backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(toMainMenuButton);

        quitGameButton = new Button("Quit Game", new Vector2f(0, toMainMenuButton.Position.Y + buttonHeight + buttonDistance), new Vector2f(buttonWidth, buttonHeight), backgroundColor, textColor, characterSize, font, _renderWindow);
        _buttonList.Add(quitGameButton);

        // Size is 40 * 0.8 = 32.
        scoreDisplay = new Text("Current Score: " + currentScore.ToString(), font, (uint)(characterSize * 0.8));
        // The origin is taken from the bounds of the current string, which centres the text on its
        // Position.
        scoreDisplay.Origin = new Vector2f(scoreDisplay.GetGlobalBounds().Width / 2, scoreDisplay.GetGlobalBounds().Height / 2);
        // With the resume row at -65 this is -65 - 80 * 1.2 = -161.
        scoreDisplay.Position = new Vector2f(0, resumeButton.Position.Y - buttonHeight * 1.2f);

        scoreDisplay.OutlineColor = Color.Black;
        scoreDisplay.OutlineThickness = 3;
        _textList.Add(scoreDisplay);

        // 40 * 2 = 80-point title.
        pausedText = new Text("PAUSED", font, characterSize * 2);
        pausedText.Origin = new Vector2f(pausedText.GetGlobalBounds().Width / 2, pausedText.GetGlobalBounds().Height / 2);
        // Stacked another 96 above the score: -161 - 96 = -257.
        pausedText.Position = new Vector2f(0, scoreDisplay.Position.Y - buttonHeight * 1.2f);

        pausedText.FillColor = textColor;
        pausedText.OutlineColor = Color.Black;
        pausedText.OutlineThickness = 6;
        _textList.Add(pausedText);
    }

    public void Update(float deltaTime)
    {
        // deltaTime is unused; the menu acts only on key presses.
        PauseMenuActions();
    }

    public void Draw(RenderWindow window)
    {
        foreach (Sprite sprite in _spriteList)
        {
            window.Draw(sprite);
        }
        foreach(Button button in _buttonList)
        {
            button.Draw(window);
        }
        foreach (Text text in _textList)
        {
            window.Draw(text);
        }

        // Drawn last so the outline sits on top of the selected button; it uses that button's
        // current bounds.
        DrawObjects.MenuSelectorOutline(_buttonList[selector].Position, (int)_buttonList[selector].ButtonRect.GetGlobalBounds().Width,
                                        (int)_buttonList[selector].ButtonRect.GetGlobalBounds().Height, 3, textColor, window);
    }


    /// <summary>
    /// The else-if chain handles at most one action per frame, with this priority: up, down,
    /// confirm, Escape. Confirming Resume, Restart or To Menu also returns the selector to 0, so
    /// the menu reopens on Resume.
    /// </summary>
    private void PauseMenuActions()
    {
        if (InputManager.Instance.GetKeyDown(Keyboard.Key.W) || InputManager.Instance.GetKeyDown(Keyboard.Key.Up))
        {
            menuSelect.Play();
            Selector(-1);
        }
        else if (InputManager.Instance.GetKeyDown(Keyboard.Key.S) || InputManager.Instance.GetKeyDown(Keyboard.Key.Down))
        {
            menuSelect.Play();
            Selector(1);
        }
        else if (InputManager.Instance.GetKeyDown(Keyboard.Key.Enter) || InputManager.Instance.GetKeyDown(Keyboard.Key.E) ||
         InputManager.Instance.GetKeyDown(Keyboard.Key.D) || InputManager.Instance.GetKeyDown(Keyboard.Key.Right))
        {
            buttonPress.Play();

            // Buttons are identified by their label text, so these strings must match the labels
            // given in Initialize exactly.
            if (_buttonList[selector].TextString == "Resume")
            {
                resumeGame = true;
                selector = 0;
            }
            else if (_buttonList[selector].TextString == "Restart")
            {
                restartLevel = true;
                selector = 0;
            }
            else if (_buttonList[selector].TextString == "To Menu")
            {
                toMenu = true;
                selector = 0;
            }
            else if (_buttonList[selector].TextString == "Quit Game")
            {
                _renderWindow.Close();
            }
        }

        else if (InputManager.Instance.GetKeyDown(Keyboard.Key.Escape))
        {
            // Escape works the same as confirming Resume.
            resumeGame = true;
            selector = 0;
        }

        // Called after every GetKeyDown check, so all of this frame's queries see the input state
        // from before this update.
        InputManager.Instance.Update();
    }

    /// <summary>
    /// Wraps at both ends: with four buttons, 0 - 1 gives 3 and 3 + 1 gives 0. A change larger than
    /// one lands on an end rather than wrapping modulo the count.
    /// </summary>
    private void Selector(int change)
    {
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

    /// <summary>
    /// Requires Initialize first. The origin is recomputed because the text width changes with the
    /// number of digits, for example "Current Score: 0" against "Current Score: 12345".
    /// </summary>
    public void UpdateCurrentScore(int score)
    {
        currentScore = score;
        scoreDisplay.DisplayedString = "Current Score: " + currentScore.ToString();

        scoreDisplay.Origin = new Vector2f(scoreDisplay.GetGlobalBounds().Width / 2, scoreDisplay.GetGlobalBounds().Height / 2);
        scoreDisplay.Position = new Vector2f(0, resumeButton.Position.Y - buttonHeight * 1.2f);
    }

    /// <summary>
    /// The owner reads these flags each frame and uses the setters to clear them once handled.
    /// </summary>
    public bool GetResumeGame() { return resumeGame; }
    public void SetResumeGame(bool value) { this.resumeGame = value; }
    public bool GetRestartLevel() { return restartLevel; }
    public void SetRestartLevel(bool value) { restartLevel = value; }
    public bool GetToMenu() { return toMenu; }
    public void SetToMenu(bool value) { toMenu = value; }
}
