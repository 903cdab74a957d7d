/*
 * Runs the whole game in one window. Run drives a variable-timestep loop that dispatches events,
 * updates, clears, draws and displays each frame until the window closes. A GameStateManager stack
 * holds the scenes, and both Update and Draw switch on its top, treating every state not named in
 * the switch as a level. StartLevel rebuilds the background, player and boss for each level, while
 * the menus, HUD and transition overlay live for the whole run. Changes between menu and level go
 * through FadeTo, which stores the target in nextScene; Update applies it through ChangeScene once
 * the transition manager's fade-out flag is false again, while pausing, resuming and the endscreen
 * push or pop the stack directly.
 */
using System;
using System.Diagnostics;
using System.Linq;
using SFML.Graphics;
using SFML.Window;
using SFML.System;

//The GameRoot: opens the window, loads the assets, and joins the menus and the levels in one loop
class Game
{
    private RenderWindow window;

    /// <summary>
    /// Stack of scenes whose top is the current one; the main menu sits at the bottom, and the
    /// pause menu and endscreen are pushed over a running level.
    /// </summary>
    private GameStateManager gameStateManager;
    private MainMenu mainMenu;
    private PauseMenu pauseMenu;
    private Endscreen endscreen;
    private HUD hud;
    private TransitionManager transitionManager;

    //the running level
    private GameState currentLevel;
    private Background background;
    private Player player;
    private Boss boss;
    private int playerStages; //how many Evolutions values the score has reached

    //the scene to switch to once the screen has faded out
    private GameState? nextScene;

    // Blocks until the window is closed
    public void Run()
    {
        Initialize();

        Stopwatch clock = Stopwatch.StartNew();
        while (window.IsOpen)
        {
            // Seconds since the previous restart, so all motion scales with real frame time and
            // one slow frame gives one large step.
            float deltaTime = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();

            window.DispatchEvents();
            Update(deltaTime);

            window.Clear();
            Draw();
            window.Display();
        }
    }

    public void Initialize()
    {
        // Styles.Close gives a fixed-size window with only a close button, which keeps the 600x900
        // view matching the window.
        window = new RenderWindow(new VideoMode(600, 900), "AlbeMex", Styles.Close);
        // every class places its things around the origin
        window.SetView(new View(new Vector2f(0, 0), new Vector2f(600, 900)));
        window.Closed += (sender, e) => window.Close();
        InputManager.Instance.Init(window);

        // AssetManager takes each name once for the whole process
        if (AssetManager.Instance.textures.Count == 0)
        {
            LoadAssets();
        }

        mainMenu = new MainMenu(window);
        mainMenu.Initialize();
        pauseMenu = new PauseMenu(window);
        pauseMenu.Initialize();
        endscreen = new Endscreen(window);
        endscreen.Initialize();
        // The level given here is only a start value; StartLevel sets the real one before any
        // level is shown.
        hud = new HUD(GameState.Level01);
        hud.Initialize();
        transitionManager = new TransitionManager();
        transitionManager.Initialize();

        gameStateManager = new GameStateManager();
        // ChangeScene pops states until this bottom entry is on top, so it must stay first.
        gameStateManager.AddState(GameState.MainMenu);
    }

    private void LoadAssets()
    {
        string[] textures = { "MainMenuV2", "MainMenuBG", "Logo", "WASD", "E", "Space", "R", "Player", "PlayerProjectile", "PlayerSpear",
                              "Bomb", "SpacebarIsolated", "PointyArrow", "HammerHeadShark", "Sharknado", "Kraken",
                              "HammerHeadSharkProjectile", "SharknadoProjectile", "KrakenProjectile", "SharkProjectile",
                              "Level01Background", "Level02Background", "Level03Background" };
        foreach (string name in textures)
        {
            // Each name maps to assets/<name>.png under the same key; StartLevel builds keys such
            // as "Level01Background" from the level, so those names must stay in the list.
            AssetManager.Instance.LoadTexture(name, "assets/" + name + ".png");
        }

        string[] sounds = { "MenuSelect", "ButtonPress", "NewHighscore", "AddingScore", "Fire", "Bomb", "PlayerHit", "LevelUp" };
        foreach (string name in sounds)
        {
            AssetManager.Instance.LoadSound(name, "assets/" + name + ".wav");
        }

        AssetManager.Instance.LoadMusic("MainMenuTheme", "assets/MainMenuTheme.wav");
        AssetManager.Instance.LoadFont("Font", "assets/DejaVuSans.ttf");
    }

