// The start: registers the scenes, boots scene 0 and plays the player's commands from standard input,
// one a line, printing a status line after each. Usage: dotnet run --project example [seed]
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0], CultureInfo.InvariantCulture));
        Host.AddScene("boot", Scenes.Boot);
        Host.AddScene("main_threeJumpings", Scenes.ThreeJumpings);
        Host.Boot();
        Host.Frame();
        Host.Frame();
        Status();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Play(words);
            Status();
        }
        Host.Quit();
    }

    static float Number(string[] words, int i) => float.Parse(words[i], CultureInfo.InvariantCulture);

    static void Play(string[] words)
    {
        switch (words[0])
        {
            case "press":
            case "move":
            case "release":
                Host.SetMouse(words[0] != "release", Number(words, 1), Number(words, 2));
                Host.Frame();
                return;
            case "wait":
                Host.Run(Number(words, 1));
                return;
            case "pause":
            case "resume":
                Host.Pause(words[0] == "pause");
                Host.Frame();
                return;
        }
        if (!Scenes.buttons.TryGetValue(words[0], out var button)) Console.WriteLine("unknown command: " + words[0]);
        else if (!button.button.activeInHierarchy) Console.WriteLine(words[0] + ": button not shown");
        else EventSystem.tap = button.tap;
        // The tap's frame, then one more, so that what the tap showed has started.
        Host.Frame();
        Host.Frame();
    }

    /// <summary>Game and player status, height, the gauge (pivot, target size as drawn, power), then each shown text and picture, and the markers in view.</summary>
    static void Status()
    {
        var gm = UnityEngine.Object.FindObjectOfType<GameMaster>();
        var cb = gm.characterBehavior;
        var parts = new List<string>
        {
            string.Format(CultureInfo.InvariantCulture, "{0} {1} height {2:0.0} pivot {3:0.00} target {4:0.00} power {5:0.00}",
                gm.gameStatus, cb.playerStatus, cb.transform.position.y, cb.pivotPoint, cb.jgc.image_target.sizeDelta.y / 400f, cb.power)
        };
        foreach (var graphic in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            if (graphic is Text text) parts.Add(text.name + ": " + text.text);
            else if (graphic is Image image && image.sprite != null && image.color.a >= 0.005f)
                parts.Add(image.name + " [" + image.sprite.name + (image.color.a < 1f ? " " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "") + "]");
        }
        // The text meshes in the world (the height markers) that Main Camera sees, with their height.
        var view = gm.cameraBehavior.GetComponent<Camera>();
        foreach (var mark in UnityEngine.Object.FindObjectsOfType<TextMesh>())
        {
            var p = RectTransformUtility.WorldToScreenPoint(view, mark.transform.position);
            if (mark.text != "" && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height)
                parts.Add(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0}: {2}", mark.name, mark.transform.position.y, mark.text));
        }
        Console.WriteLine(string.Join(" | ", parts));
    }
}
