using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with empty preferences, an English system, a store that declines and ads that
/// finish; it drives the player as a user would, by typed lines, and reads what was printed.
/// </summary>
public abstract class PlayTest
{
    protected PlayTest()
    {
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        UnityPurchasing.storePays = false;
        Advertisement.testShowResult = ShowResult.Finished;
        Advertisement.testIsSupported = true;
    }

    /// <summary>Launches the build, types the lines, and returns what the program printed.</summary>
    protected static string Launch(string build, params string[] lines)
    {
        return Capture(() => Player.Launch(build)) + Type(lines);
    }

    protected static string Type(params string[] lines)
    {
        return Capture(() => Array.ForEach(lines, Player.Type));
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