    // One frame of the current scene
    public void Update(float deltaTime)
    {
        // The menu theme plays only while the menu shows
        if (gameStateManager.GetIsStateChanged())
        {
            if (gameStateManager.GetCurrentState() == GameState.MainMenu)
            {
                mainMenu.GetMenuTheme().Loop = true;
                mainMenu.GetMenuTheme().Play();
            }
            // the first entries of GameState are the levels
            else if (gameStateManager.GetCurrentState() <= GameState.Level05)
            {
                mainMenu.GetMenuTheme().Stop();
            }
            // Clearing the flag makes the theme start or stop once per change rather than every
            // frame; pause and endscreen states match neither branch and leave it as it is.
            gameStateManager.SetIsStateChanged(false);
        }

        switch (gameStateManager.GetCurrentState())
        {
            case GameState.MainMenu:
                UpdateMainMenu(deltaTime);
                break;
            case GameState.PauseMenu:
                UpdatePauseMenu(deltaTime);
                break;
            case GameState.Endscreen:
                UpdateEndscreen(deltaTime);
                break;
            default:
                UpdateLevel(deltaTime);
                break;
        }

        // The overlay runs in every scene, so a fade started in the menu keeps going across the
        // switch to the level.
        transitionManager.Update(deltaTime);
        // The scene changes once the screen is black; the overlay fades back in by itself
        if (nextScene != null && !transitionManager.GetFadeOut())
        {
            ChangeScene(nextScene.Value);
            // Clearing the target lets FadeTo accept the next request.
            nextScene = null;
        }
    }

    public void Draw()
    {
        switch (gameStateManager.GetCurrentState())
        {
            case GameState.MainMenu:
                mainMenu.Draw(window);
                break;
            case GameState.PauseMenu:
                pauseMenu.Draw(window);
                break;
            case GameState.Endscreen:
                // drawn over the frozen level
                DrawLevel();
                endscreen.Draw(window);
                break;
            default:
                DrawLevel();
                break;
        }

        // Drawn last so the fade covers the whole scene.
        transitionManager.Draw(window);
    }

    private void UpdateMainMenu(float deltaTime)
    {
        mainMenu.Update(deltaTime);

        if (mainMenu.GetQuitGameScene())
        {
            window.Close();
        }

        // Each flag is reset before fading so one press triggers once; if two levels were flagged
        // in one frame, FadeTo keeps only the first.
        for (int level = 1; level <= 3; level++)
        {
            if (mainMenu.GetLevel(level))
            {
                mainMenu.SetLevel(level, false);
                // GameState's first entries share order with Level, so level 1 is Level01
                FadeTo((GameState)(level - 1));
            }
        }
    }

    private void UpdatePauseMenu(float deltaTime)
    {
        pauseMenu.Update(deltaTime);

        if (pauseMenu.GetResumeGame())
        {
            pauseMenu.SetResumeGame(false);
            // Popping the pause menu uncovers the level, whose objects were kept, so play
            // continues where it stopped.
            gameStateManager.RemoveState();
        }
        else if (pauseMenu.GetRestartLevel())
        {
            pauseMenu.SetRestartLevel(false);
            // Pops the pause menu and rebuilds the same level in place, without a fade.
            gameStateManager.RemoveState();
            StartLevel(currentLevel);
        }
        else if (pauseMenu.GetToMenu())
        {
            pauseMenu.SetToMenu(false);
            FadeTo(GameState.MainMenu);
        }
    }

    private void UpdateEndscreen(float deltaTime)
    {
        endscreen.Update(deltaTime);
        // no one else clears the key edges here
        InputManager.Instance.Update();

        if (endscreen.GetIsDone())
        {
            // Calls made while the fade is still running are ignored by FadeTo; after ChangeScene
            // the main menu is on top and this method no longer runs.
            FadeTo(GameState.MainMenu);
        }
    }

    private void StartLevel(GameState level)
    {
        currentLevel = level;
        // The start counts as one stage, so the first power-up comes when the score reaches a
        // second Evolutions value.
        playerStages = 1;

        // The enum name builds the key, so Level02 looks up "Level02Background"; any level other
        // than Level01 and Level02 gets the Kraken below.
        background = new Background(AssetManager.Instance.textures[level + "Background"], 2000, 600, 20);
        background.Initialize();

        player = new Player();
        player.Initialize();

        // the enrage thresholds, 15000 < 60000 < 200000, give the order of the bosses
        if (level == GameState.Level01)
        {
            boss = new HammerHeadShark(30000, 100, 100, new Sprite(AssetManager.Instance.textures["HammerHeadShark"]),
                                       AssetManager.Instance.textures["HammerHeadSharkProjectile"], 4, 1000, 2f, 2f);
        }
        else if (level == GameState.Level02)
        {
            boss = new Sharknado(120000, 150, 100, new Sprite(AssetManager.Instance.textures["Sharknado"]),
                                 AssetManager.Instance.textures["SharknadoProjectile"], 4, 1000, 2f, 2f, 8, 8);
        }
        else
        {
            boss = new Kraken(400000, 200, 100, new Sprite(AssetManager.Instance.textures["Kraken"]),
                              AssetManager.Instance.textures["KrakenProjectile"], 4, 1000, 2f, 2f, 8, 8);
        }
        boss.Initialize();

        hud.SetCurrentLevel(level);
        // The HUD must get the new player after it is built, since every restart replaces it.
        hud.InitializePlayerInformation(player);
        // the alarm runs while the boss arrives
        hud.SetAlarmDone(false);
    }

