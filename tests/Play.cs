using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from the host's scene 0 with cleared settings and round flags, and drives the
/// game with the commands a user types. The engine's state is global, as in Unity.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Random.InitState(0);
        GameConstants.isGameStarts = GameConstants.isGamePaused = GameConstants.isGameOver = GameConstants.isGameCompleted = false;
        Engine.quitting = false;
        Host.Start();
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>From the main menu into a round of the mode and level, up to the first wave.</summary>
    protected static void StartRound(string mode, int level = 1)
    {
        Run("MainMenu.Btn_Play", "ModeSelection." + mode);
        if (mode != "Btn_SurvivalMode")
        {
            Run("Level" + level + ".LevelClicked");
        }
        Run("GetFreeMissiles.Btn_Next", "wait 1.1");
    }

    /// <summary>Fires missiles a second apart until the condition holds; fails after a minute.</summary>
    protected static void FireUntil(Func<bool> done)
    {
        for (int i = 0; i < 60 && !done(); i++)
        {
            Run("FireMissile.Btn_FireMissile", "wait 1");
        }
        Assert.True(done());
    }

    protected string Printed => output.ToString();

    protected void ClearPrinted() => output.GetStringBuilder().Clear();

    /// <summary>The lines appear in this order in what was printed.</summary>
    protected void AssertPrintedInOrder(params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            at = Printed.IndexOf(line, at, StringComparison.Ordinal);
            Assert.True(at >= 0, "not printed in order: " + line);
            at += line.Length;
        }
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string[] Screens() =>
        GameObject.Find("Canvas").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name).ToArray();

    protected static GameObject[] Enemies() => GameObject.FindGameObjectsWithTag("Enemy");

    protected static float DistanceToPlayer(Component c) => Vector3.Distance(c.transform.position, GameObject.Find("Player").transform.position);
}
