using SFML.Graphics;
using SFML.System;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

//HUD Class responsible mainly for the display of score, highscore, game animations and overlay graphics
class HUD : GameObject
{
    //Information about the score is stored in the class along with the displayed score via Font object
    private GameState _gameState;
    private List<Sprite> _tutorialSprites;
    private Sprite spaceBar, pointyArrow;
    private Font font;
    private Text highscore;
    private Text score;
    private Player _player;
    private List<string> _highscoreData;
    private uint _characterSize;
    private int _currentlySelectedHighscore;
    private List<Text> _textList;

    //Stopwatch utility for timing various events and animations
    private Stopwatch sw;
    private Stopwatch tutorialTimer;

    //Values from highscore document stored in class and Window size is also saved in class. PlayerHealthPercent is used to display the player health bar.
    //_playerBombs is a list that displays the amount of bombs a player has left.
    private string readHighscore;
    private int windowSizeX;
    private int windowSizeY;
    private int currentScore;
    private float playerHealthPercent;
    private List<Sprite> _playerBombs;

    //Variables used for boss alarm animation utilizing rectangle and color fade
    private bool alarmDone;
    private RectangleShape redRect;
    private Color redRectColor;
    private bool fadeColor;
    private int fadeCounter;
    private int fadeInterval;
    private int alarmCounter;

    //Information about unlocked levels saved in a list
    private List<bool> _levelUnlockedList;

    //Values used in the animation of the tutorial pointer arrow
    private float animationTime;
    private float animationSpeed;
    private int animationPosX;
    private int animationFrame;

