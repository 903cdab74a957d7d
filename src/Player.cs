/*
 * Runs the player ship. Each Update clamps the sprite inside a 600 by 900 area around the origin,
 * moves the emitter onto it, turns keys into a move direction and one-shot flags, steps the
 * sprite-sheet animation, times out invulnerability and rebuilds the collision rectangle. Three
 * stopwatches share the timing: rSW gates pause, restart and damage from Initialize on, qSW times
 * the bomb ring, and sw times invulnerability. The pause, restart and clear flags are raised here,
 * and the caller clears them through the setters.
 */
using System;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

class Player : GameObject
{
    // Private Variables
    IntRect collisionRect;
    Sprite playerSprite;
    CircleShape playerSeaquake;

    Vector2f moveVector;
    float moveSpeed;

    float animationTime;
    float animationSpeed;
    int animationPosX;
    int animationPosY;
    /// <summary>
    /// animationTime accumulates scaled seconds, and its integer part modulo the current
    /// animation's frame count gives the sheet column.
    /// </summary>
    int animationFrame;

    int windowSizeX;
    /// <summary>
    /// StopMovement halves these to get limits around the origin: x runs from -300 to 300 and y
    /// from -450 to 450, before the sprite margin.
    /// </summary>
    int windowSizeY;

    Animationtype m_currentAnimation;
    PlayerProjectileEmitter playerEmitter;
    /// <summary>
    /// sw times invulnerability, and qSW times the bomb ring and reads zero only while no ring is
    /// active. rSW starts in Initialize and is never reset here, so it measures time since
    /// Initialize.
    /// </summary>
    Stopwatch sw;
    Stopwatch qSW;
    Stopwatch rSW;
    /// <summary>
    /// Indexed by the integer value of m_currentAnimation, so each Animationtype value in use needs
    /// an entry here.
    /// </summary>
    int[] animationTypeFrameCount;

    PlayerLevels.Evolutions currentStage;
    int invincibilityDuration;
    bool invulnerable;
    bool restartLevel;

    float playerHealth;
    float playerMaxHealth;
    float playerHealthPercent;
    int playerDamage;
    int playerBombs;

    bool clearProjectiles;
    bool callPauseMenu;
    bool drawQuake;

    Vector2f lastPlayerPosition;

    public override void Initialize()
    {
        // only tiles on y axis, not tiling in x
        animationTypeFrameCount = new int[] {4,4}; // normal, damage

        moveSpeed = 300.0f;
        animationSpeed = 3.0f; // needed 3 to make sure the first animation start at 0

        animationPosX = 0;
        animationPosY = 0;

        windowSizeX = 600;
        windowSizeY = 900;

        moveVector = new Vector2f(0.0f, 0.0f);

        m_currentAnimation = Animationtype.Idle;

        playerSeaquake = new CircleShape(1.0f);
        playerSeaquake.FillColor = new Color(0, 0, 0, 0);
        playerSeaquake.OutlineColor = new Color(200, 0, 0);
        playerSeaquake.OutlineThickness = 3.0f;

        playerHealth = 1000.0f;
        playerMaxHealth = 1000.0f;
        playerHealthPercent = playerHealth / playerMaxHealth * 100.0f;
        playerDamage = 100;
        playerBombs = 2;
        clearProjectiles = false;
        callPauseMenu = false;
        restartLevel = false;
        invulnerable = false;

        sw = new Stopwatch();
        qSW = new Stopwatch();
        rSW = new Stopwatch();
        rSW.Start();
        invincibilityDuration = 3; // in s
        currentStage = PlayerLevels.Evolutions.Stage01;
        drawQuake = false;

        int tilingX = 8;
        int tilingY = 2;

        playerSprite = new Sprite(AssetManager.Instance.textures["Player"]);
        playerSprite.Position = new Vector2f(0.0f, 300.0f);

        // The sheet is 8 columns by 2 rows, so a frame is one eighth of the texture width and half
        // its height. AnimatePlayer keeps this size and only moves the offset.
        playerSprite.TextureRect = new IntRect(0, 0, playerSprite.TextureRect.Width / tilingX, playerSprite.TextureRect.Height / tilingY); // get only a frame of the pohler
        // A centred origin makes Position the sprite centre, and StopMovement and UpdateCollision
        // measure their offsets from that point.
        playerSprite.Origin = new Vector2f(playerSprite.TextureRect.Width / 2, playerSprite.TextureRect.Height / 2);
        playerEmitter = PlayerLevels.GetEmitterData(currentStage);
    }

