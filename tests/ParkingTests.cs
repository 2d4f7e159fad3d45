/*
 * Plays the parking levels the way a player would and checks what the screen shows. Each test
 * starts a level and drives the car by setting the Vertical and Horizontal axes and letting frames
 * pass. It then checks the texts shown, the best time stored under timeLeft1, the scene that is
 * loaded and the bay flags. Game time runs at 60 frames a second, so frame counts below read as
 * seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The parking game: its job, then the rules of a level.</summary>
public class ParkingTests : GameTest
{
    /// <summary>
    /// The player's car in the parking levels is the object named player; the tests read its
    /// position and its newcolide2 flags.
    /// </summary>
    static GameObject Parked => GameObject.Find("player");

    /// <summary>Reverses slowly until the text shows, then lets the car roll to a stop.</summary>
    static bool ReverseUntil(string text)
    {
        // A gentle reverse, held for at most 600 frames (ten seconds of game time), then released
        // so that the car is not driving when the next click is made.
        Do("axis Vertical -0.3");
        bool shown = Until(() => Shown().Any(t => t.StartsWith(text)), 600);
        Do("axis Vertical 0");
        return shown;
    }

    [Fact]
    public void Reversing_into_the_bay_wins_and_next_level_stores_the_time_and_loads_the_next_level()
    {
        Start("unitycar222");
        Assert.Contains("Park between Yellow and RED car", Shown());
        // The win text carries the parking time in whole seconds, and Next Level must store that
        // same 4 under timeLeft1 before the third scene loads two frames later.
        Assert.True(ReverseUntil("You have done it in 4s"));
        Click("Next Level");
        Assert.Equal(4, PlayerPrefs.GetInt("timeLeft1"));
        Frames(2);
        Assert.Equal("third", Application.loadedLevelName);
        Assert.Contains("Park between buildings", Shown());
    }

    [Theory]
    [InlineData("unitycar222", "Move to back")]
    [InlineData("secondScene", "Move closer to edge of road")]
    public void A_car_half_in_the_bay_is_told_how_to_finish(string level, string message)
    {
        Start(level);
        Assert.True(ReverseUntil(message));
        var bay = Parked.GetComponent<newcolide2>();
        // Half in the bay means the last two of the four cube flags are set and the first two are
        // clear; both hint messages are expected in that state.
        Assert.Equal((false, false, true, true), (bay.cube1, bay.cube2, bay.cube3, bay.cube4));
    }

    [Fact]
    public void A_slower_time_keeps_the_best_and_a_faster_one_replaces_it()
    {
        Start("unitycar222");
        // Worked case: with a stored best of 3 and a run of 4, the 3 stays; with a stored 9 and a
        // run of 4, the 4 replaces it.
        PlayerPrefs.SetInt("timeLeft1", 3);
        Assert.True(ReverseUntil("You have done it in 4s Your best result is 3s"));
        Click("Replay");
        Assert.Equal(3, PlayerPrefs.GetInt("timeLeft1"));
        PlayerPrefs.SetInt("timeLeft1", 9);
        Assert.True(ReverseUntil("You have done it faster! Your new time is 4s"));
        Click("Replay");
        Assert.Equal(4, PlayerPrefs.GetInt("timeLeft1"));
    }

    [Fact]
    public void Time_runs_out_replay_restarts_the_clock_and_other_levels_closes_the_dialog()
    {
        Start("unitycar222");
        // 61 seconds of frames, one more than the 60 the clock starts from.
        Frames(61 * 60);
        Assert.Contains("Time is over", Shown());
        Click("Replay");
        Assert.Contains("Left:60 s", Shown());
        Frames(61 * 60);
        Click("Other Levels");
        Assert.Empty(Shown());
    }

    [Fact]
    public void Hitting_a_parked_car_damages_the_car()
    {
        Start("unitycar222");
        Do("axis Vertical -1", "axis Horizontal 0.3");
        // Full reverse with a slight steer is expected to hit a parked car within 300 frames.
        Assert.True(Until(() => Shown().Contains("Car Damaged"), 300));
    }

    [Fact]
    public void The_restricted_zone_puts_the_car_back_at_the_start()
    {
        Start("unitycar222");
        Vector3 start = Parked.transform.position;
        Do("axis Vertical 1");
        Assert.True(Until(() => Shown().Contains("Let's park a car"), 600));
        // The reset is exact: the car's position equals the one read before driving.
        Assert.Equal(start, Parked.transform.position);
    }

    [Fact]
    public void The_second_level_parks_a_random_car_on_the_street()
    {
        Start("secondScene");
        GameObject mini = GameObject.Find("Mini Cooper(Clone)");
        Assert.True(mini);
        // The clone must have no child named body, only the one random model checked below.
        Assert.False(mini.transform.FindChild("body"));
        Assert.Equal(new Vector3(145.94f, 1.5f, 65f), mini.transform.position);
        Assert.Single(mini.transform.Cast<Transform>(), t => new[] { "SUV", "Taxi", "Saloon", "CopCar", "Coupe", "Pickup_Truck" }.Contains(t.name.Replace("(Clone)", "")));
    }
}
