/*
 * Fades the screen with a black rectangle whose alpha counts up and down. Setting fadeOut raises
 * alpha by one on every seventh Update until it reaches 255. It then starts a stopwatch and,
 * unless pauseFadeIn is set, arms the fade-in. The fade-in begins after more than 500 ms and
 * lowers alpha back to 0. Initialize must run first.
 */
using SFML.Graphics;
using SFML.System;
using System.Diagnostics;

class TransitionManager : GameObject
{
    Stopwatch sw;

    RectangleShape rect;
    private Color color;
    private int windowSizeX;
    private int windowSizeY;
    
    private bool fadeOut;
    private bool fadeIn;

    private bool pauseFadeIn;

    private int counter;
    private int fadeSpeed;
    private int waitThreshold;

    public override void Initialize()
    {
        counter = 0;
        fadeSpeed = 7;
        waitThreshold = 500;

        // Fixed size, offset by half below so the rectangle is centred on the origin.
        windowSizeX = 600;
        windowSizeY = 900;
        color = new Color(0, 0, 0, 0);

        fadeOut = false;
        fadeIn = false;
        pauseFadeIn = false;

        sw = new Stopwatch();
        
        rect = new RectangleShape(new Vector2f(windowSizeX, windowSizeY));
        rect.Position = new Vector2f(-windowSizeX / 2, -windowSizeY / 2);
        rect.FillColor = color;
    }

    public override void Update(float deltaTime)
    {
        if (fadeOut)
        {
            FadeOut();
        }

        if (fadeIn && sw.ElapsedMilliseconds > waitThreshold)
        {
            FadeIn();
        }

        rect.FillColor = color;
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(rect);
    }

    private void FadeOut()
    {
        // The counter is shared by both fades and counts frames, not time: 255 steps * 7 = 1785
        // Updates from clear to opaque.
        if (color.A < 255 && counter % fadeSpeed == 0)
        {
            color.A++;
        }
        else if (color.A == 255)
        {
            fadeOut = false;
            if (!pauseFadeIn)
            {
                fadeIn = true;
            }
            
            // This also runs when pauseFadeIn is set, so the clock keeps running; a later
            // SetFadeIn(true) then usually starts at once, because more than 500 ms have already
            // passed.
            sw.Start();
        }

        counter++;
    }

    private void FadeIn()
    {
        if (color.A > 0 && counter % fadeSpeed == 0)
        {
            color.A--;
        }
        else if (color.A == 0)
        {
            fadeIn = false;
            sw.Reset();
        }

        counter++;
    }

    public bool GetFadeOut() { return fadeOut; }
    public void SetFadeOut(bool value) { fadeOut = value; }
    public void SetFadeIn(bool value) { fadeIn = value; }
    public void SetPauseFadeIn(bool value) { pauseFadeIn = value; }
    /// <summary>
    /// Changes only the working color; the rectangle picks it up on the next Update.
    /// </summary>
    public void SetColorAlpha(byte value) { color.A = value; }
}
