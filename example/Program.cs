// The host's part of the engine at run time: it loads a scene and feeds the player's commands, one a
// line from standard input, to the engine stand-in. Logs go to standard error; `show`, `cars` and
// `look` print to standard output.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument the traffic game starts; any other name must be one of the parking
        // scenes, or the list of scenes goes to standard error and the exit code is 2.
        string scene = args.Length > 0 ? args[0] : "traffic";
        if (scene != "traffic" && !Scenes.parking_scenes.Contains(scene))
        {
            Console.Error.WriteLine("Scenes: traffic, " + string.Join(", ", Scenes.parking_scenes));
            return 2;
        }
        // Setup resets the engine and restores every static field of the game's scripts to its
        // starting value, so it has to come before the scene is loaded.
        Scenes.Setup("playerprefs.txt");
        // Reset inside Setup seeds the random generator with 1, so reseeding from the tick count
        // here makes each run's random draws differ.
        UnityEngine.Random.InitState(Environment.TickCount);
        EngineHost.LoadScene(scene);
        string line;
        // Each line is one command until input ends; frames only pass when a frames command asks
        // for them.
        while ((line = Console.ReadLine()) != null)
        {
            // Only ArgumentException is reported and skipped, so the next line is still read.
            try { Console.Write(Player.Do(line)); }
            catch (ArgumentException e) { Console.Error.WriteLine(e.Message); }
        }
        return 0;
    }
}

/// <summary>The player's commands; see the README for the list.</summary>
public static class Player
{
    public static string Do(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return string.Empty;
        // rest is the text after the command word with its inner spacing kept: for "press  Play
        // Again " it is "Play  Again".
        string rest = command.Trim().Substring(w[0].Length).Trim();
        switch (w[0])
        {
            case "frames":
                EngineHost.RunFrames(int.Parse(w[1]));
                break;
            case "click":
                // Exactly two words that read as numbers give a GUI point; anything else is a
                // label looked up in the last frame's drawing. So "click 40 60" taps (40, 60), and
                // "click Start" taps the centre of where Start was drawn.
                EngineHost.Tap(w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    ? new Vector2(x, number(w[2])) : on_screen(rest).center);
                break;
            case "press":
                Button button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null) throw new ArgumentException("No button " + rest + " is shown.");
                button.onClick.Invoke();
                break;
            case "down":
                // With two numbers after the finger, the touch lands at that point; with a name,
                // it lands at the centre of that touch button.
                EngineHost.TouchDown(int.Parse(w[1]), w.Length == 4 ? new Vector2(number(w[2]), number(w[3])) : touch_button(w[2]));
                break;
            case "move":
                EngineHost.TouchMove(int.Parse(w[1]), new Vector2(number(w[2]), number(w[3])));
                break;
            case "up":
                EngineHost.TouchUp(int.Parse(w[1]));
                break;
            case "tilt":
                EngineHost.Tilt(number(w[1]));
                break;
            case "axis":
                EngineHost.SetAxis(w[1], number(w[2]));
                break;
            case "type":
                EngineHost.TypeText(rest);
                break;
            case "show":
                return string.Concat(EngineHost.Drawn.Select(d => flat(d.text) + "\n"));
            case "cars":
                // Each active car with a drivetrain is listed. Its speed is velo times 3.6, so
                // 16.7 gives 60 km/h, and a kinematic body shows 0.
                return string.Concat(EngineHost.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Drivetrain>() != null)
                    .Select(o => $"{o.name} {o.transform.position} {(o.GetComponent<Rigidbody>().isKinematic ? 0f : Mathf.Abs(o.GetComponent<Drivetrain>().velo) * 3.6f):F0} km/h\n"));
            case "look":
                // Objects whose names start with the given text, each with the colour of its first
                // renderer and, where it has a light, whether that light is on.
                return string.Concat(EngineHost.Objects.Where(o => o.name.StartsWith(rest, StringComparison.Ordinal))
                    .Select(o => $"{o.name} {(o.activeInHierarchy ? "shown" : "hidden")} {o.transform.position}"
                        + (o.GetComponentsInChildren<Renderer>().FirstOrDefault() is Renderer r ? " " + r.material.color : "")
                        + (o.GetComponent<Light>() is Light l ? (l.enabled ? " lit" : " unlit") : "") + "\n"));
            default:
                throw new ArgumentException("Unknown command: " + command);
        }
        return string.Empty;
    }

    static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// A null separator splits on any whitespace, so a line break and spaces between two words
    /// become one space.
    /// </summary>
    static string flat(string text) => string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

    /// <summary>Where the last frame drew the label: a button first, then any text; a whole match before a prefix.</summary>
    static Rect on_screen(string label)
    {
        // Among the texts that start with the label, an exact match sorts first and then buttons.
        // For the label Play, with a button Play again and a text Play, the text wins.
        var found = EngineHost.Drawn.OrderBy(d => flat(d.text) == flat(label) ? 0 : 1).ThenBy(d => d.button ? 0 : 1)
            .FirstOrDefault(d => flat(d.text).StartsWith(flat(label), StringComparison.Ordinal));
        // When nothing matches, FirstOrDefault gives a default tuple, and its null text marks that
        // case.
        if (found.text == null) throw new ArgumentException("No " + label + " is shown.");
        return found.rect;
    }

    /// <summary>The centre of a touch button, in touch coordinates (pixels from the bottom-left).</summary>
    static Vector2 touch_button(string name)
    {
        GUITexture texture = GameObject.Find(name)?.GetComponent<GUITexture>();
        if (texture == null) throw new ArgumentException("No touch button " + name + " is shown.");
        return texture.GetScreenRect().center;
    }
}
