/*
 * Plays a real Game through the Play helpers: each test gets a fresh game, presses keys through
 * InputManager's handlers, steps frames with Frame or Until, and reads private fields of the
 * game's objects by reflection. Most tests first call StartLevel1, then put shots, score or damage
 * straight into the objects the game holds and check what the next frame does with them. Two tests
 * write the save files under assets before they start, so the menu and the end screen read known
 * values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

// The jobs of the game, played through Game as Run joins it
public class GameTests : IDisposable
{
    /// <summary>
    /// xunit builds the class anew for each Fact, so every test has its own Game, and Dispose
    /// closes that game's window.
    /// </summary>
    readonly Game game = Play.NewGame();

    public void Dispose()
    {
        Play.Get<RenderWindow>(game, "window").Close();
    }

    /// <summary>
    /// These are looked up again at each use rather than stored, so a restart that replaces the
    /// player or the boss is seen; RRestartsTheLevel relies on this through Assert.NotSame.
    /// </summary>
    Player Player { get { return Play.Get<Player>(game, "player"); } }
    Boss Boss { get { return Play.Get<Boss>(game, "boss"); } }
    HUD Hud { get { return Play.Get<HUD>(game, "hud"); } }

    // New Game, then Level 01, then the fade into the level
    void StartLevel1()
    {
        // Each Press also plays one frame, so the menu reads one key before the next arrives.
        Play.Press(game, Keyboard.Key.Enter);
        Play.Press(game, Keyboard.Key.Enter);
        Play.Until(game, () => Play.State(game) == GameState.Level01);
    }

    EnemyProjectile StillShot(Vector2f position)
    {
        // A zero direction keeps the shot where it is placed, so it overlaps whatever sits at that
        // position on the next frame.
        EnemyProjectile shot = new EnemyProjectile(new Sprite(AssetManager.Instance.textures["HammerHeadSharkProjectile"]), 4, 0f);
        shot.Initialize();
        shot.SetSettings(position, 0f, new Vector2f(0f, 0f));
        return shot;
    }

    [Fact]
    public void TheMenuStartsLevel1WithTheHammerHeadShark()
    {
        StartLevel1();

        Assert.IsType<HammerHeadShark>(Boss);
        Assert.Equal(30000, Boss.GetHealth());
    }

    [Fact]
    public void PlayerShotsHitTheBossAndRaiseTheScore()
    {
        StartLevel1();

        // Until stops at the first frame where the score reaches 200. The assertion then rebuilds
        // the score from the health lost, in integer steps: with a player damage of 50 and a boss
        // score of 10, health 29000 gives 1000 / 50 * 10 = 200.
        Play.Until(game, () => Hud.GetScore() >= 200);

        // every hit takes the player's damage off the boss and adds the boss's score
        Assert.Equal((30000 - Boss.GetHealth()) / Player.GetPlayerDamage() * Boss.GetScore(), Hud.GetScore());
    }

    [Fact]
    public void EveryPlayerShotThatLeftTheScreenOrEndedItsHitGoesInOneFrame()
    {
        StartLevel1();
        PlayerProjectileEmitter emitter = Player.GetPlayerEmitter();
        List<PlayerProjectile> spent = new List<PlayerProjectile>();
        // Each round makes one shot far above the screen at y -800 and one whose hit has begun.
        // All six join the list only after the loop, so a single frame has to drop them all.
        for (int i = 0; i < 3; i++)
        {
            PlayerProjectile gone = new PlayerProjectile(true);
            gone.Initialize();
            gone.SetSettings(new Vector2f(0f, -800f), 0f, new Vector2f(0f, -1f));
            PlayerProjectile hit = new PlayerProjectile(true);
            hit.Initialize();
            hit.SetSettings(new Vector2f(0f, 0f), 0f, new Vector2f(0f, -1f));
            // The hit starts here, before the shots join the list, so its time runs from this
            // call.
            emitter.ProjectileCollide(hit, new Vector2f(0f, 0f));
            spent.Add(gone);
            spent.Add(hit);
        }
        emitter.GetProjectileList().AddRange(spent);
        // a hit shot goes 40 ms after its hit
        Thread.Sleep(50);

        // Frame steps 0.005 s by default, too short for the shots to move far, so the result rests
        // on the removal rules and not on movement.
        Play.Frame(game);

        // With spent.Contains as the predicate, the check fails if any of the six is still listed.
        Assert.DoesNotContain(emitter.GetProjectileList(), spent.Contains);
    }

    [Fact]
    public void ABossShotLowersThePlayersHealthAndIsRemoved()
    {
        StartLevel1();
        // the emitter runs once the boss has arrived, well after the player's first 1.5 s
        Play.Until(game, () => Boss.GetCollisionRect().Width > 0);
        // This is the emitter's own list, so a shot added to it is in play on the next frame.
        List<EnemyProjectile> shots = Boss.GetProjectileEmitter().GetProjectileList();
        EnemyProjectile shot = StillShot(Player.GetSpritePosition());
        shots.Add(shot);

        Play.Frame(game);

        // Health starts at 100, and a hit takes a tenth of the boss's damage; a damage of 100
        // would leave 90.
        Assert.Equal(100f - Boss.GetDamage() / 10f, Player.GetPlayerHealth());
        Assert.DoesNotContain(shot, shots);

        // the hit leaves the player invulnerable for a while: the next shot goes, the health stays
        EnemyProjectile nextShot = StillShot(Player.GetSpritePosition());
        shots.Add(nextShot);
        Play.Frame(game);
        Assert.Equal(100f - Boss.GetDamage() / 10f, Player.GetPlayerHealth());
        Assert.DoesNotContain(nextShot, shots);
    }

    [Fact]
    public void EachEvolutionScorePowersThePlayerUpOnce()
    {
        StartLevel1();
        // The cast of Stage02 adds exactly that evolution's score, so the score lands on its
        // threshold.
        Hud.AddScore((int)PlayerLevels.Evolutions.Stage02);

        // A second frame at the same score checks that the stage, once reached, gives no second
        // LEVEL UP text.
        Play.Frame(game);
        Play.Frame(game);

        Assert.Equal(PlayerLevels.Evolutions.Stage02, Play.Get<PlayerLevels.Evolutions>(Player, "currentStage"));
        Assert.Single(Play.Get<List<Text>>(Hud, "_textList"), text => text.DisplayedString == "LEVEL UP");
    }

    [Fact]
    public void ABombClearsTheBossShotsAndOneBombSprite()
    {
        StartLevel1();
        Boss.GetProjectileEmitter().GetProjectileList().Add(StillShot(new Vector2f(0f, 0f)));

        // Press plays one frame, so the bomb has done its work before the checks read the lists.
        Play.Press(game, Keyboard.Key.Space);

        Assert.Empty(Boss.GetProjectileEmitter().GetProjectileList());
        Assert.Single(Hud.GetPlayerBombsList());
    }

    [Fact]
    public void EscapePausesResumeGoesBackAndToMenuLeaves()
    {
        StartLevel1();
        // This is kept so the check after resuming can show the same Player object, where a
        // restart would make a new one.
        Player player = Player;
        // the pause key answers 1.5 s after the player starts
        Thread.Sleep(1600);

        Play.Press(game, Keyboard.Key.Escape);
        Assert.Equal(GameState.PauseMenu, Play.State(game));

        Play.Press(game, Keyboard.Key.Enter);
        Assert.Equal(GameState.Level01, Play.State(game));
        Assert.Same(player, Player);

        Play.Press(game, Keyboard.Key.Escape);
        // From the pause menu, two S presses and Enter pick the entry that leaves; Until then
        // waits through the change of scene.
        Play.Press(game, Keyboard.Key.S);
        Play.Press(game, Keyboard.Key.S);
        Play.Press(game, Keyboard.Key.Enter);
        Play.Until(game, () => Play.State(game) == GameState.MainMenu);
    }

    [Fact]
    public void RRestartsTheLevel()
    {
        StartLevel1();
        // Waiting for a first hit means that the zero score after R comes from a reset, not from a
        // level where nothing has happened yet.
        Play.Until(game, () => Hud.GetScore() > 0);
        Player player = Player;
        // the restart key answers 3 s after the player starts
        Thread.Sleep(3000);

        Play.Press(game, Keyboard.Key.R);

        Assert.NotSame(player, Player);
        Assert.Equal(0, Hud.GetScore());
        Assert.Equal(30000, Boss.GetHealth());
        Assert.Equal(GameState.Level01, Play.State(game));
    }

    [Fact]
    public void TheEndOfALevelSavesTheBestUnlocksTheNextAndShowsTheMenu()
    {
        // Known save contents: a best of 0 for every level and only the first level unlocked, so
        // the checks below see exactly what the end of the level changed.
        File.WriteAllLines("assets/highscore.txt", new[] { "0", "0", "0", "0", "0" });
        File.WriteAllLines("assets/unlockedLevels.txt", new[] { "True", "False", "False", "False", "False" });
        StartLevel1();
        Hud.AddScore(505);
        // Taking the full 30000 health away makes the next frame end the level with a score of
        // 505.
        Boss.DamageBoss(30000);

        Play.Frame(game);

        Assert.Equal(GameState.Endscreen, Play.State(game));
        // Index 0 of each file belongs to the first level and index 1 to the second, which this
        // win unlocks.
        Assert.Equal("505", File.ReadAllLines("assets/highscore.txt")[0]);
        Assert.Equal("True", File.ReadAllLines("assets/unlockedLevels.txt")[1]);
        Assert.Equal(505, Hud.GetHighscore());

        // The end screen returns to the menu on its own, and its texts are read once it has.
        Play.Until(game, () => Play.State(game) == GameState.MainMenu);
        // the score counted up in steps of 10 stops at the real score, and beat the old best of 0
        List<string> endTexts = Play.Get<List<Text>>(Play.Get<Endscreen>(game, "endscreen"), "_textList").ConvertAll(text => text.DisplayedString);
        Assert.Equal(new[] { "Highscore: 0", "Score: 505", "New Highscore: 505" }, endTexts);
        MainMenu menu = Play.Get<MainMenu>(game, "mainMenu");
        Assert.Equal("Highscore: 505", Play.Get<Text>(menu, "level01Highscore").DisplayedString);
        Assert.True(Play.Get<List<bool>>(menu, "_levelUnlockedList")[1]);
    }

    [Fact]
    public void ALockedLevelDoesNotStartAndAnUnlockedOneStartsItsBoss()
    {
        // Level 2 is locked and level 3 is unlocked. UpdateHighscore is called before any key is
        // pressed, because the choices below depend on what the file says.
        File.WriteAllLines("assets/unlockedLevels.txt", new[] { "True", "False", "True", "False", "False" });
        Play.Get<MainMenu>(game, "mainMenu").UpdateHighscore();
        // Enter opens the level list, and S moves from Level 01 to Level 02.
        Play.Press(game, Keyboard.Key.Enter);
        Play.Press(game, Keyboard.Key.S);

        Play.Press(game, Keyboard.Key.Enter);
        // A locked level sets no next scene, so nextScene stays null and the game stays in the
        // menu.
        Assert.Null(Play.Get<GameState?>(game, "nextScene"));

        Play.Press(game, Keyboard.Key.S);
        Play.Press(game, Keyboard.Key.Enter);
        Play.Until(game, () => Play.State(game) == GameState.Level03);
        // Reaching Level03 shows that the S press skipped over the locked level, and the Kraken is
        // the boss of level 3.
        Assert.IsType<Kraken>(Boss);
    }

    [Fact]
    public void QuitGameClosesTheWindow()
    {
        // From the first menu entry, two S presses and Enter choose Quit Game, and that frame
        // closes the window.
        Play.Press(game, Keyboard.Key.S);
        Play.Press(game, Keyboard.Key.S);
        Play.Press(game, Keyboard.Key.Enter);

        Assert.False(Play.Get<RenderWindow>(game, "window").IsOpen);
    }
}