    public override void Update(float deltaTime)
    {
        // Clamping runs before this frame's move, so after Update the sprite can sit past a limit
        // by one step of 300 * deltaTime. The next Update pulls it back.
        StopMovement();

        playerEmitter.SetPosition(playerSprite.Position);
        playerEmitter.Update(deltaTime);
        UpdatePlayerHealth();

        MovePlayer(deltaTime); // movement
        AnimatePlayer(deltaTime); // animation of player sprite

        if(invulnerable)
        {
            PlayerInvulnerability();
        }

        UpdateCollision();
    }

    public override void Draw(RenderWindow window)
    {
        // PlayerSeaquake is advanced inside Draw, so the ring grows 3 pixels per drawn frame
        // rather than per second. qSW ends it after 500 ms.
        if (drawQuake)
        {
            PlayerSeaquake();
            window.Draw(playerSeaquake);
        }

        playerEmitter.Draw(window);
        window.Draw(playerSprite);

        DrawObjects.DrawRectOutline(playerSprite.Position, (int)playerSprite.GetGlobalBounds().Width, (int)playerSprite.GetGlobalBounds().Height, Color.Red, window);
        DrawObjects.DrawCollisionRect(playerSprite.Position, collisionRect, Color.Green, window);
    }

    void MovePlayer(float deltaTime)
    {
        // Pausemenü
        if(InputManager.Instance.GetKeyDown(SFML.Window.Keyboard.Key.Escape) && rSW.ElapsedMilliseconds > 1500)
        {
            // Pause is ignored for the first 1500 ms after Initialize. callPauseMenu stays set
            // until SetCallPauseMenu(false) is called.
            AssetManager.Instance.sounds["ButtonPress"].Play();
            callPauseMenu = true;
        }

        // Keyboard mit Diagonalen Bewegungen (unitvector normalisieren "unitVec=vector/distance(vector)") = distanz, pythagoras https://stackoverflow.com/questions/1243614/how-do-i-calculate-the-normal-vector-of-a-line-segment

        // Arrow up und a&d gleichzeit
        if((InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.W) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.A))
           || (InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Up) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Left)))
        {
            // Diagonals are tested before single directions, and each pair must come from the same
            // key set. W with A gives up-left, but W with Left matches no pair and falls through
            // to plain up.
            moveVector = Utils.Normalize(new Vector2f(-1.0f, -1.0f));
        }
        // Arrow down und a&d gleichzeit
        else if((InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.A) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.S))
                || (InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Left) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Down)))
        {
            moveVector = Utils.Normalize(new Vector2f(-1.0f, 1.0f));
        }
        // Arrow down und a&d gleichzeit
        else if((InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.S) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.D))
                || (InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Down) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Right)))
        {
            moveVector = Utils.Normalize(new Vector2f(1.0f, 1.0f));
        }
        // Arrow up und d gleichzeit
        else if((InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.D) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.W))
                || (InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Right) && InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Up)))
        {
            moveVector = Utils.Normalize(new Vector2f(1.0f, -1.0f));
        }

        // Normale Bewegungen
        else if(InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.W) || InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Up))
        {
            // With opposite or extra keys the first matching branch wins: W and S together give
            // up, and W, A and D together give up-left.
            moveVector = new Vector2f(0.0f, -1.0f);
        }
        else if(InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.A) || InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Left))
        {
            moveVector = new Vector2f(-1.0f, 0.0f);
        }
        else if(InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.S) || InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Down))
        {
            moveVector = new Vector2f(0.0f, 1.0f);
        }
        else if(InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.D) || InputManager.Instance.GetKeyPressed(SFML.Window.Keyboard.Key.Right))
        {
            moveVector = new Vector2f(1.0f, 0.0f);
        }
        else
        {
            moveVector = new Vector2f(0.0f, 0.0f);
        }

        // qSW reads zero only before first use or after PlayerSeaquake resets it, so a second bomb
        // cannot start while a ring is growing. With playerBombs at 0, Space does nothing.
        if (InputManager.Instance.GetKeyDown(SFML.Window.Keyboard.Key.Space) && (playerBombs > 0) && qSW.ElapsedMilliseconds == 0)
        {
            AssetManager.Instance.sounds["Bomb"].Play();
            clearProjectiles = true;
            drawQuake = true;
            lastPlayerPosition = playerSprite.Position;
            qSW.Start();

            playerBombs--;
        }

        if(InputManager.Instance.GetKeyDown(SFML.Window.Keyboard.Key.R) && rSW.ElapsedMilliseconds > 3000)
        {
            restartLevel = true;
        }

        // move player
        playerSprite.Position += moveVector * deltaTime * moveSpeed;

        InputManager.Instance.Update();
    }

    void AnimatePlayer(float deltaTime)
    {
        // Animation
        animationTime += deltaTime * animationSpeed; // animation speed
        // Example: with animationSpeed 3 and 1.4 s elapsed, animationTime is 4.2, so the frame is
        // 4 % 4 = 0. Only the first 4 of the 8 columns are ever reached.
        animationFrame = (int)(animationTime) % animationTypeFrameCount[(int)m_currentAnimation];
        
        animationPosX = (animationFrame) * playerSprite.TextureRect.Width;
        // The row comes from the integer value of m_currentAnimation, and animationTime is not
        // reset when the animation changes.
        animationPosY = (int)m_currentAnimation * playerSprite.TextureRect.Height;

        playerSprite.TextureRect = new IntRect(animationPosX, animationPosY, playerSprite.TextureRect.Width, playerSprite.TextureRect.Height);
    }


    /// <summary>
    /// Each axis is limited to half the area size minus a quarter of the sprite's global size, and
    /// a breached limit puts the sprite 1 pixel inside. Example: with width 100 the left limit is
    /// -300 + 25 = -275, so X = -280 becomes -274.
    /// </summary>
    public void StopMovement()
    {
        // x axis left
        if (playerSprite.Position.X <= (-windowSizeX / 2) + (int)(playerSprite.GetGlobalBounds().Width / 4))
        {
            playerSprite.Position = new Vector2f((-windowSizeX / 2) + (int)(playerSprite.GetGlobalBounds().Width / 4) + 1, playerSprite.Position.Y);
        }
        // x axis right
        if (playerSprite.Position.X >= (windowSizeX / 2) - (int)(playerSprite.GetGlobalBounds().Width / 4))
        {
            playerSprite.Position = new Vector2f((windowSizeX / 2) - (int)(playerSprite.GetGlobalBounds().Width / 4) - 1, playerSprite.Position.Y);
        }
        // y axis top
        if (playerSprite.Position.Y <= (-windowSizeY / 2) + (int)(playerSprite.GetGlobalBounds().Height / 4))
        {
            playerSprite.Position = new Vector2f(playerSprite.Position.X, (-windowSizeY / 2) + (int)(playerSprite.GetGlobalBounds().Height / 4) + 1);
        }
        // y axis bottom
        if (playerSprite.Position.Y >= (windowSizeY / 2) - (int)(playerSprite.GetGlobalBounds().Height / 4))
        {
            playerSprite.Position = new Vector2f(playerSprite.Position.X, (windowSizeY / 2) - (int)(playerSprite.GetGlobalBounds().Height / 4) - 1);
        }
        // to limit the position so the player cant leave the window
    }

    void UpdateCollision()
    {
        // The box covers a quarter of the width and a third of the height and ends at the sprite
        // centre. With bounds 96 by 120 at (0,0) it is (-24, -40, 24, 40).
        collisionRect = new IntRect((int)playerSprite.Position.X - ((int)playerSprite.GetGlobalBounds().Width / 4), 
                                    (int)playerSprite.Position.Y - ((int)playerSprite.GetGlobalBounds().Height / 3), 
                                    (int)playerSprite.GetGlobalBounds().Width / 4, 
                                    (int)playerSprite.GetGlobalBounds().Height / 3);
    }

    // ---- public functions ----

    public void DamagePlayer(int damage)
    {
        // Hits in the first 1500 ms after Initialize are ignored. There is no invulnerability
        // check here and no clamp, so health can drop below 0. Example: 1000 health and 100 damage
        // give 900, which is 90 percent.
        if (rSW.ElapsedMilliseconds > 1500)
        {
            AssetManager.Instance.sounds["PlayerHit"].Play();
            playerHealth -= damage;
            playerHealthPercent = playerHealth / playerMaxHealth * 100.0f;
            m_currentAnimation = Animationtype.Damaged;
            animationSpeed = 6.0f;
            invulnerable = true;
        }
    }

    void UpdatePlayerHealth()
    {
        playerHealthPercent = playerHealth / playerMaxHealth * 100.0f;
    }

    void PlayerInvulnerability()
    {
        // Start has no effect on a running stopwatch, so the 3 s count runs from the first frame
        // after the hit, and further hits in that window do not extend it. Reset stops and zeroes
        // the stopwatch for the next hit.
        sw.Start();
        if (sw.ElapsedMilliseconds > invincibilityDuration * 1000)
        {
            invulnerable = false;
            animationSpeed = 3.0f;
            m_currentAnimation = Animationtype.Idle;
            sw.Reset();
        }
    }

    public float GetPlayerHealth()
    {
        return playerHealthPercent;
    }

    public Vector2f GetSpritePosition() { return playerSprite.Position; }

    public void PowerUp(int score)
    {
        AssetManager.Instance.sounds["LevelUp"].Play();
        // The stage values double as score thresholds (0, 1000, 5000, 15000, 35000), and the
        // highest one reached wins. Health keeps its percentage: 90 percent moving to Stage03
        // gives 3000 * 0.9 = 2700. Every call plays the sound and builds a fresh emitter, even
        // when the stage is unchanged. Below 1000, maxHealth is left as it is.
        if (score >= (int)PlayerLevels.Evolutions.Stage05)
        {
            currentStage = PlayerLevels.Evolutions.Stage05;
            playerMaxHealth = 5000;
            playerHealth = playerMaxHealth * (playerHealthPercent / 100.0f);
            playerEmitter = PlayerLevels.GetEmitterData(currentStage);

        }
        else if (score >= (int)PlayerLevels.Evolutions.Stage04)
        {
            currentStage = PlayerLevels.Evolutions.Stage04;
            playerMaxHealth = 4000;
            playerHealth = playerMaxHealth * (playerHealthPercent / 100.0f);
            playerEmitter = PlayerLevels.GetEmitterData(currentStage);

        }
        else if (score >= (int)PlayerLevels.Evolutions.Stage03)
        {
            currentStage = PlayerLevels.Evolutions.Stage03;
            playerMaxHealth = 3000;
            playerHealth = playerMaxHealth * (playerHealthPercent / 100.0f);
            playerEmitter = PlayerLevels.GetEmitterData(currentStage);

        }
        else if (score >= (int)PlayerLevels.Evolutions.Stage02)
        {
            currentStage = PlayerLevels.Evolutions.Stage02;
            playerMaxHealth = 2000;
            playerHealth = playerMaxHealth * (playerHealthPercent / 100.0f);
            playerEmitter = PlayerLevels.GetEmitterData(currentStage);

        }
        else
        {
            currentStage = PlayerLevels.Evolutions.Stage01;
            playerEmitter = PlayerLevels.GetEmitterData(currentStage);
        }
    }

    void PlayerSeaquake()
    {
        playerSeaquake.Origin = new Vector2f(playerSeaquake.Radius, playerSeaquake.Radius);
        playerSeaquake.Position = lastPlayerPosition;
        playerSeaquake.Radius += 3.0f;

        // After 500 ms the ring hides, shrinks back to radius 1, and qSW is reset, which lets
        // Space start the next bomb.
        if (qSW.ElapsedMilliseconds > 500)
        {
            drawQuake = false;
            playerSeaquake.Radius = 1.0f;
            qSW.Reset();
        }
    }

    // ---- Getter ----

    public bool GetRestartLevel() { return restartLevel; }
    /// <summary>
    /// Outside Initialize, the restart, pause and clear flags are lowered only through these
    /// setters. Player never clears them itself.
    /// </summary>
    public void SetRestartLevel(bool value) { restartLevel = value; }

    public bool GetCallPauseMenu() { return callPauseMenu; }
    public void SetCallPauseMenu(bool value) { callPauseMenu = value; }

    public bool GetClearProjectiles() { return clearProjectiles; }
    public void SetClearProjectiles(bool value) { clearProjectiles = value; }
    public PlayerProjectileEmitter GetPlayerEmitter() { return playerEmitter; }

    public int GetPlayerDamage() { return playerDamage; }

    public IntRect GetCollisionRect() { return collisionRect; }

    public bool GetInvulnerable() { return invulnerable; }

}
