using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SFML.Graphics;
using SFML.System;
using Xunit;

// The emitters' rules that the boss fights rest on
public class EmitterTests : IDisposable
{
    // the game loads the textures that the emitters use
    readonly Game game = Play.NewGame();

    public void Dispose()
    {
        Play.Get<RenderWindow>(game, "window").Close();
    }

    static Texture Texture(string name)
    {
        return AssetManager.Instance.textures[name];
    }

    // Runs one attack with the shots held still; returns the shot count after each change of it
    static List<int> RunAttack(EnemyProjectileEmitter emitter, int attackMove, Action eachFrame = null)
    {
        List<int> counts = new List<int>();
        Stopwatch sw = Stopwatch.StartNew();
        emitter.SetAttackMove(attackMove);
        do
        {
            emitter.Update(0f);
            eachFrame?.Invoke();
            int count = emitter.GetProjectileList().Count;
            if (count > 0 && (counts.Count == 0 || counts[counts.Count - 1] != count))
                counts.Add(count);
            Assert.True(sw.ElapsedMilliseconds < 8000, "the attack never finished");
        }
        while (!emitter.GetAttackFinished());
        return counts;
    }

    [Fact]
    public void HammerHeadCircularBulletsFireThreeWavesOfTenThenFinish()
    {
        HammerHeadSharkProjectileEmitter emitter = new HammerHeadSharkProjectileEmitter(new Vector2f(0, 300), Texture("HammerHeadSharkProjectile"), 4, 1000,
                                                                                        new Vector2f(-100, -170), new Vector2f(100, -170));
        emitter.Initialize();
        Stopwatch sw = Stopwatch.StartNew();

        List<int> waves = RunAttack(emitter, 0);

        Assert.Equal(new[] { 10, 20, 30 }, waves);
        Assert.True(sw.ElapsedMilliseconds >= 1200);
    }

    [Fact]
    public void SharknadoOmegablasterHoldsTheBossUntilItEnds()
    {
        SharknadoProjectileEmitter emitter = new SharknadoProjectileEmitter(new Vector2f(0, 300), Texture("SharknadoProjectile"), 4, 1000);
        emitter.Initialize();
        List<bool> stops = new List<bool>();

        List<int> waves = RunAttack(emitter, 2, () =>
        {
            if (stops.Count == 0 || stops[stops.Count - 1] != emitter.GetStopBoss())
                stops.Add(emitter.GetStopBoss());
        });

        // held from the start, released only as the attack ends, after eight blasts of eight sharks
        Assert.Equal(new[] { true, false }, stops.SkipWhile(stop => !stop));
        Assert.Equal(Enumerable.Range(1, 8).Select(wave => wave * 8), waves);
    }

    [Fact]
    public void EverySharkOfTheSharknadosVolleysFacesWhereItFlies()
    {
        SharknadoProjectileEmitter emitter = new SharknadoProjectileEmitter(new Vector2f(0, 300), Texture("SharknadoProjectile"), 4, 1000);
        emitter.Initialize();
        emitter.SetAttackMove(0);
        Stopwatch sw = Stopwatch.StartNew();
        // a straight volley at 200 ms, a diagonal one at 800 ms
        while (emitter.GetProjectileList().Count < 8 && sw.ElapsedMilliseconds < 3000)
            emitter.Update(0f);

        Assert.Equal(8, emitter.GetProjectileList().Count);
        foreach (EnemyProjectile shark in emitter.GetProjectileList())
        {
            Vector2f start = shark.GetSprite().Position;
            shark.Update(0.01f);
            Vector2f step = shark.GetSprite().Position - start;
            // the shark art faces down at rotation 0
            float facing = Utils.ToDegrees(Utils.AngleBetween(new Vector2f(0, 0), step)) - 90f;
            Assert.Equal(0f, ((facing - shark.GetSprite().Rotation) % 360f + 360f) % 360f, 3);
        }
    }

    [Fact]
    public void KrakenWhipSweepsStayWithinItsSevenDirections()
    {
        KrakenProjectileEmitter emitter = new KrakenProjectileEmitter(new Vector2f(0, 300), Texture("KrakenProjectile"), 4, 1000);
        emitter.Initialize();
        Vector2f[] directions = new[] { new Vector2f(-3, 1), new Vector2f(-2, 2), new Vector2f(-1, 3), new Vector2f(0, 1),
                                        new Vector2f(1, 3), new Vector2f(2, 2), new Vector2f(3, 1) }.Select(Utils.Normalize).ToArray();

        RunAttack(emitter, 2);

        // nine sweeps of four shots; one step of 1/600 s at speed 600 moves a shot by its direction
        List<EnemyProjectile> shots = emitter.GetProjectileList();
        Assert.Equal(36, shots.Count);
        foreach (EnemyProjectile shot in shots)
        {
            Vector2f start = shot.GetSprite().Position;
            shot.Update(1f / 600f);
            Vector2f step = shot.GetSprite().Position - start;
            Assert.Contains(directions, direction => MathF.Abs(direction.X - step.X) < 0.001f && MathF.Abs(direction.Y - step.Y) < 0.001f);
        }
    }

    [Fact]
    public void KrakenTornadoesComeOnEachMarkOfTheirMoveWhateverTheFrameRate()
    {
        KrakenProjectileEmitter emitter = new KrakenProjectileEmitter(new Vector2f(0, 300), Texture("KrakenProjectile"), 4, 1000);
        emitter.Initialize();

        // a frame every 7 ms or so, which rarely lands on a whole 750 ms mark
        List<int> shots = RunAttack(emitter, 1, () => Thread.Sleep(7));

        // one at 0 ms and at each mark up to the first after 3000 ms, which tells the boss
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, shots);
        Assert.True(emitter.GetNearlyAttackFinished());
    }

    [Fact]
    public void ABouncingShotTurnsAtTheEdgeWhileAPlainOneIsDropped()
    {
        // a plain Boss's emitter, with too long an interval to shoot itself
        EnemyProjectileEmitter emitter = new EnemyProjectileEmitter(new Vector2f(0, 300), Texture("KrakenProjectile"), 4, int.MaxValue, 200f);
        emitter.Initialize();
        EnemyProjectile tornado = new EnemyProjectile(new Sprite(Texture("SharknadoProjectile")), 4, 450f, true);
        EnemyProjectile plain = new EnemyProjectile(new Sprite(Texture("KrakenProjectile")), 4, 450f);
        tornado.Initialize();
        plain.Initialize();
        tornado.SetSettings(new Vector2f(250, 0), 0f, new Vector2f(1, 0));
        plain.SetSettings(new Vector2f(250, 100), 0f, new Vector2f(1, 0));
        emitter.GetProjectileList().Add(tornado);
        emitter.GetProjectileList().Add(plain);

        for (int i = 0; i < 50; i++)
            emitter.Update(0.02f);

        Assert.Equal(new[] { tornado }, emitter.GetProjectileList());
        Assert.True(tornado.GetSprite().Position.X < 250);
    }
}
