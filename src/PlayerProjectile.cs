/*
 * Handles one player shot. Initialize cuts the first frame from an 8 by 2 sheet and aims the shot
 * upward at 1000 pixels per second, and SetSettings then places and turns it. Each Update then
 * steps the animation, moves the shot, and refreshes the collision rectangle, or zeroes it once
 * timeSaved is set. The standard laser and the spear differ in texture, scale and box shape.
 * StopSpear sets spearStopped and starts sTimer, and callers read both.
 */
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

class PlayerProjectile : GameObject
{
    public enum PlayerProjectileState
    {
        Shooting = 0,
        HitOpponent = 1        
    }
    /// <summary>
    /// Created in Initialize but never started or read here. It is only handed out through
    /// GetStopwatch.
    /// </summary>
    private Stopwatch sw;
    bool timeSaved;

    Sprite projectileSprite;

    PlayerProjectileState projectileState;

    Vector2f _moveVector;

    IntRect collisionRect;

    float animationTime;
    float animationSpeed;
    int animationPosX;
    int animationPosY;
    int tilingX;
    int tilingY;
    int animationFrame;

    float projectileSpeed;
    Stopwatch sTimer;
    bool spearStopped;

    bool isNormalProjectile;

    public PlayerProjectile(bool standard = true)
    {
        isNormalProjectile = standard;

        if (standard)
        {
            projectileSprite = new Sprite(AssetManager.Instance.textures["PlayerProjectile"]);
            // Halving the drawn width also halves the global bounds used for the collision box,
            // until Stop sets the scale back to 1.
            projectileSprite.Scale = new Vector2f(0.5f, 1.0f);
        }
        else
        {
            projectileSprite = new Sprite(AssetManager.Instance.textures["PlayerSpear"]);
        }        
    }

    public override void Initialize()
    {
        projectileState = PlayerProjectileState.Shooting;
        animationSpeed = 10.0f;
        projectileSpeed = 1000.0f;
        tilingX = 8;
        tilingY = 2;
        timeSaved = false;
        sw = new Stopwatch();

        sTimer = new Stopwatch();
        spearStopped = false;

        _moveVector = new Vector2f(0.0f, -1.0f);
        projectileSprite.Position = new Vector2f(0.0f, 0.0f);
        // This divides the current texture rect, so Initialize must run once, after construction
        // and before SetSettings. Otherwise the reset position and direction above would overwrite
        // the settings.
        projectileSprite.TextureRect = new IntRect(0, 0, projectileSprite.TextureRect.Width / tilingX, projectileSprite.TextureRect.Height / tilingY); // get only a frame of the player
        projectileSprite.Origin = new Vector2f(projectileSprite.TextureRect.Width / 2, projectileSprite.TextureRect.Height / 2);
    }

    public override void Update(float deltaTime)
    {
        AnimateProjectile(deltaTime);
        MoveProjectile(deltaTime);

        // Once timeSaved is set, a 0 by 0 rectangle at the origin replaces the real box every
        // frame.
        if (!timeSaved)
        {
            UpdateCollision();
        }
        else
        {
            NoCollision();
        }
        
        
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(projectileSprite);

        DrawObjects.DrawRectOutline(projectileSprite.Position, (int)projectileSprite.GetGlobalBounds().Width, (int)projectileSprite.GetGlobalBounds().Height, Color.Red, window);
        DrawObjects.DrawCollisionRect(projectileSprite.Position, collisionRect, Color.Green, window);
    }

    void AnimateProjectile(float deltaTime)
    {
        // Animation
        animationTime += deltaTime * animationSpeed; // animation speed
        // At 10 frames per second, 0.35 s gives frame 3. All 8 columns cycle, unlike the player's
        // 4.
        animationFrame = (int)(animationTime) % tilingX;
        animationPosX = (animationFrame) * projectileSprite.TextureRect.Width;
        // Row 0 while Shooting, row 1 after SetProjectileState(HitOpponent).
        animationPosY = (int)projectileState * projectileSprite.TextureRect.Height;
        projectileSprite.TextureRect = new IntRect(animationPosX, animationPosY, projectileSprite.TextureRect.Width, projectileSprite.TextureRect.Height);
    }


    void MoveProjectile(float deltaTime)
    {
        // Example: at 1000 pixels per second and deltaTime 0.016, a shot moves 16 pixels along
        // _moveVector.
        projectileSprite.Position += _moveVector * deltaTime * projectileSpeed;
    }

    // ---- public functions ----

    public void SetSettings(Vector2f pos, float rotation, Vector2f moveVector)
    {
        // Rotation only turns the drawn sprite. Movement follows moveVector exactly as given.
        projectileSprite.Position = pos;
        projectileSprite.Rotation = rotation;
        _moveVector = moveVector;
    }

    public Sprite GetSprite() => projectileSprite;
    
    void UpdateCollision()
    {
        if (isNormalProjectile)
        {
            // Both boxes start at the top-left of the global bounds. The laser box covers a third
            // of the width and half the height, and the spear box covers half the width and the
            // full height.
            collisionRect = new IntRect((int)projectileSprite.Position.X - ((int)projectileSprite.GetGlobalBounds().Width / 2),
                                    (int)projectileSprite.Position.Y - ((int)projectileSprite.GetGlobalBounds().Height / 2),
                                    (int)projectileSprite.GetGlobalBounds().Width / 3,
                                    (int)projectileSprite.GetGlobalBounds().Height / 2);
        }
        else
        {
            collisionRect = new IntRect((int)projectileSprite.Position.X - ((int)projectileSprite.GetGlobalBounds().Width / 2),
                                    (int)projectileSprite.Position.Y - ((int)projectileSprite.GetGlobalBounds().Height / 2),
                                    (int)projectileSprite.GetGlobalBounds().Width / 2,
                                    (int)projectileSprite.GetGlobalBounds().Height);
        }

    }

    void NoCollision()
    {
        collisionRect = new IntRect(0,0,0,0);
    }

    public void SetProjectileState(PlayerProjectileState newState) { projectileState = newState; }

    public void Stop(Vector2f enemyPosition)
    {
        // The shot halts, then shifts 70 pixels along Utils.Normalize of (1, enemy Y minus own Y).
        // An enemy at the same Y shifts it 70 pixels right.
        _moveVector = new Vector2f(0.0f, 0.0f);
        projectileSprite.Position += (Utils.Normalize(new Vector2f(1.0f, enemyPosition.Y - projectileSprite.Position.Y)) * 70.0f);
        projectileSprite.Scale = new Vector2f(1.0f, 1.0f);
    }

    public void StopSpear()
    {
        // spearStopped and the running sTimer stay set after ShootSpear, which resumes straight up
        // whatever direction SetSettings gave.
        _moveVector = new Vector2f(0.0f, 0.0f);
        spearStopped = true;
        sTimer.Start();
    }

    public void ShootSpear()
    {
        _moveVector = new Vector2f(0.0f, -1.0f);
    }

    public IntRect GetCollisionRect() { return collisionRect; }

    public bool GetIsNormalProjectile() { return isNormalProjectile; }

    public Stopwatch GetSTimer() { return sTimer; }

    public bool GetTimeSaved() { return timeSaved; }
    public void SetTimeSaved(bool value) { timeSaved = value; }

    public Stopwatch GetStopwatch() { return sw; }

    public void SetAnimationTime(int value) { animationTime = value; }
    public void SetAnimationSpeed(float value) { animationSpeed = value; }

    public bool GetSpearStopped() { return spearStopped; }
}
