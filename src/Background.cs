/*
 * Scrolls one sprite down at a constant rate each frame until its top edge passes y = -450 (half
 * the hard-coded 900 height), then freezes it for good.
 */
using SFML.Graphics;
using SFML.System;

class Background : GameObject
{
    //Members
    Sprite _backGround;

    Vector2f moveVector;

    int windowSizeY;
    int backgroundHeight;
    int backgroundWidth;
    int _moveSpeed;
    bool stopMovement;

    public Background(Texture texture, int height, int width, int moveSpeed)
    {
        _backGround = new Sprite(texture);

        backgroundHeight = height;
        backgroundWidth = width;
        _moveSpeed = moveSpeed;
    }

    public override void Initialize()
    {
        windowSizeY = 900;
        moveVector = new Vector2f(0, 1);
        stopMovement = false;

        // With the origin at the bottom centre, Position marks the bottom edge and the top edge
        // sits at Position.Y - backgroundHeight.
        _backGround.Origin = new Vector2f(backgroundWidth / 2, backgroundHeight);
        _backGround.Position = new Vector2f(0, windowSizeY / 2);
    }

    public override void Update(float deltaTime)
    {
        if (!stopMovement)
        {
            // The check runs before the move, so the last step can overshoot slightly; e.g. height
            // 2000 from Y = 450 at speed 100 stops after about 11 seconds, just past Y = 1550.
            if (_backGround.Position.Y > backgroundHeight - windowSizeY / 2)
            {
                stopMovement = true;
            }
            else
            _backGround.Position += moveVector * deltaTime * _moveSpeed;
        }
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(_backGround);
    }
}
