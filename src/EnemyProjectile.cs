using System;
using SFML.Graphics;
using SFML.System;

//One shot of a boss, the counterpart of PlayerProjectile
class EnemyProjectile : GameObject
{
    Sprite projectileSprite;

    Vector2f _moveVector;

    IntRect collisionRect;

    float animationTime;
    float animationSpeed;
    int animationPosX;
    int animationFrame;
    int _animationLength;

    float projectileSpeed;
    bool _bounce;

    int windowSizeX;

    // animationLength is the number of frames side by side in the texture
    public EnemyProjectile(Sprite sprite, int animationLength, float speed, bool bounce = false)
    {
        projectileSprite = sprite;
        _animationLength = animationLength;
        projectileSpeed = speed;
        _bounce = bounce;
    }

    public override void Initialize()
    {
        animationSpeed = 10.0f;
        windowSizeX = 600;

        _moveVector = new Vector2f(0.0f, 1.0f);
        // get only the first frame of the strip, centred on the position
        projectileSprite.TextureRect = new IntRect(0, 0, projectileSprite.TextureRect.Width / _animationLength, projectileSprite.TextureRect.Height);
        projectileSprite.Origin = new Vector2f(projectileSprite.TextureRect.Width / 2, projectileSprite.TextureRect.Height / 2);
    }

    public override void Update(float deltaTime)
    {
        AnimateProjectile(deltaTime);
        MoveProjectile(deltaTime);
        UpdateCollision();
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(projectileSprite);

        DrawObjects.DrawCollisionRect(projectileSprite.Position, collisionRect, Color.Green, window);
    }

    void AnimateProjectile(float deltaTime)
    {
        animationTime += deltaTime * animationSpeed;
        animationFrame = (int)(animationTime) % _animationLength;
        animationPosX = animationFrame * projectileSprite.TextureRect.Width;
        projectileSprite.TextureRect = new IntRect(animationPosX, 0, projectileSprite.TextureRect.Width, projectileSprite.TextureRect.Height);
    }

    void MoveProjectile(float deltaTime)
    {
        // The direction keeps the length the emitter gave it, so (4,0) at speed 200 flies at 800 px/s
        projectileSprite.Position += _moveVector * deltaTime * projectileSpeed;

        // A bouncing shot turns back at the left and right window edges instead of leaving
        if (_bounce && projectileSprite.Position.X < -windowSizeX / 2)
        {
            _moveVector.X = MathF.Abs(_moveVector.X);
        }
        else if (_bounce && projectileSprite.Position.X > windowSizeX / 2)
        {
            _moveVector.X = -MathF.Abs(_moveVector.X);
        }
    }

    void UpdateCollision()
    {
        // A box the size of the bounds, centred on the sprite
        FloatRect bounds = projectileSprite.GetGlobalBounds();
        collisionRect = new IntRect((int)projectileSprite.Position.X - (int)bounds.Width / 2,
                                    (int)projectileSprite.Position.Y - (int)bounds.Height / 2,
                                    (int)bounds.Width,
                                    (int)bounds.Height);
    }

    // ---- public functions ----

    // rotation in degrees
    public void SetSettings(Vector2f position, float rotation, Vector2f moveVector)
    {
        projectileSprite.Position = position;
        projectileSprite.Rotation = rotation;
        _moveVector = moveVector;
    }

    public Sprite GetSprite() { return projectileSprite; }

    public IntRect GetCollisionRect() { return collisionRect; }
}
