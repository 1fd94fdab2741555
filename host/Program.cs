// The start: loads a scene, reads input lines and runs frames, printing actions and the run's state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static readonly string[] SceneNames = { "menu", "level", "tutorial" };

    public static int Main(string[] args)
    {
        // With no argument the scene defaults to "level"; a name not in SceneNames gives -1 and
        // the run exits with code 2 before any scene is built.
        int scene = Array.IndexOf(SceneNames, args.Length > 0 ? args[0] : "level");
        if (scene < 0)
        {
            Console.Error.WriteLine("usage: dotnet run --project host -- menu|level|tutorial < input");
            return 2;
        }
        var game = new Game(scene, Console.Out);
        string line;
        while ((line = Console.In.ReadLine()) != null) game.Run(line);
        return 0;
    }
}

public class Game
{
    readonly TextWriter output;
    public int Frame;

    public Game(int scene, TextWriter output)
    {
        this.output = output;
        // The scene builders are registered before Engine.Start is given the index, which matches
        // the order of SceneNames.
        Scenes.Register();
        Engine.Start(scene);
        // Frame is read when the action is sent, and Run increments it before each Engine.Step, so
        // an action is printed with the number of the step it happened in.
        ActionManager.Instance.ActionSent += action => output.WriteLine("frame=" + Frame + " action=" + action.GetActionName());
    }

    /// <summary>One input line: "&lt;frames&gt; [held ...]", held being a button, Horizontal=v, key=KeyCode or, last, click=label.</summary>
    public void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string click = null;
        int at = line.IndexOf("click=", StringComparison.Ordinal);
        if (at >= 0)
        {
            // click= is cut off first and takes the rest of the line, so a label may hold spaces:
            // "3 Jump click=Start Game" gives click "Start Game" and leaves "3 Jump " to split.
            click = line.Substring(at + 6);
            line = line.Substring(0, at);
        }
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int frames = 0;
        var held = new List<string>();
        float horizontal = 0;
        KeyCode key = 0;
        // The loop stops at the first word that fails to parse; a later key= replaces an earlier
        // one, and pressed follows whether that last key parsed.
        bool pressed = false, read = words.Length > 0 && int.TryParse(words[0], out frames);
        for (int i = 1; read && i < words.Length; i++)
        {
            if (words[i].StartsWith("Horizontal="))
                read = float.TryParse(words[i].Substring(11), NumberStyles.Float, CultureInfo.InvariantCulture, out horizontal);
            else if (words[i].StartsWith("key="))
                read = pressed = Enum.TryParse(words[i].Substring(4), out key);
            else
                held.Add(words[i]);
        }
        if (!read)
        {
            // The skipped text is the line without its click part.
            output.WriteLine("skipped: " + line);
            return;
        }
        // A count of zero or less runs no step but still prints the status.
        for (int i = 0; i < frames; i++)
        {
            // Held buttons and Horizontal apply on every frame; the key and the click only on the
            // first, so "3 Fire key=Space" holds Fire for three frames and presses Space once.
            Input.Set(held, horizontal, pressed && i == 0 ? key : (KeyCode?)null, i == 0 ? click : null);
            Frame++;
            Engine.Step();
        }
        output.WriteLine(Status());
    }

    public string Status()
    {
        GameObject manager = GameObject.Find("LevelManager");
        // Scenes without a LevelManager, such as the menu, report only the frame.
        if (!manager) return "frame=" + Frame;
        LevelManager level = manager.GetComponent<LevelManager>();
        Player_behaviour player = level.Player;
        string status = string.Format(CultureInfo.InvariantCulture, "frame={0} state={1} x={2:0.0} score={3} health={4} special={5} enemies={6}",
            Frame, player.GetState(), player.transform.position.x, player.Score, player.Health, player.SpecialMeterAmount, level.Enemies.Count);
        GameObject text = GameObject.Find("missionText");
        // Only the tutorial builds missionText; its text is added in quotes.
        return text ? status + " text=\"" + text.GetComponent<Text>().text + "\"" : status;
    }
}
