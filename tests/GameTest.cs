using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the real scenes of start/ with the commands a user types.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest() { Engine.Out = log; }

    public void Dispose() { Engine.Out = Console.Out; }

    /// <summary>Starts a scene with saved prefs given as "key=int" or "key=s:text" pairs.</summary>
    protected static void Start(string scene, params string[] prefs)
    {
        var file = Path.GetTempFileName();
        File.WriteAllLines(file, prefs.Select(p => p.Split('=')).Select(p =>
            p[0] + (p[1].StartsWith("s:") ? "\ts\t" + p[1][2..] : p[1].Contains('.') ? "\tf\t" + p[1] : "\ti\t" + p[1])));
        Host.Start(scene, file);
        File.Delete(file);
    }

    protected static string Do(params string[] commands) => string.Concat(commands.Select(Host.Do));

    protected static string Show() => Host.Do("show");

    /// <summary>From the home: mode menu, the mode, the level's button.</summary>
    protected static void StartLevel(string mode, int level, params string[] prefs)
    {
        Start("Classic", prefs);
        Do("click Play", "wait 1", "click " + mode, "wait 1", "click Level#" + level, "wait 0.5");
    }

    protected static Vector3 PlayerAt => GameDataController.Instance.Player.transform.position;

    /// <summary>World centre of cell [row, col] on the 7 by 9 game levels.</summary>
    protected static void AssertAtCell(int row, int col)
    {
        Assert.Equal(0.3857f + col * 0.7714f, PlayerAt.x, 2);
        Assert.Equal(0.3889f + row * 0.7778f, PlayerAt.y, 2);
    }
}
