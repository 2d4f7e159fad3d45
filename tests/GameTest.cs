using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, with its own preferences file, and plays it with the example's
/// commands; the engine is one static world, so the tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    /// <summary>Starts the scene, as the program does; a second call is the next start, with the same preferences.</summary>
    protected void Start(string scene)
    {
        Scenes.Setup(prefs);
        EngineHost.LoadScene(scene);
        Do("frames 2");
    }

    public void Dispose() => File.Delete(prefs);

    protected static string Do(params string[] commands) => string.Concat(commands.Select(Player.Do));
    protected static string[] Shown() => Do("show").Split('\n', StringSplitOptions.RemoveEmptyEntries);
    protected static void Click(string label) => Do("click " + label, "frames 2");
    protected static void Frames(int count) => Do("frames " + count);

    protected static game_controller Game => GameObject.Find("Main Camera").GetComponent<game_controller>();
    protected static traffic_car Traffic => GameObject.Find("Main Camera").GetComponent<traffic_car>();
    protected static GameObject Car => ApplicationModel.car;
    protected static float Kmh => Car.GetComponent<Drivetrain>().velo * 3.6f;

    /// <summary>From the garage: Play, a traffic mode, a location picture, then the fade into the run.</summary>
    protected static void StartRun(string mode = "Two Way", string location = "311 400")
    {
        Click("Play");
        Click(mode);
        Click(location);
        Frames(400);
    }

    /// <summary>Moves the player's car across the road to x, keeping its height and distance.</summary>
    protected static void Sideways(float x) => Car.transform.position = new Vector3(x, Car.transform.position.y, Car.transform.position.z);

    /// <summary>Puts the player's car on the hard shoulder, clear of every lane, to drive fast without traffic.</summary>
    protected static void Shoulder() => Sideways(5.9f);

    /// <summary>Lets frames pass until the condition holds, at most the given number.</summary>
    protected static bool Until(Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames && !condition(); i++) Frames(1);
        return condition();
    }

    /// <summary>Takes a parked traffic car and puts it on the road in the lane of its marker, still when asked.</summary>
    protected static GameObject Place(string model, float x, float ahead, GameObject marker, bool still = false)
    {
        GameObject bot = Traffic.cars.First(c => c.name.StartsWith(model) && !c.GetComponent<MouseCarController>().isEnabled && c != Car);
        Traffic.enable(new Vector3(x, 0.8f, Car.transform.position.z + ahead), bot, Vector3.zero);
        bot.GetComponent<MouseCarController>().target_1 = marker.transform;
        bot.GetComponent<MouseCarController>().isEnabled = !still;
        return bot;
    }
}
