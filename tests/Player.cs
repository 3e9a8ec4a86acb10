using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Starts the built example as a child process in a folder of its own (its own PlayerPrefs.txt and
/// Player.log), types the commands and keeps what it printed.
/// </summary>
sealed class Player
{
    public readonly string folder = Directory.CreateTempSubdirectory("three-jumps-").FullName;
    public string[] lines;
    public string log;

    public Player Play(int seed, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), seed.ToString() })
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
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
}