    //Constructor sets GameState that will be used for showing the highscore of a given gameState level (GameLevel)
    public HUD(GameState gameState)
    {
        _gameState = gameState;
    }
    //HUD Initialize is called at the start of the game and after every level to take all needed values from functions which need to be called in the ctor
    public override void Initialize()
    {
        font = AssetManager.Instance.fonts["Font"];
        currentScore = 0;
        windowSizeX = 600;
        windowSizeY = 900;
        playerHealthPercent = 100;
        _characterSize = 25;
        fadeColor = true;
        fadeCounter = 0;
        fadeInterval = 15;
        alarmCounter = 0;
        // The alarm starts switched off; SetAlarmDone(false) starts it, fading from transparent.
        alarmDone = true;
        animationSpeed = 3f;
        animationPosX = 0;
        tutorialTimer = new Stopwatch();
        tutorialTimer.Start();
        _levelUnlockedList = new List<bool>();
        _tutorialSprites = new List<Sprite>();
        sw = new Stopwatch();
        _textList = new List<Text>();
        _highscoreData = new List<string>();
        _playerBombs = new List<Sprite>();
        //Player bomb count graphics
        Sprite bomb2 = new Sprite(AssetManager.Instance.textures["Bomb"]);
        bomb2.TextureRect = new IntRect(0, 0, bomb2.TextureRect.Width, bomb2.TextureRect.Height);
        bomb2.Origin = new Vector2f(bomb2.TextureRect.Width / 2, bomb2.TextureRect.Height / 2);
        // With 600 x 900 the right bomb sits at (270, 395) and the left one 55 px further left.
        bomb2.Position = new Vector2f(windowSizeX / 2 - 30, windowSizeY / 2 - 55);

        Sprite bomb1 = new Sprite(AssetManager.Instance.textures["Bomb"]);
        bomb1.TextureRect = new IntRect(0, 0, bomb1.TextureRect.Width, bomb1.TextureRect.Height);
        bomb1.Origin = new Vector2f(bomb1.TextureRect.Width / 2, bomb1.TextureRect.Height / 2);
        bomb1.Position = bomb2.Position + new Vector2f(-55, 0);

        _playerBombs.Add(bomb1);
        _playerBombs.Add(bomb2);
        //Red alarm rectangle display while started to be invisible
        redRectColor = new Color(255, 0, 0, 0);
        redRect = new RectangleShape(new Vector2f(windowSizeX, windowSizeY));
        // Coordinates are centred on the view, so (-300, -450) is the top-left corner of a 600 x
        // 900 window.
        redRect.Position = new Vector2f(-windowSizeX / 2, -windowSizeY / 2);
        redRect.FillColor = redRectColor;
        //Highscore information read from file
        _currentlySelectedHighscore = (int)_gameState;
        using (StreamReader sr = new StreamReader("assets/highscore.txt"))
        {
            String line;
            while ((line = sr.ReadLine()) != null)
            {
                _highscoreData.Add(line);
            }
        }
        //Creation of highscore display
        readHighscore = _highscoreData[_currentlySelectedHighscore];
        HighscoreDisplay();
        _textList.Add(highscore);
        //Creation of score display
        ScoreDisplay();
        _textList.Add(score);
        //Spacebar sprite creation for tutorial
        spaceBar = new Sprite(AssetManager.Instance.textures["SpacebarIsolated"]);
        spaceBar.Scale = new Vector2f(0.8f, 0.8f);
        spaceBar.TextureRect = new IntRect(0, 0, spaceBar.TextureRect.Width, spaceBar.TextureRect.Height);
        spaceBar.Origin = new Vector2f(spaceBar.TextureRect.Width / 2, spaceBar.TextureRect.Height / 2);
        // The spacebar hint is anchored to the right-hand bomb, which is index 1.
        spaceBar.Position = _playerBombs[1].Position + new Vector2f(-28, -50);
        _tutorialSprites.Add(spaceBar);
        //Tutorial arrow sprite that serves as direction pointer for the player to input a space bomb
        pointyArrow = new Sprite(AssetManager.Instance.textures["PointyArrow"]);
        // The arrow texture is a strip of three frames side by side; only the first third is shown
        // at first.
        pointyArrow.TextureRect = new IntRect(0, 0, pointyArrow.TextureRect.Width / 3, pointyArrow.TextureRect.Height);
        pointyArrow.Origin = new Vector2f(pointyArrow.TextureRect.Width / 2, pointyArrow.TextureRect.Height / 2);
        pointyArrow.Position = spaceBar.Position + new Vector2f(0, -35);
        _tutorialSprites.Add(pointyArrow);
    }
    //Update function in HUD called in GameRoot update followed by boss alarm logic and tutorial display arrow animation logic
    public override void Update(float deltaTime)
    {
        // InitializePlayerInformation must run before the first Update, or _player is null here.
        playerHealthPercent = _player.GetPlayerHealth();
        if (!alarmDone)
            BossAlarmFade();
        AnimateArrow(deltaTime);
        EndTutorial();
    }
    //Draw function called in GameRoot Draw
    public override void Draw(RenderWindow window)
    {
        //Score/Highscore Display
        foreach (Text text in _textList)
        {
            window.Draw(text);
            // The banner is removed from the list being iterated, so the loop must break at once;
            // continuing would make foreach throw for a modified collection.
            if (text.DisplayedString == "LEVEL UP" && sw.ElapsedMilliseconds > 2000)
            {
                sw.Reset();
                _textList.Remove(text);
                break;
            }
        }
        //Player Bombs Display
        foreach (Sprite sprite in _playerBombs)
        {
            window.Draw(sprite);
        }
        //Tutorial Object display
        foreach (Sprite sprites in _tutorialSprites)
        {
            window.Draw(sprites);
        }
        //Player Health Display
        DrawPlayerHealthBar(window);
        //Boss Alarm Display functionality decided based on boolean called on by player class
        if (!alarmDone)
        {
            window.Draw(redRect);
        }
    }
    //Function called on by GameRoot on an enemy hit to add score for enemy type called in GameRoot
    public void AddScore(int score)
    {
        currentScore += score;
        UpdateScore();
    }
    //Function called on by player dying or by GameRoot on an player escape style win to update and write new highscore if has been surpassed
    public void WriteHighscore()
    {
        NextLevelUnlock();
        // Each stored line must parse as an int, or int.Parse throws before anything is written.
        if (currentScore > int.Parse(_highscoreData[_currentlySelectedHighscore]))
        {
            //New highscore is first written to list and then to file
            using (StreamWriter sw = new StreamWriter("assets/highscore.txt"))
            {
                _highscoreData[_currentlySelectedHighscore] = currentScore.ToString();
                foreach (string data in _highscoreData)
                {
                    sw.WriteLine(data);
                }
            }
            //List is cleared and new highscore is then read to list to be displayed with the function below
            _highscoreData = new List<string>();
            using (StreamReader sr = new StreamReader("assets/highscore.txt"))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    _highscoreData.Add(line);
                }
            }
            readHighscore = _highscoreData[_currentlySelectedHighscore];
            UpdateHighscore();
        }
        UpdateScore();
    }
    //Function called on score update called in two other functions
    private void UpdateScore()
    {
        // Text objects are rebuilt rather than edited, so the old instance is removed first to
        // avoid drawing two score lines.
        _textList.Remove(score);
        ScoreDisplay();
        _textList.Add(score);
    }
    //Function called on highscore update called in two other functions
    private void UpdateHighscore()
    {
        _textList.Remove(highscore);
        HighscoreDisplay();
        _textList.Add(highscore);
    }
    //Player information is passed into the function to save the second player reference from player class to HUD to display player health
    public void InitializePlayerInformation(Player player)
    {
        _player = player;
    }
    //Draw player health function called on draw
    private void DrawPlayerHealthBar(RenderWindow window)
    {
        RectangleShape HealthBarBackdrop = new RectangleShape(new Vector2f(windowSizeX, 30));
        HealthBarBackdrop.Position = new Vector2f(-windowSizeX / 2, windowSizeY / 2 - 30);
        HealthBarBackdrop.FillColor = Color.Black;
        window.Draw(HealthBarBackdrop);
        // The width scales with health: at 40 percent the bar is 600 * 0.4 = 240 px wide.
        RectangleShape HealthBarActual = new RectangleShape(new Vector2f(windowSizeX * (playerHealthPercent / 100), 30));
        HealthBarActual.Position = HealthBarBackdrop.Position;
        HealthBarActual.FillColor = new Color(255, 50, 50);
        window.Draw(HealthBarActual);
    }
    //Function to return local value of current score in HUD used for saving to highscore list on game completion
    public int GetScore()
    {
        return currentScore;
    }
    //Function to return local value of highscore in HUD used for saving to highscore list on game completion
    public int GetHighscore()
    {
        return int.Parse(readHighscore);
    }
    //Function to play level up effect called in GameRoot for destruction of boss
    public void PlayLevelUpAnimation()
    {
        // The same stopwatch drives the banner timeout in Draw and is reset when the banner is
        // removed.
        sw.Start();
        // CharacterSize is overwritten to 50 right after, so the constructor size has no effect.
        Text levelUp = new Text("LEVEL UP", font, _characterSize * 3);
        levelUp.CharacterSize = 50;
        // The origin is set after the size change so that it centres the text at the view origin.
        levelUp.Origin = new Vector2f(levelUp.GetGlobalBounds().Width / 2, levelUp.GetGlobalBounds().Height / 2);
        levelUp.Position = new Vector2f(0, 0);
        levelUp.FillColor = new Color(255, 215, 0);
        levelUp.OutlineColor = Color.Black;
        levelUp.OutlineThickness = 3;
        _textList.Add(levelUp);
    }
    //Function called at each level start to properly display score and highscore for a given level as each has a different GameState enum value
    public void SetCurrentLevel(GameState gameState)
    {
        _gameState = gameState;
        // Rebuilds all state, including score, sprites and the file read, for the new level.
        Initialize();
    }
    //Score display creation with text font and placement below the highscore
    private void ScoreDisplay()
    {
        score = new Text("Score: " + currentScore, font, _characterSize);
        // Score is placed relative to highscore, so HighscoreDisplay must run first; with 900 px
        // height the offset is 22.5 px.
        score.Position = highscore.Position + new Vector2f(0, windowSizeY * 0.025f);
        score.FillColor = Color.White;
        score.OutlineColor = Color.Black;
        score.OutlineThickness = 3;
    }
    //Highscore creation with text font and placement in top-left
    private void HighscoreDisplay()
    {
        highscore = new Text("Highscore: " + readHighscore, font, _characterSize);
        highscore.Position = new Vector2f(-windowSizeX / 2 + 5, -windowSizeY / 2 - 5);
        highscore.FillColor = new Color(225, 50, 50);
        highscore.OutlineColor = Color.Black;
        highscore.OutlineThickness = 3;
    }
    //Fade boss alarm function called in update to do the fade of alarm color and also count to three for the boss alarm to fade 3 times
    private void BossAlarmFade()
    {
        // The colour assigned here is the one from the previous frame, so the drawn alpha lags the
        // stepped value by one frame.
        redRect.FillColor = redRectColor;
        // Alpha changes by only 1 every fadeInterval frames, so with an interval of 15 a sweep
        // from 128 down to 0 takes about 1920 frames.
        if (redRectColor.A > 0 && fadeColor && fadeCounter % fadeInterval == 0)
        {
            redRectColor.A -= 1;
        }
        else if (redRectColor.A <= 128 && !fadeColor && fadeCounter % fadeInterval == 0)
        {
            redRectColor.A += 1;
        }
        else if (redRectColor.A == 0 && fadeColor)
        {
            fadeColor = false;
            fadeCounter = 0;
            // alarmCounter rises once per fade-in peak, so the alarm ends on the fade-out that
            // follows the third peak.
            if (alarmCounter == 3)
            {
                alarmDone = true;
            }
        }
        else if (redRectColor.A == 128 && !fadeColor)
        {
            fadeColor = true;
            fadeCounter = 0;
            alarmCounter += 1;
        }
        fadeCounter++;
    }
    //Next level unlock function called in WriteHighscore which saves all unlocked levels to unlockedLevels.txt file
    private void NextLevelUnlock()
    {
        _levelUnlockedList.Clear();
        using (StreamReader sr = new StreamReader("assets/unlockedLevels.txt"))
        {
            String line;
            while ((line = sr.ReadLine()) != null)
            {
                if (line == "True")
                {
                    _levelUnlockedList.Add(true);
                }
                else
                {
                    _levelUnlockedList.Add(false);
                }
            }
        }
        // Marks the entry after the current level as unlocked; the file must already hold at least
        // (int)_gameState + 2 lines, otherwise the indexer throws and nothing is rewritten.
        _levelUnlockedList[(int)_gameState + 1] = true;
        using (StreamWriter sw = new StreamWriter("assets/unlockedLevels.txt"))
        {
            foreach (bool unlocked in _levelUnlockedList)
            {
                sw.WriteLine(unlocked);
            }
        }
    }
    //Update function of HUD used on update to animate the tutorial pointing arrow
    private void AnimateArrow(float deltaTime)
    {
        animationTime += deltaTime * animationSpeed;
        // animationTime grows without reset; the modulo cycles frames 0, 1, 2, each shown for 1/3
        // s at a speed of 3.
        animationFrame = (int)animationTime % 3;
        // The width here is one frame, a third of the texture, as set in Initialize, so the offset
        // steps 0, w, 2w.
        animationPosX = animationFrame * pointyArrow.TextureRect.Width;
        pointyArrow.TextureRect = new IntRect(animationPosX, 0, pointyArrow.TextureRect.Width, pointyArrow.TextureRect.Height);
    }
    //Function to end tutorial called on update when a timer ends or on first bomb usage
    private void EndTutorial()
    {
        // The tutorial also ends once a bomb sprite is removed from the shared list, because
        // GameRoot shrinks this same list when a bomb is used.
        if (tutorialTimer.ElapsedMilliseconds > 5000 || _playerBombs.Count < 2)
        {
            tutorialTimer.Stop();
            _tutorialSprites.Clear();
        }
    }
    //Get the player bomb sprite list for the collision and logic checks in GameRoot playerbomb function
    public List <Sprite> GetPlayerBombsList()
    {
        return _playerBombs;
    }
    //Set emergency alarm to done or not called on at final boss kill death or escape
    public void SetAlarmDone(bool value)
    {
        alarmDone = value;
    }
}
