using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start does: a fresh launch with its own prefs file, then commands.
/// Each test reads what the game logged.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringBuilder log = new StringBuilder();
    protected readonly string prefsFile = Path.GetTempFileName();

    protected Play()
    {
        Host.Output = line => log.AppendLine(line);
    }

    /// <summary>Launches the game (scene "menu") on this test's prefs file; a second call is a restart.</summary>
    protected void Launch(params string[] prefs)
    {
        if (prefs.Length > 0) File.WriteAllLines(prefsFile, prefs);
        Game.Start(prefsFile);
    }

    /// <summary>Runs commands and returns what the game logged while they ran.</summary>
    protected string Run(params string[] commands)
    {
        int from = log.Length;
        Game.RunScript(commands);
        return log.ToString(from, log.Length - from);
    }

    protected string Log => log.ToString();

    public void Dispose()
    {
        Host.Output = Console.WriteLine;
        File.Delete(prefsFile);
    }
}
