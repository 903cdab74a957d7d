using System;
using System.Diagnostics;
using System.Reflection;
using SFML.Graphics;
using SFML.Window;
using Xunit;

// The windows, AssetManager and InputManager are shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as Run does, a frame at a time, and presses keys through InputManager's own handlers
static class Play
{
    public static Game NewGame()
    {
        Game game = new Game();
        game.Initialize();
        return game;
    }

    // A private field of the game's own objects, looked up through their base classes
    public static T Get<T>(object owner, string field)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (info != null)
                return (T)info.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, field);
    }

    // Presses and releases the key, then plays the frame that reads it
    public static void Press(Game game, Keyboard.Key key)
    {
        Handler("OnKeyDown").Invoke(InputManager.Instance, new object[] { null, new KeyEventArgs(key) });
        Handler("OnKeyUp").Invoke(InputManager.Instance, new object[] { null, new KeyEventArgs(key) });
        Frame(game);
    }

    static MethodInfo Handler(string name)
    {
        return typeof(InputManager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    // Updates frames, with the real time between them, until the condition holds. Every tenth is
    // drawn too: under Xvfb a drawn frame is slow, and the fades count frames.
    public static void Until(Game game, Func<bool> condition, int timeoutMs = 20000)
    {
        Stopwatch clock = Stopwatch.StartNew();
        Stopwatch frame = Stopwatch.StartNew();
        for (int frames = 0; !condition(); frames++)
        {
            Assert.True(clock.ElapsedMilliseconds < timeoutMs, "timed out");
            float deltaTime = (float)frame.Elapsed.TotalSeconds;
            frame.Restart();
            if (frames % 10 == 0)
                Frame(game, deltaTime);
            else
                game.Update(deltaTime);
        }
    }

    // One frame as Run makes it
    public static void Frame(Game game, float deltaTime = 0.005f)
    {
        RenderWindow window = Get<RenderWindow>(game, "window");
        game.Update(deltaTime);
        window.Clear();
        game.Draw();
        window.Display();
    }

    public static GameState State(Game game)
    {
        return Get<GameStateManager>(game, "gameStateManager").GetCurrentState();
    }
}
