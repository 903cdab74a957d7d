/*
 * Runs a results overlay as a timed sequence: the highscore appears first, the score a second
 * later, then the score counts up to its final value with a repeating sound, and if it beats the
 * old highscore a gold banner shows for one more second. Update advances these steps with one
 * Stopwatch and several flags, and Draw paints a translucent dark panel and then each text added
 * so far. LoadData needs Initialize to have run first, since it uses the font and the score text;
 * callers then run Update and Draw each frame until GetIsDone returns true.
 */
using System.Collections.Generic;

using SFML.Graphics;
using SFML.System;
using SFML.Audio;

using System.Diagnostics;

class Endscreen
{
    RenderWindow _renderWindow;

    List<Text> _textList;

    Stopwatch sw;

    Font font;

    RectangleShape backGround;

    Text scoreDisplay;
    Text highscoreDisplay;
    Text newHighscoreDisplay;

    int textDistance;

    int windowSizeX;
    int windowSizeY;

    int highscore;
    int score;
    int scoreLimit;

    uint _characterSize;

    bool waitForScoreProcession;

    bool showScore;

    bool waitForNewHighscore;
    Sound spawnText;
    Sound newHighscore;
    Sound addingScore;

    bool scoreAddingDone;
    bool isDone;

    public Endscreen(RenderWindow renderWindow)
    {
        _renderWindow = renderWindow;
    }

    public void Initialize()
    {
        sw = new Stopwatch();
        sw.Start();
        _textList = new List<Text>();

        _characterSize = 35;

        highscore = 0;
        score = 0;
        scoreLimit = 0;

        textDistance = 50;

        windowSizeX = 600;
        windowSizeY = 900;

        waitForScoreProcession = false;

        waitForNewHighscore = false;
        showScore = false;
        scoreAddingDone = false;
        isDone = false;

        font = new Font(AssetManager.Instance.fonts["Font"]);
        spawnText = new Sound(AssetManager.Instance.sounds["MenuSelect"]);
        newHighscore = new Sound(AssetManager.Instance.sounds["NewHighscore"]);
        addingScore = new Sound(AssetManager.Instance.sounds["AddingScore"]);
        addingScore.Volume = 60;

        backGround = new RectangleShape(new Vector2f(windowSizeX + 20, windowSizeY + 20));
        backGround.FillColor = new Color(0, 0, 0, 180);
        // The panel spans x from -310 to 310 and y from -460 to 460, covering a 600x900 area
        // centred on (0,0) with a 10-pixel margin.
        backGround.Position = new Vector2f(-windowSizeX / 2 - 10, -windowSizeY / 2 - 10);

        HighscoreDisplay();

        _textList.Add(highscoreDisplay);
        spawnText.Play();

        ScoreDisplay();
    }

    public void Update(float deltaTime)
    {
        if (sw.ElapsedMilliseconds > 1000 && !showScore)
        {
            _textList.Add(scoreDisplay);
            spawnText.Play();
            // Reset stops the stopwatch, but the counting block below restarts it in this same
            // call.
            sw.Reset();
            showScore = true;
        }

        if (!scoreAddingDone && showScore)
        {
            // The sound restarts whenever it has finished, so it keeps repeating for as long as
            // the count runs.
            if (addingScore.Status != SoundStatus.Playing)
            {
                addingScore.Play();
                
            }

            PumpScore();

            // Each counting frame restarts the timer, so the one-second pause measured below
            // begins only after the last step.
            waitForScoreProcession = true;
            sw.Restart();
        }

        if (waitForScoreProcession && sw.ElapsedMilliseconds > 1000)
        {
            waitForScoreProcession = false;
        }

        if (scoreAddingDone && !waitForScoreProcession && !waitForNewHighscore)
        {
            // The score is compared with the highscore passed to LoadData, so an equal score just
            // ends the screen.
            if (score > highscore)
            {
                _textList.Add(newHighscoreDisplay);
                spawnText.Play();
                newHighscore.Play();
                sw.Restart();
                waitForNewHighscore = true;
            }
            else
            {
                isDone = true;
            }
        }

        if (waitForNewHighscore)
        {
            if (sw.ElapsedMilliseconds > 1000)
            {
                isDone = true;
            }
        }
    }

