// Starts the game as the example does and plays it with the example's commands. The scene and the
// engine are one per process, so the tests run one at a time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Player
{
    /// <summary>
    /// A port with nothing on it: the score server is down unless a test starts one.
    /// </summary>
    static readonly int closedPort = StoppedServer();

    static Player()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
    }

    static int StoppedServer()
    {
        ScoreServer server = new ScoreServer(0);
        server.Stop();
        return server.Port;
    }

    /// <summary>
    /// A new start of the app: a new player unless the save is kept, reaching the server given.
    /// </summary>
    public static Game Start(bool game2 = false, bool keepSave = false, ScoreServer server = null)
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + (server != null ? server.Port : closedPort));
        Engine.Unload();
        GameController.running = false;
        if (!keepSave)
            PlayerPrefs.DeleteAll();
        return new Game(game2);
    }

    /// <summary>
    /// Waits for an enemy to come within reach and swipes toward it.
    /// </summary>
    public static string KillNext(Game game)
    {
        for (int i = 0; i < 100; i++)
        {
            string near = game.Enemies().FirstOrDefault(e => float.Parse(e.Split(' ')[1], CultureInfo.InvariantCulture) <= 2.5f);
            if (near != null)
                return game.Run("swipe " + near.Split(' ')[0]);
            game.Run("wait 0.1");
        }
        throw new Exception("no enemy came within reach");
    }

    /// <summary>
    /// Plays a round with the given kills, then lets an enemy reach the hero. Bonus enemies do no
    /// harm, so on the bonus map the hero kills on until a level up brings another map.
    /// </summary>
    public static string Round(Game game, int kills = 0)
    {
        game.Run("click Play");
        for (int i = 0; i < kills; i++)
            KillNext(game);
        string screen = game.Run("wait 8");
        for (int i = 0; i < 40 && !screen.Contains(" Play "); i++)
            screen = screen.Contains("map: BonusMap") ? KillNext(game) : game.Run("wait 8");
        return screen;
    }

    /// <summary>
    /// What the screen shows beside the label.
    /// </summary>
    public static string Value(string screen, string label) => screen.Split("\n" + label + ": ")[1].Split('\n')[0];

    public static void Save(string key, string value) => SecurePlayerPrefs.SetString(key, value, Items.KEY);
}