    private void UpdateLevel(float deltaTime)
    {
        background.Update(deltaTime);
        player.Update(deltaTime);
        // The target is set before the boss updates, so new shots aim at this frame's player
        // position.
        boss.SetTarget(player.GetSpritePosition());
        boss.Update(deltaTime);
        hud.Update(deltaTime);

        // Collisions are checked only after everything has moved this frame.
        CheckCollisions();

        // a bomb clears the boss's shots
        if (player.GetClearProjectiles())
        {
            boss.GetProjectileEmitter().GetProjectileList().Clear();
            // The last bomb icon is removed, one per bomb used.
            hud.GetPlayerBombsList().RemoveAt(hud.GetPlayerBombsList().Count - 1);
            player.SetClearProjectiles(false);
        }

        // each Evolutions value the score reaches powers the player up once
        int stages = Enum.GetValues<PlayerLevels.Evolutions>().Count(stage => hud.GetScore() >= (int)stage);
        if (stages > playerStages)
        {
            playerStages = stages;
            // A score that passes two values in one frame gives one PowerUp, and playerStages
            // jumps straight to the new count.
            player.PowerUp(hud.GetScore());
            hud.PlayLevelUpAnimation();
        }

        // Only one of pause, restart or end is handled per frame, in that order.
        if (player.GetCallPauseMenu())
        {
            player.SetCallPauseMenu(false);
            pauseMenu.UpdateCurrentScore(hud.GetScore());
            gameStateManager.AddState(GameState.PauseMenu);
        }
        else if (player.GetRestartLevel())
        {
            StartLevel(currentLevel);
        }
        else if (boss.GetHealth() <= 0 || player.GetPlayerHealth() <= 0)
        {
            // Either health at zero or below ends the run.
            hud.SetAlarmDone(true);
            // the endscreen shows the best from before this run, to announce a new one
            int highscore = hud.GetHighscore();
            hud.WriteHighscore();
            // Re-initialized each time so nothing from the previous run's screen carries over.
            endscreen.Initialize();
            endscreen.LoadData(highscore, hud.GetScore());
            // Pushed over the level, so UpdateLevel stops and the level stays frozen while Draw
            // still shows it underneath.
            gameStateManager.AddState(GameState.Endscreen);
        }
    }

    private void CheckCollisions()
    {
        PlayerProjectileEmitter playerEmitter = player.GetPlayerEmitter();
        foreach (PlayerProjectile p in playerEmitter.GetProjectileList())
        {
            // A shot counts only while GetTimeSaved is false; each hit damages the boss, adds the
            // boss's score and hands the shot to the emitter.
            if (!p.GetTimeSaved() && p.GetCollisionRect().Intersects(boss.GetCollisionRect()))
            {
                boss.DamageBoss(player.GetPlayerDamage());
                hud.AddScore(boss.GetScore());
                playerEmitter.ProjectileCollide(p, boss.GetPosition());
            }
        }

        // the boss's body hurts too, for the ram attacks
        bool playerHit = boss.GetCollisionRect().Intersects(player.GetCollisionRect());
        // Every boss shot touching the player is removed, but any number of them together with a
        // body hit still counts as one hit.
        if (boss.GetProjectileEmitter().GetProjectileList().RemoveAll(p => p.GetCollisionRect().Intersects(player.GetCollisionRect())) > 0)
        {
            playerHit = true;
        }

        // The player takes at most one boss damage per frame, none while invulnerable.
        if (playerHit && !player.GetInvulnerable())
        {
            player.DamagePlayer(boss.GetDamage());
        }
    }

    private void DrawLevel()
    {
        // Back to front: background, boss, player, then the HUD on top.
        background.Draw(window);
        boss.Draw(window);
        player.Draw(window);
        hud.Draw(window);
    }

    // A change between the menu and a level fades out first
    private void FadeTo(GameState scene)
    {
        // While a fade is pending, new requests are ignored and the first target wins.
        if (nextScene == null)
        {
            transitionManager.SetFadeOut(true);
            nextScene = scene;
        }
    }

    private void ChangeScene(GameState scene)
    {
        if (scene == GameState.MainMenu)
        {
            // Pops the pause menu, endscreen and level, whichever are stacked, until the main menu
            // is on top.
            while (gameStateManager.GetCurrentState() != GameState.MainMenu)
            {
                gameStateManager.RemoveState();
            }
            // shows the new best score and the unlocked levels
            mainMenu.UpdateHighscore();
        }
        else
        {
            // The level objects are built before the state is pushed, so the first UpdateLevel
            // finds them ready.
            StartLevel(scene);
            gameStateManager.AddState(scene);
        }
    }
}