    public void Draw(RenderWindow window)
    {
        window.Draw(backGround);
        foreach (Text text in _textList)
        {
            window.Draw(text);
        }
    }

    public void LoadData(int _highscore, int _score)
    {
        highscore = _highscore;
        // Rebuilds the highscore text with the new value. The remove and re-add keep it at index 0
        // only while it is the sole entry, and PumpScore relies on the score text being at index
        // 1, so this must run before the score appears.
        UpdateHighscore();

        scoreLimit = _score;


        // The banner shows scoreLimit, the final score, not the running count.
        newHighscoreDisplay = new Text("New Highscore: " + scoreLimit.ToString(), font, (uint)(_characterSize * 1.3));
        newHighscoreDisplay.Origin = new Vector2f(newHighscoreDisplay.GetGlobalBounds().Width / 2, newHighscoreDisplay.GetGlobalBounds().Height / 2);
        newHighscoreDisplay.Position = scoreDisplay.Position + new Vector2f(0, (float)(textDistance * 0.7));
        newHighscoreDisplay.FillColor = new Color(255, 215, 0);
        newHighscoreDisplay.OutlineColor = Color.Black;
        newHighscoreDisplay.OutlineThickness = 3f;
    }

    /// <summary>
    /// Adds 10 per Update call, not per unit of time. E.g. a final score of 25 shows 10, 20, 25
    /// over three calls, and a final score of 0 ends on the first call.
    /// </summary>
    void PumpScore()
    {
        // Clamped before the text is set, so the last step shows the real score
        score = System.Math.Min(score + 10, scoreLimit);

        _textList[1].DisplayedString = "Score: " + score.ToString();
        // The text is recentred after each change, since a longer string shifts its centre.
        _textList[1].Origin = new Vector2f(scoreDisplay.GetGlobalBounds().Width / 2, scoreDisplay.GetGlobalBounds().Height / 2);
        _textList[1].Position = highscoreDisplay.Position + new Vector2f(0, textDistance);

        if (score >= scoreLimit)
        {
            scoreAddingDone = true;
            addingScore.Stop();
        }
    }

    void ScoreDisplay()
    {
        scoreDisplay = new Text("Score: " + score.ToString(), font, _characterSize);
        scoreDisplay.Origin = new Vector2f(scoreDisplay.GetGlobalBounds().Width / 2, scoreDisplay.GetGlobalBounds().Height / 2);
        scoreDisplay.Position = highscoreDisplay.Position + new Vector2f(0, textDistance);
        scoreDisplay.FillColor = Color.White;
        scoreDisplay.OutlineColor = Color.Black;
        scoreDisplay.OutlineThickness = 3f;
    }

    void HighscoreDisplay()
    {
        highscoreDisplay = new Text("Highscore: " + highscore.ToString(), font, (uint)(_characterSize * 1.2));
        highscoreDisplay.Origin = new Vector2f(highscoreDisplay.GetGlobalBounds().Width / 2, highscoreDisplay.GetGlobalBounds().Height / 2);
        highscoreDisplay.Position = new Vector2f(0, -textDistance);
        highscoreDisplay.FillColor = new Color(225, 50, 50);
        highscoreDisplay.OutlineColor = Color.Black;
        highscoreDisplay.OutlineThickness = 3f;
    }

    void UpdateHighscore()
    {
        _textList.Remove(highscoreDisplay);
        HighscoreDisplay();
        _textList.Add(highscoreDisplay);
    }

    public bool GetIsDone()
    {
        return isDone;
    }
}
