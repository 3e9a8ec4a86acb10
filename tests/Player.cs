using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Starts the built example as a child process in a folder of its own (its own PlayerPrefs.txt and
/// Player.log), types the commands and keeps what it printed.
/// </summary>
public sealed class Player
{
    public readonly string folder = Directory.CreateTempSubdirectory("three-jumps-").FullName;
    public string[] lines;
    public string log;
    /// <summary>The system language the example runs under, e.g. ja_JP.UTF-8; null keeps this one's.</summary>
    public string language;

    /// <summary>Writes PlayerPrefs.txt first, a key a line: name, type and value, as a returning player's would be.</summary>
    public Player Saved(params string[] prefs)
    {
        File.WriteAllLines(Path.Combine(folder, "PlayerPrefs.txt"), prefs.Select(p => p.Replace(' ', '\t')));
        return this;
    }

    public Player Play(int seed, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), seed.ToString() })
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        if (language != null) start.Environment["LANG"] = start.Environment["LC_ALL"] = language;
        using var process = Process.Start(start);
        var errors = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        lines = process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        process.WaitForExit();
        Assert.Equal("", errors.Result);
        log = File.ReadAllText(Path.Combine(folder, "Player.log"));
        return this;
    }

    /// <summary>The last status line that shows the given text.</summary>
    public string Last(string text) => lines.Last(l => l.Contains(text));

    /// <summary>What the game saved on quit.</summary>
    public string Prefs => File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
}
